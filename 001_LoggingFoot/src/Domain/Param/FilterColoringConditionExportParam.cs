/*
 * Adds an export file path to the coloring-condition parameter, so one object holds both the
 * conditions and their destination. Through the base chain, the command is fixed to SAVE. The
 * static using lets FilterMatchingCondition appear without its EnumDefinitions prefix.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 着色条件設定の出力のためのパラメータークラス
    /// </summary>
    public class FilterColoringConditionExportParam : FilterColoringConditionParam
    {
        /// <summary>
        /// Exportファイルのフルパス
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">入出力ファイルのフルパス</param>
        /// <param name="matchSetting">一致条件設定値</param>
        /// <param name="filtercondition">着色条件のリスト</param>
        /// <param name="orseparator">OR条件区切り文字</param>
        /// <param name="andseparator">AND条件区切り文字</param>
        /// <param name="wildcard">ワイルドカード文字</param>
        public FilterColoringConditionExportParam(string fullname, FilterMatchingCondition matchSetting,
            System.Collections.ObjectModel.ObservableCollection<Data.FilterColoringConditionData> filtercondition,
            char orseparator, char andseparator, char wildcard) : base(matchSetting, filtercondition, orseparator, andseparator, wildcard)
        {
            // The base constructors run first and fill the match mode, the separators, the
            // wildcard and the condition list; only then is the path set.
            this.FullName = fullname;
        }
    }
}
