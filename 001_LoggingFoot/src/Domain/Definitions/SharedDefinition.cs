/*
 * Gathers the shared logging definitions: category, severity and internal enums; helpers that
 * split a DATE_FORMAT timestamp into parts; name lookups from the category and severity data
 * accessors; and routines that write and read a log record. ConvertToCsv writes a record as
 * bracketed, comma-separated fields. ConvertFromCsv walks the same fields with a running offset
 * through _GetContent and passes the message to _GetMessage. The terminate flag from _GetMessage
 * tells whether the message closed in that text, and ConvertFromCsvMultiLineMessage can read
 * further text up to the closing separator. SharedLoggingInfo is a serializable holder for the
 * same fields plus a prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using static LoggingFoot.Domain.Definitions.ConstDefinitions;

namespace LoggingFoot.Domain.Definitions
{
    public class SharedDefinition
    {

        // datetime format
        public const string DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss.ffffff";

        /// <summary>
        /// APP through COMM take the values 0 to 9. CC_DATE_SELECT restarts the numbering at
        /// CATEGORY_START from ConstDefinitions, and each later member counts up by one from there,
        /// so inserting a member shifts every value after it.
        /// </summary>
        public enum LoggingCategory
        {
            APP,
            SYSTEM,
            USER,
            UI,
            WF,
            DEVICE,
            DEBUG,
            STEP,
            EVENT,
            COMM,

            // CommonControl
            CC_DATE_SELECT = CATEGORY_START,
            CC_DATE_CHANGE,
            CC_FILE_SELECT,
            CC_FILE_CHANGED,
            CC_DETAIL_SELECT,
            CC_DETAIL_CHANGED,
            CC_COLUMN_WIDTH_CHANGED,

            // LocalizedControl
            LC_CHANGE_LANG,
            LC_SET_LANG,
            LC_SET_LANG_KEY,
            LC_LANG_CHANGED,

            // PathControl
            PC_OPEN_CLICK,
            PC_OPEN_FILE,
            PC_OPEN_DIR,
            PC_OPEN_SUCCESS,
            PC_OPEN_FAIL,
            PC_SAVE_CLICK,
            PC_SAVE_SAME,
            PC_SAVE_OVER,
            PC_SAVE_FILE,
            PC_SAVE_SUCCESS,
            PC_SAVE_FAIL,
            PC_CHANGE_PATH,

            // DataGrid
            DG_MENU_COPY_ALL,

            // AbstractViewModel
            VM_ERROR_DATAACCESS,
        };

        /// <summary>
        /// Values run from INFO at 0 to FATAL at 4 in declaration order.
        /// </summary>
        public enum LoggingSeverity
        {
            INFO,
            NOTICE,
            WARNING,
            ERROR,
            FATAL
        };

        /// <summary>
        /// _LOG_, _EVT_ and _INI_ take 0, 1 and 2. INTERNAL_1 starts at
        /// INTERNAL_CATEGORY_DEFINE_START, so INTERNAL_31 equals that constant plus 30.
        /// </summary>
        public enum InternalCategory
        {
            _LOG_,
            _EVT_,
            _INI_,

            INTERNAL_1 = INTERNAL_CATEGORY_DEFINE_START,
            INTERNAL_2,
            INTERNAL_3,
            INTERNAL_4,
            INTERNAL_5,
            INTERNAL_6,
            INTERNAL_7,
            INTERNAL_8,
            INTERNAL_9,
            INTERNAL_10,
            INTERNAL_11,
            INTERNAL_12,
            INTERNAL_13,
            INTERNAL_14,
            INTERNAL_15,
            INTERNAL_16,
            INTERNAL_17,
            INTERNAL_18,
            INTERNAL_19,
            INTERNAL_20,
            INTERNAL_21,
            INTERNAL_22,
            INTERNAL_23,
            INTERNAL_24,
            INTERNAL_25,
            INTERNAL_26,
            INTERNAL_27,
            INTERNAL_28,
            INTERNAL_29,
            INTERNAL_30,
            INTERNAL_31,
        };

        public enum InternalSeverity
        {
            _INF_,
            _ERR_
        };

        /// <summary>
        /// Splits the input on T, then splits the date part on '-' into exactly three pieces and
        /// the time part on ':' and '.' into exactly four. Each piece that parses as UInt32 is
        /// assigned to its ref argument. A piece that fails to parse leaves its argument unchanged,
        /// yet the method still returns true. A false return from the time step can leave year,
        /// month and day already set. With DATE_FORMAT the fraction has six digits, so msec
        /// receives it as one number: 000250 gives 250.
        /// </summary>
        public static bool ParseDateTimeNumeric(string datetime,
                                                ref UInt32? year, ref UInt32? month, ref UInt32? day,
                                                ref UInt32? hour, ref UInt32? minute, ref UInt32? second, ref UInt32? msec)
        {
            if (string.IsNullOrEmpty(datetime))
                return false;

            // Only the first two pieces are used, so any text after a second T is ignored; input
            // with no T fails here.
            string[] splitted0 = datetime.Split(new char[] { 'T' });
            if (splitted0.Length < 2)
                return false;

            string[] dates = splitted0[0].Split(new char[] { '-' });
            if (dates.Length == 3)
            {
                UInt32 _year = 0;
                if (UInt32.TryParse(dates[0], out _year))
                    year = _year;

                UInt32 _month = 0;
                if (UInt32.TryParse(dates[1], out _month))
                    month = _month;

                UInt32 _day = 0;
                if (UInt32.TryParse(dates[2], out _day))
                    day = _day;
            }
            else
                return false;

            string[] times = splitted0[1].Split(new char[] { ':', '.' });
            if (times.Length == 4)
            {
                UInt32 _hour = 0;
                if (UInt32.TryParse(times[0], out _hour))
                    hour = _hour;

                UInt32 _minute = 0;
                if (UInt32.TryParse(times[1], out _minute))
                    minute = _minute;

                UInt32 _second = 0;
                if (UInt32.TryParse(times[2], out _second))
                    second = _second;

                UInt32 _msec = 0;
                if (UInt32.TryParse(times[3], out _msec))
                    msec = _msec;
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Uses the same splitting rules as ParseDateTimeNumeric but returns each piece as text
        /// with no numeric check, so empty or non-digit pieces still give true. On a false return,
        /// the date arguments may already hold new values.
        /// </summary>
        public static bool SplitDateTimeString(string datetime,
                                                ref string year, ref string month, ref string day,
                                                ref string hour, ref string minute, ref string second, ref string msec)
        {
            if (string.IsNullOrEmpty(datetime))
                return false;

            string[] splitted0 = datetime.Split(new char[] { 'T' });
            if (splitted0.Length < 2)
                return false;

            string[] dates = splitted0[0].Split(new char[] { '-' });
            if (dates.Length == 3)
            {
                year = dates[0];
                month = dates[1];
                day = dates[2];
            }
            else
                return false;

            string[] times = splitted0[1].Split(new char[] { ':', '.' });
            if (times.Length == 4)
            {
                hour = times[0];
                minute = times[1];
                second = times[2];
                msec = times[3];
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Takes every category item from LoggingCategoryDataAccessor.Instance and keeps the
        /// Category names of items whose DefineType is not INTERNAL, in the order GetAll returns
        /// them; duplicates are kept.
        /// </summary>
        public static List<string> GetLoggingCategory()
        {
            var categories = LoggingCategoryDataAccessor.Instance.GetAll();
            var names = new List<string>();
            categories.ForEach(item =>
            {
                if (item.DefineType != EnumDefinitions.CategoryDefineTypes.INTERNAL)
                {
                    names.Add(item.Category);
                }
            });

            return names;
        }

        /// <summary>
        /// Unlike GetLoggingCategory, nothing is filtered: every Severity name is returned in
        /// accessor order.
        /// </summary>
        public static List<string> GetLoggingSeverity()
        {
            var severities = LoggingSeverityDataAccessor.Instance.GetAll();
            var names = new List<string>();
            severities.ForEach(item =>
            {
                names.Add(item.Severity);
            });

            return names;
        }

        /// <summary>
        /// Wraps each field in square brackets and joins the fields with commas; the message is
        /// also wrapped in double quotes inside its brackets. For fields h, p, 1, d, a, c, s and
        /// message m, the result is [h],[p],[1],[d],[a],[c],[s],["m"]. Field text is not escaped,
        /// so brackets or quotes inside a field are written as they are.
        /// </summary>
        public static string ConvertToCsv(string hostname, string processname, string processid,
                                          string datetime, string path, string category, string severity, string message)
        {
            string buff = "[" + hostname + "]" + ",";
            buff += "[" + processname + "]" + ",";
            buff += "[" + processid + "]" + ",";
            buff += "[" + datetime + "]" + ",";
            buff += "[" + path + "]" + ",";
            buff += "[" + category + "]" + ",";
            buff += "[" + severity + "]" + ",";
            buff += "[\"" + message + "\"]";

            return buff;
        }

        public static bool ConvertFromCsv(string csv, ref string hostname, ref string processname, ref string processid,
                                          ref string datetime, ref string path, ref string category, ref string severity, ref string message, ref bool terminate)
        {
            // Any exception from the steps below, such as a missing separator, is caught and
            // turned into false. Ref arguments assigned before the exception keep their new
            // values.
            try
            {
                // Advancing by a field's length plus sep keeps offset no further than just past
                // that field's closing separator, so _GetContent still finds the next field's
                // opening separator by searching forward past the comma.
                int sep = ConstDefinitions.LOGGING_FILE_CONTENT_SEPARATOR_L.Length + ConstDefinitions.LOGGING_FILE_CONTENT_SEPARATOR_R.Length;
                int offset = 0;

                // Host, process name, process ID and date-time must be non-empty, or the method
                // returns false; path, category and severity may be empty.
                hostname = _GetContent(csv, offset);
                if (string.IsNullOrEmpty(hostname))
                    return false;
                offset += hostname.Length + sep;

                processname = _GetContent(csv, offset);
                if (string.IsNullOrEmpty(processname))
                    return false;
                offset += processname.Length + sep;

                processid = _GetContent(csv, offset);
                if (string.IsNullOrEmpty(processid))
                    return false;
                offset += processid.Length + sep;

                datetime = _GetContent(csv, offset);
                if (string.IsNullOrEmpty(datetime))
                    return false;
                offset += datetime.Length + sep;

                path = _GetContent(csv, offset);
                offset += path.Length + sep;

                category = _GetContent(csv, offset);
                offset += category.Length + sep;

                severity = _GetContent(csv, offset);
                offset += severity.Length + sep;

                // terminate reports whether the message's closing separator was found in this
                // text.
                message = _GetMessage(csv, offset, ref terminate);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the text before the first closing message separator and sets terminate when one
        /// is found; with none, it returns the whole string and terminate is false. For example, a
        /// separator at index 5 returns the first five characters.
        /// </summary>
        public static string ConvertFromCsvMultiLineMessage(string csv, ref bool terminate)
        {
            int terminate_index = csv.IndexOf(ConstDefinitions.LOGGING_FILE_MESSAGE_SEPARATOR_R, 0);
            terminate = terminate_index >= 0;
            int last = terminate ? terminate_index : csv.Length;
            return csv.Substring(0, last);
        }

        /// <summary>
        /// Searches from offset for the opening separator, then for the closing one, and returns
        /// the text between them; the l + 1 start assumes a one-character opening separator.
        /// </summary>
        private static string _GetContent(string csv, int offset)
        {
            int l = csv.IndexOf(ConstDefinitions.LOGGING_FILE_CONTENT_SEPARATOR_L, offset);
            int r = csv.IndexOf(ConstDefinitions.LOGGING_FILE_CONTENT_SEPARATOR_R, l);

            // [ｶﾃｺﾞﾘ名]形式のエスケープされた文字列であることのチェック
            if (l < 0 || r < 0)
            {
                return null;
            }

            return csv.Substring(l + 1, r - (l + 1));
        }

        /// <summary>
        /// Finds the opening message separator from the start of csv, using 0 when there is none.
        /// It then takes the text from two characters past that point up to the closing separator,
        /// or to the end of the string; terminate is true only when the closing separator is found.
        /// </summary>
        private static string _GetMessage(string csv, int offset, ref bool terminate)
        {
            int l = csv.IndexOf(ConstDefinitions.LOGGING_FILE_MESSAGE_SEPARATOR_L);
            if (l < 0)
                l = 0;
            int r = csv.IndexOf(ConstDefinitions.LOGGING_FILE_MESSAGE_SEPARATOR_R, l);
            terminate = r >= 0;
            int last = terminate ? r : csv.Length;
            return csv.Substring(l + 2, last - (l + 2)); //  [”メッセージ  など
        }
    }

    /// <summary>
    /// Serializable record of one log entry, with the fields ConvertToCsv writes plus a Prefix;
    /// every value, including process ID and date-time, is kept as a string.
    /// </summary>
    [Serializable]
    public class SharedLoggingInfo
    {
        public string Prefix { get; set; }
        public string HostName { get; set; }
        public string ProcessName { get; set; }
        public string ProcessId { get; set; }
        public string LoggingDateTime { get; set; }
        public string CallerPath { get; set; }
        public string LoggingCategory { get; set; }
        public string LoggingSeverity { get; set; }
        public string LoggingMessage { get; set; }

        public SharedLoggingInfo()
        {

        }

        public SharedLoggingInfo(
            string prefix,
            string hostname,
            string processname,
            string processid,
            string datetime,
            string path,
            string category,
            string severity,
            string message)
        {
            Prefix = prefix;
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
