/*
 * Carries one boolean, StopRequest, as an ADomainData payload. The parameterless constructor
 * leaves it false, so a true request needs the bool constructor or an explicit assignment.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchStopData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public bool StopRequest
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchStopData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="request"></param>
        public AdvancedSearchStopData(bool request)
        {
            StopRequest = request;
        }
    }
}
