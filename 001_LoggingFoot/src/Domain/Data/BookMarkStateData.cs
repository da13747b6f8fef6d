/*
 * Reports how many logging entries are bookmarked; the number is computed on each read and is not
 * stored.
 */
using LoggingFoot.Domain.Data;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class BookMarkStateData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public int BookMarkNum
        {
            // Counts the LoggingViewDataAccessor entries whose BookMark is true, and scans the
            // whole collection again every time the getter runs.
            get => LoggingViewDataAccessor.Instance.FindAll(f => (f.BookMark == true)).Count;
        }

        /// <summary>
        /// 
        /// </summary>
        public BookMarkStateData()
        {
        }
    }
}
