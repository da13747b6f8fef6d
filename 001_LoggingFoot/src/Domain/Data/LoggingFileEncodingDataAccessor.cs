/*
 * Fills a fixed table of three encodings, each with the name used when settings are stored as
 * text, and then sets IsInitUpdate.
 */
using System.Text;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingFileEncodingDataAccessor : ALiteralMultiDataAccessor<LoggingFileEncodingDataAccessor, LoggingFileEncodingData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init() {
            // The "OS Standard" entry is added first; LoggingRecordData.CsvFormatSize measures
            // records with the encoding of the entry that GetFirst returns.
            AddData(new LoggingFileEncodingData(System.Text.Encoding.Default, "OS Standard"));
            AddData(new LoggingFileEncodingData(System.Text.Encoding.UTF8, "UTF-8"));
            AddData(new LoggingFileEncodingData(System.Text.Encoding.Unicode, "UNICODE"));
            IsInitUpdate = true;
        }
    }
}
