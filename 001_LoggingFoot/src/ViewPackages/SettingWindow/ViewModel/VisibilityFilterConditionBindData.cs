using LoggingFoot.Domain.Data;
using LoggingFoot.ViewPackages.Base;

namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel
{
    /// <summary>
    /// One row of the visibility filter grid.
    /// </summary>
    public class VisibilityFilterConditionBindData : AFilterConditionBindData
    {
        public VisibilityFilterConditionBindData()
        {
        }

        public VisibilityFilterConditionBindData(FilterVisibilityConditionData src) : base(src)
        {
        }
    }
}
