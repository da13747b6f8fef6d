/*
 * Common base for settings-dialog parameters; it fixes one dialog command (INIT, SAVE or CANCEL)
 * for the object's lifetime.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 設定ダイアログ操作のための抽象パラメタークラス
    /// </summary>
    public abstract class ASettingParam
    {
        /// <summary>
        /// 設定ダイアログ操作指定
        /// </summary>
        public Definitions.EnumDefinitions.SettingCommand Command { get; private set; }

        public ASettingParam(Definitions.EnumDefinitions.SettingCommand command)
        {
            // Command has a private setter, so this constructor is the only place it is assigned.
            this.Command = command;
        }
    }
}
