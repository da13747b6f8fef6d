/*
 * Holds nine independent show/hide flags, one per log view column, as plain settable properties so
 * ColumnVisibilityDataAccessor can store and restore the whole set. The parameterless constructor
 * leaves every flag false. The nine-argument constructor sets the flags in declaration order.
 */
using System;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ColumnVisibilityData : ADomainData
    {

        /// <summary>
        /// 
        /// </summary>
        public Boolean BookMarkColumnSelected
        {
            // BookMarkColumnSelected is the only flag here without a counterpart in
            // SearchIncludingData, which covers the other eight columns in the same order.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean HostNameColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean ProcessNameColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean ProcessIdColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean DateTimeColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean CallerPathColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean CategoryColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean SeverityColumnSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean MessageColumnSelected
        {
            // MessageColumnSelected is the last flag and the last constructor argument; each flag
            // is read and written on its own, with no rule linking it to the others.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ColumnVisibilityData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bookmark"></param>
        /// <param name="hostname"></param>
        /// <param name="processname"></param>
        /// <param name="processid"></param>
        /// <param name="datetime"></param>
        /// <param name="path"></param>
        /// <param name="category"></param>
        /// <param name="Severity"></param>
        /// <param name="message"></param>
        public ColumnVisibilityData(bool bookmark, bool hostname, bool processname, bool processid, bool datetime, bool path, bool category, bool Severity, bool message) 
        {
            // All nine arguments are positional bools, so swapping two at a call site still
            // compiles. ColumnVisibilityDataAccessor passes (false, false, false, false, true,
            // true, true, true, true). That hides the bookmark, host name, process name and
            // process id columns and shows the date-time, caller path, category, severity and
            // message columns.
            BookMarkColumnSelected = bookmark;
            HostNameColumnSelected = hostname;
            ProcessNameColumnSelected = processname;
            ProcessIdColumnSelected = processid;
            DateTimeColumnSelected = datetime;
            CallerPathColumnSelected = path;
            CategoryColumnSelected = category;
            SeverityColumnSelected = Severity;
            MessageColumnSelected = message;
        }
    }
}
