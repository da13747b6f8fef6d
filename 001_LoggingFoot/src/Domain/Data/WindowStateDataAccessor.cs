/*
 * Loads the window state from a path at start-up, falls back to a default when nothing is read,
 * and passes it to WriteXml on exit.
 */
using LoggingFoot.Domain.Definitions;
using System.Windows;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class WindowStateDataAccessor : APersistentSingleDataAccessor<WindowStateDataAccessor, WindowStateData>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // When ReadXml reports false, the stored default is not top-most,
                // SHOW_WINDOW_NORMALY, with WindowShieldVisibility Collapsed.
                SetData(new WindowStateData(false, EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY, Visibility.Collapsed));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }
}
