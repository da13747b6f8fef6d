/*
 * Holds the two flags IsFirst and IsAllow; both are false after the empty constructor.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// ファイアウォール許可情報
    /// </summary>
    public class FirewallAllowInfoData : ADomainData
    {
        public bool IsFirst { get; set; }

        public bool IsAllow { get; set; }

        public FirewallAllowInfoData()
        {
        }

        public FirewallAllowInfoData(bool isfirst, bool isallow)
        {
            IsFirst = isfirst;
            IsAllow = isallow;
        }
    }
}
