using LoggingFoot.Domain.Data;
using LoggingFoot.ViewPackages.Base;

namespace LoggingFoot.ViewPackages.SearchWindow.ViewModel
{
    /// <summary>
    /// One row of the advanced search condition grid.
    /// </summary>
    public class AdvancedSearchFilterConditionBindData : AFilterConditionBindData
    {
        public AdvancedSearchFilterConditionBindData()
        {
        }

        public AdvancedSearchFilterConditionBindData(FilterAdvancedSearchConditionData src) : base(src)
        {
        }
    }
}
