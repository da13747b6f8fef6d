namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 着色条件設定の取込ためのパラメータークラス
    /// </summary>
    public class FilterColoringConditionImportParam : Application.IDomainParam
    {
        /// <summary>
        /// Importファイルのフルパス
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">Importファイルのフルパス</param>
        public FilterColoringConditionImportParam(string fullname)
        {
            // Full path of the coloring-condition file to import, stored as given.
            this.FullName = fullname;
        }
    }
}
