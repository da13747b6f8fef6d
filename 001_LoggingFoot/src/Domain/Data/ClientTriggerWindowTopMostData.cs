/*
 * Holds whether the client window is shown topmost and builds a Language caption for that flag.
 */
using System;

using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.Domain.Data
{
    public class ClientTriggerWindowTopMostData : ADomainData
    {
        /// <summary>
        /// 最前表示
        /// </summary>
        public bool TopMostView { get; set; }

        /// <summary>
        /// 最前表示 状態
        /// </summary>
        public String TopMostViewName
        {
            // Unlike the enum-based settings, this getter never returns null. True gives
            // TOPMOST_TOP, and false gives TOPMOST_NORMAL; false is also the value of a
            // parameterless instance.
            get
            {
                if (this.TopMostView)
                {
                    return Language.CAP_SETTINGS_GENERAL_TOPMOST_TOP;
                }

                return Language.CAP_SETTINGS_GENERAL_TOPMOST_NORMAL;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientTriggerWindowTopMostData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="topmost">最前表示</param>
        public ClientTriggerWindowTopMostData(bool topmost)
        {
            this.TopMostView = topmost;
        }
    }
}
