namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingClearedData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public LoggingClearedData()
        {
        }
    }
}
