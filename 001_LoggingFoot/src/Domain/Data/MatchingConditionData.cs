/*
 * Pairs a matching condition with the text shown for it as one choice; the empty constructor
 * leaves the enum at default and the text null.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 選択肢としてのフィルタ検索条件と表示名
    /// </summary>
    public class MatchingConditionData : ADomainData
    {
        public FilterMatchingCondition Condition { get; set; }

        public string DisplayName { get; set; }

        public MatchingConditionData()
        {
        }

        public MatchingConditionData(FilterMatchingCondition condition, string displayname)
        {
            Condition = condition;
            DisplayName = displayname;
        }
    }
}
