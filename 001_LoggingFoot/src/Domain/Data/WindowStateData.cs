/*
 * Holds a top-most flag, a window state and a WPF Visibility value, WindowShieldVisibility, as one
 * ADomainData object that WindowStateDataAccessor loads and writes.
 */
using LoggingFoot.Domain.Definitions;
using System.Windows;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class WindowStateData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public bool TopMostView
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.WindowStates WindowState
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Visibility WindowShieldVisibility
        {
            // Visibility's default value is Visible, so the parameterless constructor leaves
            // WindowShieldVisibility visible, while the accessor's fallback uses Collapsed.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public WindowStateData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="topmost"></param>
        /// <param name="state"></param>
        /// <param name="shield"></param>
        public WindowStateData(bool topmost, EnumDefinitions.WindowStates state, Visibility shield)
        {
            // Arguments map in order: topmost, then state, then shield.
            TopMostView = topmost;
            WindowState = state;
            WindowShieldVisibility = shield;
        }
    }
}
