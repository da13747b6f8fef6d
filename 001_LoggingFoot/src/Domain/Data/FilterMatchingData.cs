/*
 * Wraps one FilterMatchingCondition value as domain data; the empty constructor leaves it at the
 * enum's default value.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// フィルタ検索条件(完全一致/部分一致)
    /// </summary>
    public class FilterMatchingData : ADomainData
    {
        public FilterMatchingCondition MatchingCondition { get; set; }

        public FilterMatchingData()
        {
        }

        public FilterMatchingData(FilterMatchingCondition condition)
        {
            MatchingCondition = condition;
        }
    }
}
