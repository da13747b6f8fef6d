/*
 * Holds one SelectedLanguage enum value in Lauguage as an ADomainData payload. The parameterless
 * constructor leaves the enum's default value, and the other constructor stores its argument as
 * given.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LanguageSettingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.SelectedLanguage Lauguage
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public LanguageSettingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="language"></param>
        public LanguageSettingData(EnumDefinitions.SelectedLanguage language)
        {
            Lauguage = language;
        }
    }
}
