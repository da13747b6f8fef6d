/*
 * Carries two flags, IsFirst and IsAllow, as an Application.IDomainParam; the constructor sets
 * both.
 */
namespace LoggingFoot.Domain.Param
{
    public class FirewallAllowParam : Application.IDomainParam
    {
        public bool IsFirst { get; set; }
        public bool IsAllow { get; set; }

        public FirewallAllowParam(bool first, bool allow)
        {
            this.IsFirst = first;
            this.IsAllow = allow;
        }
    }
}
