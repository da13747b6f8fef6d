/*
 * Holds one port number; the empty constructor leaves it at 0.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 接続設定(待ち受けポート番号)
    /// </summary>
    public class ConnectionSettingData : ADomainData
    {
        public int PortNumber { get; set; }

        public ConnectionSettingData()
        {
        }

        public ConnectionSettingData(int portnumber)
        {
            PortNumber = portnumber;
        }
    }
}
