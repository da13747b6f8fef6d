namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 永続データアクセサ
    /// </summary>
    public interface IPersistentDataAccessor : IDomainDataAccessor
    {
        /// <summary>
        /// 初期化
        /// </summary>
        void Init(string path);

        /// <summary>
        /// 終了処理
        /// </summary>
        void Exit(string path);

        /// <summary>
        /// 初回更新が完了かどうか(true:完了)
        /// </summary>
        bool IsInitUpdate { get; set; }

        /// <summary>
        /// 初回更新
        /// </summary>
        void InitUpdate();

        /// <summary>
        /// 読み込み
        /// </summary>
        bool ReadXml(string path);

        /// <summary>
        /// 書き出し
        /// </summary>
        bool WriteXml(string path);

        /// <summary>
        /// 管理ファイル名
        /// </summary>
        string FileName { get; }
    }
}
