/*
 * Both members are nullable, so a request can carry only the topmost flag, only the window state,
 * or both; null marks a value that was not supplied.
 */
using System;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ビュー状態パラメータ
    /// </summary>
    public class ViewStateParam : Application.IDomainParam
    {
        /// <summary>
        /// Most front Disp.
        /// </summary>
        public Nullable<bool> TopMostView { get; set; }

        /// <summary>
        /// Window State
        /// </summary>
        public Nullable<Definitions.EnumDefinitions.WindowStates> WindowState { get; set; }

        public ViewStateParam(Nullable<bool> topmost, Nullable<Definitions.EnumDefinitions.WindowStates> windowstate)
        {
            this.TopMostView = topmost;
            this.WindowState = windowstate;
        }

        /// <summary>
        /// This constructor takes only a window state and always leaves TopMostView null.
        /// </summary>
        public ViewStateParam(Nullable<Definitions.EnumDefinitions.WindowStates> windowstate)
        {
            // This explicit null equals the default of Nullable<bool>.
            this.TopMostView = null;
            this.WindowState = windowstate;
        }
    }
}
