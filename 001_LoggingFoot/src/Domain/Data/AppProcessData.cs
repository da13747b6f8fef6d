using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Holds the process mode, process ID and port of the running app instance. All three are
    /// settable after construction.
    /// </summary>
    public class AppProcessData : ADomainData
    {
        /// <summary>
        /// 動作モード(クライアント, サーバー)
        /// </summary>
        public EnumDefinitions.ProcessModes ProcessMode { get; set; }

        /// <summary>
        /// プロセスID
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// ポート番号
        /// </summary>
        public int PortNumber { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppProcessData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">モード</param>
        public AppProcessData(EnumDefinitions.ProcessModes mode)
        {
            this.ProcessMode = mode;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">モード</param>
        /// <param name="procid">プロセスID</param>
        /// <param name="portnumber">ポート番号</param>
        public AppProcessData(EnumDefinitions.ProcessModes mode, int procid, int portnumber)
        {
            this.ProcessMode = mode;
            this.ProcessId = procid;
            this.PortNumber = portnumber;
        }
    }
}
