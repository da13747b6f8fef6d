/*
 * Holds one log record as eight strings and can render it as a CSV line and report that line's
 * size in bytes. Both derived values are recomputed from the current field values on every read,
 * so they follow the latest assignments but repeat the conversion each time. The parameterless
 * constructor leaves all eight fields null.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingRecordData: ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public string HostName
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ProcessName
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ProcessId
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string LoggingDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string CallerPath
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string LoggingCategory
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string LoggingSeverity
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string LoggingMessage
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string CsvFormat
        {
            // The fields go to SharedDefinition.ConvertToCsv in declaration order, host name first
            // and message last, so the CSV column order follows this argument list.
            get => SharedDefinition.ConvertToCsv(HostName, ProcessName, ProcessId, LoggingDateTime, CallerPath, LoggingCategory, LoggingSeverity, LoggingMessage);
        }

        /// <summary>
        /// 
        /// </summary>
        public uint CsvFormatSize
        {
            // The size is a byte count, not a character count, measured in the encoding of the
            // entry that LoggingFileEncodingDataAccessor.GetFirst returns. Characters that need
            // several bytes in that encoding count more than once. GetByteCount returns an int,
            // which is cast to uint.
            get => (uint)LoggingFileEncodingDataAccessor.Instance.GetFirst().TextEncoding.GetByteCount(CsvFormat);
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingRecordData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="hostname"></param>
        /// <param name="processname"></param>
        /// <param name="processid"></param>
        /// <param name="datetime"></param>
        /// <param name="path"></param>
        /// <param name="category"></param>
        /// <param name="severity"></param>
        /// <param name="message"></param>
        public LoggingRecordData(string hostname, string processname, string processid, string datetime, string path, string category, string severity, string message)
        {
            HostName = hostname;
            ProcessName = processname;
            ProcessId = processid;
            LoggingDateTime = datetime;
            CallerPath = path;
            LoggingCategory = category;
            LoggingSeverity = severity;
            LoggingMessage = message;
        }
    }
}
