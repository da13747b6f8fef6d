namespace LoggingFoot.Domain.Definitions
{
    public class EnumDefinitions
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

        /// <summary>
        /// 指定サイズ 単位
        /// </summary>
        public enum UnitSize
        {
            /// <summary>
            /// The numbering matters, because UnitSize values are stored in settings and used in
            /// size maths.
            /// </summary>
            KB = 0 ,
            MB ,
            GB ,
            TB ,
        }

        /// <summary>
        /// カテゴリ定義
        /// </summary>
        public enum CategoryDefineTypes
        {
            /// <summary>
            /// DEFAULT is 0, so a category created without a type counts as DEFAULT.
            /// </summary>
            DEFAULT = 0,
            BUILTIN ,
            INTERNAL ,
            /// <summary>
            /// CREATE is not used by the default accessor; user-created categories may use it.
            /// </summary>
            CREATE ,
        }
    }
}
