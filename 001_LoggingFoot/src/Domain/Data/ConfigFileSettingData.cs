/*
 * Carries a single root path string, RootPath, as an ADomainData payload; it is null after the
 * parameterless constructor and otherwise holds the given string unchanged.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ConfigFileSettingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public string RootPath
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ConfigFileSettingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rootpath"></param>
        public ConfigFileSettingData(string rootpath)
        {
            RootPath = rootpath;
        }
    }
}
