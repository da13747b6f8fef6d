namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 揮発データアクセサ
    /// </summary>
    public interface IVolatileDataAccessor : IDomainDataAccessor
    {
        /// <summary>
        /// 初期化
        /// </summary>
        void Init();

        /// <summary>
        /// 終了処理
        /// </summary>
        void Exit();
    }
}
