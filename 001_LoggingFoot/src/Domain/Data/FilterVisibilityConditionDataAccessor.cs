/*
 * Loads the visibility filter conditions from a path at start-up, creates a default set when
 * ReadXml reports false, and passes them to WriteXml on exit.
 */
using LoggingFoot.Domain.Definitions;
using System;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class FilterVisibilityConditionDataAccessor : APersistentMultiDataAccessor<FilterVisibilityConditionDataAccessor, FilterVisibilityConditionData>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Init(String path) {
            if (!ReadXml(path))
            {
                // Entries are numbered count+1, so numbering starts at 1, not 0; with
                // VISIVILITY_FILTER_SETTING_NUM equal to 3, the defaults are numbered 1, 2 and 3.
                for (var count = 0; count < ConstDefinitions.VISIVILITY_FILTER_SETTING_NUM; count++) AddData(new FilterVisibilityConditionData(count+1));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Exit(String path)
        {
            WriteXml(path);
        }
    }
}
