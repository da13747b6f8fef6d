/*
 * Holds the multiple-start permission setting as an EnumDefinitions.MultiStartPermissions value
 * and builds a display caption for it from Language whenever StateName is read.
 */
using System;

using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.Domain.Data
{
    public class ClientTriggerMultiStartPermissionData : ADomainData
    {// 多重起動許可設定
        /// <summary>
        /// 多重起動許可設定
        /// </summary>
        public EnumDefinitions.MultiStartPermissions State { get; set; }

        /// <summary>
        /// 多重起動許可設定名称
        /// </summary>
        public String StateName
        {
            // StateName is worked out on every read and never stored. PERMIT and DENY map to their
            // Language captions. Any other State value, such as an integer cast outside these two
            // members, gives null, so bindings must accept a null caption.
            get
            {
                switch (this.State)
                {
                    case EnumDefinitions.MultiStartPermissions.PERMIT:
                        return Language.CAP_SETTINGS_GENERAL_MULTI_PERMIT;
                    case EnumDefinitions.MultiStartPermissions.DENY:
                        return Language.CAP_SETTINGS_GENERAL_MULTI_DENY;
                }

                return null;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientTriggerMultiStartPermissionData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="state">状態</param>
        public ClientTriggerMultiStartPermissionData(EnumDefinitions.MultiStartPermissions state)
        {
            this.State = state;
        }
    }
}
