namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 独自フォーマットファイル入力のパラメータクラス
    /// </summary>
    public class OriginalFileReadParam : Application.IDomainParam
    {
        /// <summary>
        /// フルパスファイル名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">フルパスファイル名</param>
        public OriginalFileReadParam(string fullname)
        {
            // Full path of the file in the application's own format, stored without any
            // validation.
            this.FullName = fullname;
        }
    }
}
