namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ApplicationExitData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public ApplicationExitData()
        {
        }
    }
}
