/*
 * Adds nothing to the base; only the listno constructor sets category and severity to NON.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 高度検索の条件
    /// </summary>
    public class FilterAdvancedSearchConditionData : AFilterConditionData
    {
        public FilterAdvancedSearchConditionData()
        {
        }

        public FilterAdvancedSearchConditionData(int listno)
            : base(listno)
        {
        }
    }
}
