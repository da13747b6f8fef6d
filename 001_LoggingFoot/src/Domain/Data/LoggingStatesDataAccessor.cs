/*
 * Fills the fixed table that maps each logging state to its display name; the single-argument
 * LoggingStateData constructor reads its names from this table.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingStatesDataAccessor : ALiteralMultiDataAccessor<LoggingStatesDataAccessor, LoggingStateData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init()
        {
            // Each state gets exactly one entry, so a lookup by state is unambiguous. FILEPAU and
            // FILESUS share "Logging File", so a lookup by name would not be. STOPPED is labelled
            // "Error".
            AddData(new LoggingStateData(EnumDefinitions.LoggingStates.STOPPED, "Error"));
            AddData(new LoggingStateData(EnumDefinitions.LoggingStates.LOGGING, "Logging..."));
            AddData(new LoggingStateData(EnumDefinitions.LoggingStates.PAUSING, "Pausing"));
            AddData(new LoggingStateData(EnumDefinitions.LoggingStates.SUSPEND, "Suspend"));
            AddData(new LoggingStateData(EnumDefinitions.LoggingStates.FILEPAU, "Logging File"));
            AddData(new LoggingStateData(EnumDefinitions.LoggingStates.FILESUS, "Logging File"));
        }
    }
}
