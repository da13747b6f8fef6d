/*
 * Holds eight boolean flags, one for each of the eight string fields of LoggingRecordData, from
 * host name to message. They are plain settable properties with no derived state. The
 * parameterless constructor leaves every flag false.
 */
using System;
using System.Runtime.CompilerServices;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class SearchIncludingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public Boolean HostNameColumnInclude
        {
            // Unlike ColumnVisibilityData, this class has no bookmark flag; the eight flags cover
            // the same columns in the same order.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean ProcessNameColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean ProcessIdColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean DateTimeColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean CallerPathColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean CategoryColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean SeverityColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean MessageColumnInclude
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public SearchIncludingData()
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
        /// <param name="Severity"></param>
        /// <param name="message"></param>
        public SearchIncludingData(bool hostname, bool processname, bool processid, bool datetime, bool path, bool category, bool Severity, bool message)
        {
            // All eight arguments are positional bools in the order host name, process name,
            // process id, date-time, caller path, category, severity, message. (false, false,
            // false, false, false, false, false, true) sets only MessageColumnInclude.
            HostNameColumnInclude = hostname;
            ProcessNameColumnInclude = processname;
            ProcessIdColumnInclude = processid;
            DateTimeColumnInclude = datetime;
            CallerPathColumnInclude = path;
            CategoryColumnInclude = category;
            SeverityColumnInclude = Severity;
            MessageColumnInclude = message;
        }      
    }
}
