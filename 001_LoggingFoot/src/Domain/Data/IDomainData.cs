using static LoggingFoot.Domain.Definitions.ConstDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// ドメインデータ最小単位
    /// </summary>
    public interface IDomainData
    {
        /// <summary>
        /// データ識別子
        /// </summary>
        ulong Id { get; set; }
    }
}
