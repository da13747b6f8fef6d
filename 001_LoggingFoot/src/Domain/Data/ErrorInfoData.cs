/*
 * Carries one error report, made of a destination string, an error level and a message, as an
 * ADomainData payload.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ErrorInfoData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.ErrorLevels ErrorLevel
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string Destination
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ErrorInfoData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="error"></param>
        /// <param name="message"></param>
        public ErrorInfoData(string dest, EnumDefinitions.ErrorLevels error, string message)
        {
            // The constructor takes destination first, then level, then message, unlike the
            // property declaration order. ("main", level, "failed") sets Destination to "main" and
            // ErrorMessage to "failed".
            Destination = dest;
            ErrorLevel = error;
            ErrorMessage = message;
        }
    }
}
