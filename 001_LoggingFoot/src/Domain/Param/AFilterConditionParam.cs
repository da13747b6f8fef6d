namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// フィルタ画面におけるフィルタ条件に関する設定のための抽象パラメタークラス
    /// フィルタ条件設定アクションのパラメタークラスの親クラスとして位置づく。
    /// </summary>
    public abstract class AFilterConditionParam : ASettingParam
    {
        /// <summary>
        /// フィルタ条件一致判定条件
        /// </summary>
        public Definitions.EnumDefinitions.FilterMatchingCondition FilterMatchSetting { get; set; }

        /// <summary>
        /// フィルタ条件OR区切り文字
        /// </summary>
        public char FilterOrSeparator { get; set; }

        /// <summary>
        /// フィルタ条件AND区切り文字
        /// </summary>
        public char FilterAndSeparator { get; set; }

        /// <summary>
        /// フィルタ条件ワイルドカード
        /// </summary>
        public char FilterWildcard { get; set; }

        /// <summary>
        /// 初期化コマンドを引数にもつパラメータのコンストラクタ
        /// </summary>
        /// <param name="matchSetting">一致条件設定値</param>
        /// <param name="orseparator">条件ORセパレータ</param>
        /// <param name="andseparator">条件ANDセパレータ</param>
        /// <param name="wildcard">ワイルドカード</param>
        public AFilterConditionParam(Definitions.EnumDefinitions.FilterMatchingCondition matchSetting,
            char orseparator, char andseparator, char wildcard) : base(Definitions.EnumDefinitions.SettingCommand.SAVE)
        {
            // This constructor always sets the command to SAVE, so only the save path carries
            // match setting, separators and wildcard.
            FilterMatchSetting = matchSetting;
            // Separators and wildcard are single chars taken as given; nothing here stops OR, AND
            // and wildcard from being the same character.
            FilterOrSeparator = orseparator;
            FilterAndSeparator = andseparator;
            FilterWildcard = wildcard;
        }

        /// <summary>
        /// 特定の設定値を含まないパラメータのコンストラクタ
        /// </summary>
        /// <param name="command">設定値指示</param>
        public AFilterConditionParam(Definitions.EnumDefinitions.SettingCommand command) : base(command)
        {
        }
    }
}
