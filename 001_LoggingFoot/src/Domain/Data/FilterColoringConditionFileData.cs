/*
 * Content of one colouring condition file: the matching mode, the separator and wildcard
 * characters, and the conditions. The empty constructor leaves all three null.
 */
using System.Collections.Generic;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 着色条件フィルタの条件ファイル(.cfcnd)の内容
    /// </summary>
    public class FilterColoringConditionFileData : ADomainData
    {
        public FilterMatchingData FilterMatchingData { get; set; }

        public FilterTokenData FilterTokenData { get; set; }

        public List<FilterColoringConditionData> FilterConditionDataList { get; set; }

        public FilterColoringConditionFileData()
        {
        }

        public FilterColoringConditionFileData(FilterMatchingData matching, FilterTokenData token, List<FilterColoringConditionData> conditions)
        {
            FilterMatchingData = matching;
            FilterTokenData = token;
            FilterConditionDataList = conditions;
        }
    }
}
