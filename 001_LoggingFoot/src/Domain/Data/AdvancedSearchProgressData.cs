/*
 * Carries a progress value together with an IsInit flag whose value depends on which constructor
 * built the object.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchProgressData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public int Progress
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsInit
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchProgressData()
        {
            // Only the parameterless constructor sets IsInit, and it leaves Progress at 0. The int
            // constructor leaves IsInit at its false default, so new
            // AdvancedSearchProgressData(40) has Progress 40 and IsInit false.
            IsInit = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="progress"></param>
        public AdvancedSearchProgressData(int progress)
        {
            Progress = progress;
        }
    }
}
