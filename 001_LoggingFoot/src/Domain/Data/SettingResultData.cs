/*
 * Pairs a SettingMode with a SettingResult as one ADomainData payload. The two-argument
 * constructor sets both, and the parameterless one leaves each at its enum's default value.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class SettingResultData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.SettingMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.SettingResult Result
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public SettingResultData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="result"></param>
        public SettingResultData(EnumDefinitions.SettingMode mode, EnumDefinitions.SettingResult result)
        {
            Mode = mode;
            Result = result;
        }
    }
}
