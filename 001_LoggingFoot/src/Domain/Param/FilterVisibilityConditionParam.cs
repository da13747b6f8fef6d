/*
 * Carries a visibility-filter setting: the match mode and the OR, AND and wildcard characters,
 * held by AFilterConditionParam, plus the list of visibility conditions. The full constructor
 * fixes the command to SAVE. The command-only constructor leaves the list null, the separators
 * '\0' and the match mode EXACT_MATCH.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 表示条件フィルタ設定ためのパラメータークラス
    /// </summary>
    public class FilterVisibilityConditionParam : AFilterConditionParam, Application.IDomainParam
    {
        /// <summary>
        /// フィルタ条件
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Data.FilterVisibilityConditionData> FilterVisibilitySetting { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="matchSetting">一致条件設定値</param>
        /// <param name="visibilitySetting">可視設定値のリスト</param>
        /// <param name="orseparator">条件ORセパレータ</param>
        /// <param name="andseparator">条件ANDセパレータ</param>
        /// <param name="wildcard">ワイルドカード</param>
        public FilterVisibilityConditionParam(Definitions.EnumDefinitions.FilterMatchingCondition matchSetting,
            System.Collections.ObjectModel.ObservableCollection<Data.FilterVisibilityConditionData> visibilitySetting,
            char orseparator, char andseparator, char wildcard)
            : base(matchSetting, orseparator, andseparator, wildcard)
        {
            // The collection is stored by reference, not copied.
            // FilterVisibilityConditionExportParam reaches this same assignment through its base
            // call.
            this.FilterVisibilitySetting = visibilitySetting;
        }

        /// <summary>
        /// Importに使用するコンストラクタ
        /// </summary>
        /// <param name="command">指示コマンド</param>
        public FilterVisibilityConditionParam(Definitions.EnumDefinitions.SettingCommand command) : base(command)
        {

        }
    }
}
