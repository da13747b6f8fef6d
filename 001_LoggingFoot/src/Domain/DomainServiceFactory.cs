/*
 * Builds every domain service once, when the factory itself is constructed, and exposes them
 * through the static Instance. Instance stays null until CreateInstance runs. Calling it again
 * makes a new factory with new services, which later readers of Instance get.
 */
using LoggingFoot.Domain.Command;
using LoggingFoot.Domain.Service;

namespace LoggingFoot.Domain
{
    /// <summary>
    /// ドメインサービスを一つずつ保持するファクトリ
    /// <para>初期化は<see cref="DomainServiceFactory.CreateInstance"/>で実行する</para>
    /// </summary>
    public class DomainServiceFactory
    {
        internal static DomainServiceFactory Instance { get; private set; }

        internal DomainLoggingAppSettings LoggingAppSettings { get; } = new DomainLoggingAppSettings();

        internal DomainLoggingDataFile LoggingDataFile { get; } = new DomainLoggingDataFile();

        internal DomainLoggingDataReceiver LoggingDataReceiver { get; } = new DomainLoggingDataReceiver();

        internal DomainLoggingDataSearcher LoggingDataSearcher { get; } = new DomainLoggingDataSearcher();

        internal DomainLoggingDataView LoggingDataView { get; } = new DomainLoggingDataView();

        /// <summary>
        /// Held through its interface ILoggingLicenseService, unlike the other services, which are
        /// held as concrete types.
        /// </summary>
        internal ILoggingLicenseService LoggingLicenseService { get; } = new DomainLoggingLicenseService();

        /// <summary>
        /// インスタンスを生成する
        /// </summary>
        internal static void CreateInstance()
        {
            Instance = new DomainServiceFactory();
        }

        private DomainServiceFactory()
        {
        }
    }
}
