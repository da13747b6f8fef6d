namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// リテラルデータアクセサ
    /// </summary>
    public interface ILiteralDataAccessor : IDomainDataAccessor
    {
        /// <summary>
        /// 初期化
        /// </summary>
        void Init();

        /// <summary>
        /// 終了処理
        /// </summary>
        void Exit();

        /// <summary>
        /// 初回更新が完了かどうか(true:完了)
        /// </summary>
        bool IsInitUpdate { get; set; }

        /// <summary>
        /// 初回更新
        /// </summary>
        void InitUpdate();
    }
}
