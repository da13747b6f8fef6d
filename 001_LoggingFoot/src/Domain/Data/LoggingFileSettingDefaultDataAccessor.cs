/*
 * Volatile single-value accessor whose Init stores the default log file setting for current and
 * archive files.
 */
using System.Text;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using static LoggingFoot.Domain.Definitions.ConstDefinitions;

namespace LoggingFoot.Domain.Data
{
    public class LoggingFileSettingDefaultDataAccessor : AVolatileSingleDataAccessor<LoggingFileSettingDefaultDataAccessor, LoggingFileSettingData>
    {
        public override void Init()
        {
            // Both files default to DEFAULT_STOREDPATH. The pair 2u and UnitSize.MB gives 2 MB,
            // and both encodings use Encoding.Default, whose meaning depends on the runtime.
            SetData(new LoggingFileSettingData(DEFAULT_STOREDPATH,
                                               DEFAULT_CURRENT_FILENAME,
                                               DEFAULT_STOREDPATH,
                                               DEFAULT_ARCHIVE_FILENAME,
                                               2u,
                                               EnumDefinitions.UnitSize.MB,
                                               Encoding.Default,
                                               Encoding.Default ));
        }
    }
}
