/*
 * Carries a search result code, a list of matched record ids and a position in that list;
 * MatchedId reads the id at that position.
 */
using LoggingFoot.Domain.Definitions;
using System.Collections.Generic;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class SearchResultData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.SearchResult Result
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ulong MatchedId
        {
            // The long position is cast to int and used as the list index, so for ids [5, 9, 12]
            // and index 1 the result is 9. An index outside the list makes the List indexer throw
            // ArgumentOutOfRangeException.
            get => MatchedIdsList[(int)MatchedIndicesAccessIndex];
        }

        /// <summary>
        /// 
        /// </summary>
        public List<ulong> MatchedIdsList
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public long MatchedIndicesAccessIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public SearchResultData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="indices"></param>
        public SearchResultData(List<ulong> indices)
        {
            // The parameterless constructor leaves MatchedIdsList null, so MatchedId can be read
            // only after a list has been assigned.
            MatchedIdsList = indices;
        }
    }
}
