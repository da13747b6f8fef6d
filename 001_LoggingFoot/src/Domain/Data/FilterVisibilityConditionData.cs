/*
 * Adds nothing to the base; only the listno constructor sets category and severity to NON.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 表示条件フィルタの条件
    /// </summary>
    public class FilterVisibilityConditionData : AFilterConditionData
    {
        public FilterVisibilityConditionData()
        {
        }

        public FilterVisibilityConditionData(int listno)
            : base(listno)
        {
        }
    }
}
