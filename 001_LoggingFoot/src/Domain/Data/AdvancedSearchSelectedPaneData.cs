/*
 * Carries a single pane number, PaneNo, as an ADomainData payload; it is 0 after the parameterless
 * constructor and is otherwise the value passed in.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchSelectedPaneData : ADomainData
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
        public AdvancedSearchSelectedPaneData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pane"></param>
        public AdvancedSearchSelectedPaneData(int pane)
        {
            PaneNo = pane;
        }
    }
}
