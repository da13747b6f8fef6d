/*
 * Carries one count, FoundCount, as an ADomainData payload; the parameterless constructor leaves
 * it at 0 and the other constructor stores the int it is given without any range check.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchFinishedData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public int FoundCount
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchFinishedData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="count"></param>
        public AdvancedSearchFinishedData(int count)
        {
            FoundCount = count;
        }
    }
}
