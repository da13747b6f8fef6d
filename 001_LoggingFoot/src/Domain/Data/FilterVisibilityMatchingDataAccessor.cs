/*
 * Loads the single matching setting for visibility filters from a path, defaults to PARTIAL_MATCH
 * when ReadXml reports false, and passes it to WriteXml on exit.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class FilterVisibilityMatchingDataAccessor : APersistentSingleDataAccessor<FilterVisibilityMatchingDataAccessor, FilterMatchingData>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // PARTIAL_MATCH is also the first entry MatchingConditionDataAccessor adds, where
                // it is paired with the label "Partial Match".
                SetData(new FilterMatchingData(EnumDefinitions.FilterMatchingCondition.PARTIAL_MATCH));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }
}
