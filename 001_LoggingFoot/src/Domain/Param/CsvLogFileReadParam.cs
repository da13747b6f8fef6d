/*
 * Carries the full path of a CSV log file to be read.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// CSVファイル入力のパラメータクラス
    /// </summary>
    public class CsvLogFileReadParam : Application.IDomainParam
    {
        /// <summary>
        /// フルパスファイル名
        /// </summary>
        public string FullName { get; set; }

        public CsvLogFileReadParam(string fullname)
        {
            // The path is stored without validation.
            this.FullName = fullname;
        }
    }
}
