/*
 * Pairs one severity text with its CategoryDefineTypes value; the empty constructor leaves the
 * text null and the enum at default.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// ログの重要度
    /// </summary>
    public class LoggingSeverityData : ADomainData
    {
        public string Severity { get; set; }

        public CategoryDefineTypes DefineType { get; set; }

        public LoggingSeverityData()
        {
        }

        public LoggingSeverityData(string severity, CategoryDefineTypes definetype)
        {
            Severity = severity;
            DefineType = definetype;
        }
    }
}
