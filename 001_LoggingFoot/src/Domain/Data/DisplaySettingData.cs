/*
 * Holds two display settings, a maximum number of shown lines and an auto-scroll switch, as plain
 * settable properties.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class DisplaySettingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public int MaxDisplayedLines
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool AutoScrollEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public DisplaySettingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="maxlines"></param>
        /// <param name="autoscroll"></param>
        public DisplaySettingData(int maxlines, bool autoscroll)
        {
            // No bounds are applied, so MaxDisplayedLines keeps whatever int is passed, 0 or a
            // negative number included. The parameterless constructor leaves 0 and false.
            MaxDisplayedLines = maxlines;
            AutoScrollEnabled = autoscroll;
        }
    }
}
