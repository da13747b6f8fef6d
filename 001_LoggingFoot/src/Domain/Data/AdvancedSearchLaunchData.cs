namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class AdvancedSearchLaunchData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public AdvancedSearchLaunchData()
        {
        }
    }
}
