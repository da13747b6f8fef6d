/*
 * Carries a pane number and an index as one ADomainData payload. Both are plain auto-properties:
 * the parameterless constructor leaves them at 0, and the two-argument constructor sets them
 * together.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchAddedPaneData : ADomainData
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
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchAddedPaneData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="index"></param>
        public AdvancedSearchAddedPaneData(int pane, int index)
        {
            // Arguments map in order, pane to PaneNo and index to Index, so (2, 5) gives PaneNo 2
            // and Index 5.
            PaneNo = pane;
            Index = index;
        }
    }
}
