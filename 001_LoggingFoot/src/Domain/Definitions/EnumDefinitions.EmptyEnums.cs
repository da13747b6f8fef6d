namespace LoggingFoot.Domain.Definitions
{
    public partial class EnumDefinitions
    {
        /// <summary>
        /// ファイルパス情報
        /// </summary>
        public enum FilePathData : int
        {
         
        }

        /// <summary>
        /// ステータス
        /// </summary>
        public enum Status
        {
           
        }

        /// <summary>
        /// バージョンチェック結果
        /// </summary>
        public enum VersionCheckResult
        {
         
        }

        /// <summary>
        /// Cb定義
        /// </summary>
        public enum CbStatus
        {
         
        }
    }
}
