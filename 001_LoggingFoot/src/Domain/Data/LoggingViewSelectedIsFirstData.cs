/*
 * Carries one boolean, SelectedIsFirst, as an ADomainData payload; it is false after the
 * parameterless constructor and otherwise holds the value given.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingViewSelectedIsFirstData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public bool SelectedIsFirst
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingViewSelectedIsFirstData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="isfirst"></param>
        public LoggingViewSelectedIsFirstData(bool isfirst)
        {
            SelectedIsFirst = isfirst;
        }
    }
}
