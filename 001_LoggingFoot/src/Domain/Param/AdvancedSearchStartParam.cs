/*
 * Bundles an advanced-search request. The match mode and the OR, AND and wildcard characters go to
 * AFilterConditionParam, which also fixes the command to SAVE. The list of search conditions is
 * kept in this class.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 高度検索設定のパラメータークラス
    /// </summary>
    public class AdvancedSearchStartParam : AFilterConditionParam, Application.IDomainParam
    {
        /// <summary>
        /// フィルタ条件
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Data.FilterAdvancedSearchConditionData> FilterConditionSetting { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="matchSetting">一致条件設定値</param>
        /// <param name="conditionSetting">検索条件設定値のリスト</param>
        /// <param name="orseparator">条件ORセパレータ</param>
        /// <param name="andseparator">条件ANDセパレータ</param>
        /// <param name="wildcard">ワイルドカード</param>
        public AdvancedSearchStartParam(Definitions.EnumDefinitions.FilterMatchingCondition matchSetting,
            System.Collections.ObjectModel.ObservableCollection<Data.FilterAdvancedSearchConditionData> conditionSetting,
            char orseparator, char andseparator, char wildcard)
            : base(matchSetting, orseparator, andseparator, wildcard)
        {
            // The collection is a reference type, so later edits to the caller's collection are
            // visible through this property.
            this.FilterConditionSetting = conditionSetting;
        }
    }
}
