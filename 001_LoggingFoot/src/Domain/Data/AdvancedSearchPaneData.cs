/*
 * Describes one pane tab by its number and tab item type, and derives its header text from the
 * two: an ADDABLE item is labelled "+" and any other type is labelled with its pane number.
 */
using LoggingFoot.Domain.Definitions;
using System;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchPaneData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public int PaneNo
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.AdvancedSearchTabItemTypes SearchTabItemType
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string HeaderName
        {
            get
            {
                // Any type other than ADDABLE uses the number, so PaneNo 3 yields "Pane 3".
                // ADDABLE ignores PaneNo and yields "+" even when a number has been set.
                if (this.SearchTabItemType != EnumDefinitions.AdvancedSearchTabItemTypes.ADDABLE)
                    return String.Format("Pane {0}", PaneNo.ToString());
                else
                    return "+";
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchPaneData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="type"></param>
        public AdvancedSearchPaneData(int pane, EnumDefinitions.AdvancedSearchTabItemTypes type)
        {
            PaneNo = pane;
            SearchTabItemType = type;
        }
    }
}
