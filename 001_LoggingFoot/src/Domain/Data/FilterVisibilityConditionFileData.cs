/*
 * Content of one visibility condition file: the matching mode, the separator and wildcard
 * characters, and the visibility conditions. The empty constructor leaves all three null.
 */
using System.Collections.Generic;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 表示条件フィルタの条件ファイル(.vfcnd)の内容
    /// </summary>
    public class FilterVisibilityConditionFileData : ADomainData
    {
        public FilterMatchingData FilterMatchingData { get; set; }

        public FilterTokenData FilterTokenData { get; set; }

        public List<FilterVisibilityConditionData> FilterConditionDataList { get; set; }

        public FilterVisibilityConditionFileData()
        {
        }

        public FilterVisibilityConditionFileData(FilterMatchingData matching, FilterTokenData token, List<FilterVisibilityConditionData> conditions)
        {
            FilterMatchingData = matching;
            FilterTokenData = token;
            FilterConditionDataList = conditions;
        }
    }
}
