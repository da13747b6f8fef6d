namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// フィルタ条件設定取込ためのパラメータークラス
    /// </summary>
    public class FilterVisibilityConditionImportParam : Application.IDomainParam
    {
        /// <summary>
        /// Importファイルのフルパス
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">Importファイルのフルパス</param>
        public FilterVisibilityConditionImportParam(string fullname)
        {
            // Full path of the visibility-condition file to import, stored as given.
            this.FullName = fullname;
        }
    }
}
