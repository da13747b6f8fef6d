/*
 * Wraps one LoggingViewData as SelectedViewData so it can travel as an ADomainData payload. The
 * parameterless constructor leaves it null, so readers must allow for null when that constructor
 * was used.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchResultListViewSelectedData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public LoggingViewData SelectedViewData
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchResultListViewSelectedData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="data"></param>
        public AdvancedSearchResultListViewSelectedData(LoggingViewData data)
        {
            SelectedViewData = data;
        }
    }
}
