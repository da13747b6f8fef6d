/*
 * Carries a coloring-filter setting: the match mode and the three separator characters, held by
 * AFilterConditionParam, plus the list of coloring conditions. The full constructor fixes the
 * command to SAVE. The command-only constructor leaves the list null, the separators '\0' and the
 * match mode EXACT_MATCH.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 着色条件フィルタ指定のためのパラメータクラス
    /// </summary>
    public class FilterColoringConditionParam : AFilterConditionParam, Application.IDomainParam
    {
        /// <summary>
        /// 着色条件
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Data.FilterColoringConditionData> FilterColoringSetting { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="matchSetting">一致条件設定値</param>
        /// <param name="colorSetting">着色設定値のリスト</param>
        /// <param name="orseparator">条件ORセパレータ</param>
        /// <param name="andseparator">条件ANDセパレータ</param>
        /// <param name="wildcard">ワイルドカード</param>
        public FilterColoringConditionParam(Definitions.EnumDefinitions.FilterMatchingCondition matchSetting,
            System.Collections.ObjectModel.ObservableCollection<Data.FilterColoringConditionData> colorSetting,
            char orseparator, char andseparator, char wildcard)
            : base(matchSetting, orseparator, andseparator, wildcard)
        {
            // The collection is stored by reference, not copied.
            // FilterColoringConditionExportParam reaches this same assignment through its base
            // call.
            this.FilterColoringSetting = colorSetting;
        }

        /// <summary>
        /// Importに使用するコンストラクタ
        /// </summary>
        /// <param name="command">指示コマンド</param>
        public FilterColoringConditionParam(Definitions.EnumDefinitions.SettingCommand command) : base(command)
        {

        }
    }
}
