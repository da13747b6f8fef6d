/*
 * Adds an export file path to the visibility-condition parameter, so one object holds both the
 * conditions and their destination. Through the base chain, the command is fixed to SAVE. The
 * static using lets FilterMatchingCondition appear without its EnumDefinitions prefix.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// フィルタ条件設定出力ためのパラメータークラス
    /// </summary>
    public class FilterVisibilityConditionExportParam : FilterVisibilityConditionParam
    {
        /// <summary>
        /// Exportファイルのフルパス
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">Exportファイル名</param>
        /// <param name="matchSetting">一致条件設定値</param>
        /// <param name="filtercondition">フィルタ設定値のリスト</param>
        /// <param name="orseparator">OR条件区切り文字</param>
        /// <param name="andseparator">AND条件区切り文字</param>
        /// <param name="wildcard">ワイルドカード</param>
        public FilterVisibilityConditionExportParam(string fullname, FilterMatchingCondition matchSetting,
            System.Collections.ObjectModel.ObservableCollection<Data.FilterVisibilityConditionData> filtercondition,
            char orseparator, char andseparator, char wildcard) : base(matchSetting, filtercondition, orseparator, andseparator, wildcard)
        {
            // The base constructors have already set the match mode, the separators, the wildcard
            // and the condition list before the path is assigned.
            this.FullName = fullname;                      
        }
    }
}
