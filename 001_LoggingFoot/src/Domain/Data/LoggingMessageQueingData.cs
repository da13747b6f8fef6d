/*
 * Carries a queued message count and derives a busy flag from it.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingMessageQueingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public int QueingCount
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsViewUpdating
        {
            // IsViewUpdating is true only for a count above zero: 3 gives true, while 0 or any
            // negative count gives false. It is recomputed on each read, so it follows later
            // changes to QueingCount.
            get => QueingCount > 0;
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingMessageQueingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="count"></param>
        public LoggingMessageQueingData(int count)
        {
            QueingCount = count;
        }
    }
}
