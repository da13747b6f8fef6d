/*
 * Holds the client window state as an EnumDefinitions.WindowStates value and exposes StateName, a
 * Language caption worked out from that value on every read. The parameterless constructor leaves
 * State at the enum default, and the other constructor sets it directly.
 */
using System;

using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.Domain.Data
{
    public class ClientTriggerWindowStateData : ADomainData
    {
        /// <summary>
        /// クライアントアプリウィンドウの状態
        /// </summary>
        public EnumDefinitions.WindowStates State { get; set; }

        /// <summary>
        /// クライアントアプリウィンドウの状態名称
        /// </summary>
        public String StateName
        {
            // Each of the five listed states maps to its own Language caption. Any other value,
            // such as an integer cast to WindowStates outside these members, returns null instead
            // of throwing, so a new enum member needs a case here before it gets a caption.
            get
            {
                switch (this.State)
                {
                    case EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_NORMAL;
                    case EnumDefinitions.WindowStates.MINIMIZE_IN_TASKBAR:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_MINIMIZE;
                    case EnumDefinitions.WindowStates.SHOW_WINDOW_MAXIMIZE:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_MAXIMIZE;
                    case EnumDefinitions.WindowStates.HIDE_IN_TASKTRAY:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_TASKTRAY;
                    case EnumDefinitions.WindowStates.WINDOW_HIDDEN:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_HIDDEN;
                }

                return null;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientTriggerWindowStateData()
        {
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="state">状態</param>
        public ClientTriggerWindowStateData(EnumDefinitions.WindowStates state)
        {
            this.State = state;
        }

    }
}
