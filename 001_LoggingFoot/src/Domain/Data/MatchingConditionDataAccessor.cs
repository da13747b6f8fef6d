/*
 * Fills a fixed two-entry table of filter matching conditions with display labels, PARTIAL_MATCH
 * before EXACT_MATCH, and then sets IsInitUpdate.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class MatchingConditionDataAccessor : ALiteralMultiDataAccessor<MatchingConditionDataAccessor, MatchingConditionData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init() {
            // PARTIAL_MATCH is also the default FilterVisibilityMatchingDataAccessor stores when
            // ReadXml reports false.
            AddData(new MatchingConditionData(EnumDefinitions.FilterMatchingCondition.PARTIAL_MATCH, "Partial Match"));
            AddData(new MatchingConditionData(EnumDefinitions.FilterMatchingCondition.EXACT_MATCH, "Exact Match"));
            IsInitUpdate = true;
        }
    }
}
