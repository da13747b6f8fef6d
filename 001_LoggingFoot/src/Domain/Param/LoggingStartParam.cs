/*
 * Carries the port number used for starting logging.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ロギング開始パラメータクラス
    /// </summary>
    public class LoggingStartParam : Application.IDomainParam
    {
        public int PortNumber { get; set; }

        public LoggingStartParam(int portnumber)
        {
            this.PortNumber = portnumber;
        }

        /// <summary>
        /// 設定ファイル読み込み機能のため再設定
        /// </summary>
        public LoggingStartParam()
        {
            // The value -1 lies outside every valid port number, so it marks that no port was
            // given by this constructor.
            this.PortNumber = -1;
        }
    }
}
