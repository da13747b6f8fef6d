/*
 * Holds the window-lock setting as an EnumDefinitions.WindowLocks value and builds a caption for
 * it from Language each time StateName is read.
 */
using System;

using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.Domain.Data
{
    public class ClientTriggerWindowLockData : ADomainData
    {// 外部からのウィンドウビジブル変更禁止

        /// <summary>
        /// ビジブル変更禁止[0, 1]
        /// </summary>
        public EnumDefinitions.WindowLocks State { get; set; }

        /// <summary>
        /// ビジブル変更禁止名称
        /// </summary>
        public String StateName
        {
            // DISABLE maps to the LOCK_NON caption and ENABLE maps to LOCK_WITH. Any other State
            // value falls through the switch and yields null, so consumers must handle a missing
            // caption.
            get
            {
                switch (this.State)
                {
                    case EnumDefinitions.WindowLocks.DISABLE:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_LOCK_NON;
                    case EnumDefinitions.WindowLocks.ENABLE:
                        return Language.CAP_SETTINGS_GENERAL_WINDOW_LOCK_WITH;
                }

                return null;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientTriggerWindowLockData()
        {
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="state">状態</param>
        public ClientTriggerWindowLockData(EnumDefinitions.WindowLocks state)
        {
            this.State = state;
        }
    }
}
