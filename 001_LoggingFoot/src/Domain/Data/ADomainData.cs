namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// ドメインデータの基底クラス
    /// </summary>
    public abstract class ADomainData : IDomainData
    {
        /// <summary>
        /// 識別子
        /// </summary>
        public ulong Id { get; set; }
    }
}
