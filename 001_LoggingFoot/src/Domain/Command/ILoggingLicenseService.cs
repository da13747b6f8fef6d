using LoggingFoot.Domain.Application;

namespace LoggingFoot.Domain.Command
{
    /// <summary>
    /// ライセンスサービスの実行I/F
    /// </summary>
    public interface ILoggingLicenseService
    {
        /// <summary>
        /// 非同期実行
        /// </summary>
        void Execute(IDomainParam parameter);

        /// <summary>
        /// 同期実行
        /// </summary>
        void ExecuteSync(IDomainParam parameter);
    }
}
