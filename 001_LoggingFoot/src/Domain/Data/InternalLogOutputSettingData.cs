/*
 * Holds two independent switches for internal log output, one for the display and one for a file;
 * both are false after the parameterless constructor.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class InternalLogOutputSettingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public bool OutputDisplayEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool OutputFileEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public InternalLogOutputSettingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="display"></param>
        /// <param name="file"></param>
        public InternalLogOutputSettingData(bool display, bool file)
        {
            // The constructor takes display first and file second, so (true, false) turns on only
            // the display output and leaves file output off.
            OutputDisplayEnabled = display;
            OutputFileEnabled = file;
        }
    }
}
