/*
 * Static helpers for a log viewer: instance-lock files in a shared directory, license edition
 * captions, keys for code encryption, wildcard and AND/OR text matching, per-record filtering for
 * hiding, coloring and advanced search, state mapping for file reading, native result messages, a
 * hash string, and Win32 file reading and writing. Filtering runs from GetFilteredResult or
 * GetAdvancedSearchResult through enabled conditions held by singleton accessors into
 * _IsMatchCondition. That method combines per-field results from the _IsMatch helpers, which rely
 * on IsMatchString and _ismatchString. A lock file keeps all its data in its name,
 * port.pid.mode.lockname, which CreateInstanceLock writes and the check, delete and validate
 * methods parse back. ReadFileText fills the shared static _readbuffer, so its contents change on
 * every read.
 */
using LicenseGenerator;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Service;
using LoggingFoot.Infrastructure.Language;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain
{
    ///######################################################################################################
    public class DomainUtility
    {
        #region defines
        /// <summary>
        /// Shared by every ReadFileText call. It is sized to the archive limit in kilobytes plus
        /// one extra megabyte, so a file up to that size fits in a single ReadFile call. Example: a
        /// limit of 10 gives 10 * 1024 + 1048576 = 1058816 bytes. Only the byte count returned by
        /// each read is decoded, and bytes past it are left over from earlier reads.
        /// </summary>
        public static byte[] _readbuffer = new byte[ConstDefinitions.MAX_ARCHIVE_FILE_SIZE * 1024 + 1024 * 1024];
        internal static string ProductName
        {
            get
            {
                // Reads the version resource of the file the executing assembly was loaded from on
                // every get, with no caching.
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return fvi.ProductName;
            }
        }
        #endregion
        #region application locking
        /// <summary>
        /// A lock file name splits on '.' into exactly this many parts: port, process id, mode
        /// letter and lock name. A lock name that contains a dot therefore makes its files
        /// invisible to every parser here.
        /// </summary>
        private const int _INSTLOCK_FILE_PART = 4;
        /// <summary>
        /// Mode letter written for GUI processes, and by CreateInstanceLock for any mode other than
        /// CLI_PROCESS.
        /// </summary>
        private const string _INSTLOCK_G = "g";
        private const string _INSTLOCK_C = "c";
        /// <summary>
        /// 二重起動ロックを確認する
        /// </summary>
        /// <returns>ロック中のプロセス一覧。ロック無しの場合はnull</returns>
        public static List<AppProcessData> CheckInstanceLock()
        {
            // A file counts as a live instance only if all of these hold: its name has four parts,
            // the last part equals the lock name, the second parses as the id of a running process
            // with this assembly's name, the first parses as a port, and the third is g or c.
            // Example: 5000.1234.g.lockname, with process 1234 alive, yields a GUI entry for port
            // 5000.
            string lockname;
            Process[] processes;
            // Stays null when the lock directory is missing, so that case and an empty result both
            // end as null below.
            List<AppProcessData> appprocessdatas = null;
            try
            {
                string filepath = ConstDefinitions.APP_INSTANCELOCK_FILEPATH;
                lockname = ConstDefinitions.APP_INSTANCELOCK_NAME;
                if (Directory.Exists(filepath))
                {
                    string name = Assembly.GetExecutingAssembly().GetName().Name;
                    // Only running processes whose name equals the assembly name are candidates,
                    // so a lock file whose id now belongs to some other program is ignored.
                    processes = Process.GetProcessesByName(name);
                    appprocessdatas = new List<AppProcessData>();
                    Array.ForEach(Directory.GetFiles(filepath), file =>
                    {
                        string[] elem = Path.GetFileName(file).Split('.');
                        if (elem.Length == _INSTLOCK_FILE_PART)
                        {
                            if (elem[_INSTLOCK_FILE_PART - 1].Equals(lockname))
                            {
                                int procid = 0;
                                if (Int32.TryParse(elem[1], out procid))
                                {
                                    if (Array.Find(processes, f => f.Id == procid) != null)
                                    {
                                        int portnumber = 0;
                                        if (Int32.TryParse(elem[0], out portnumber))
                                        {
                                            // A mode letter other than g or c adds nothing, even
                                            // when the process is alive.
                                            string mode = elem[2];
                                            if (mode == _INSTLOCK_G)
                                            {
                                                appprocessdatas.Add(new AppProcessData(ProcessModes.GUI_PROCESS, procid, portnumber));
                                            }
                                            else if (mode == _INSTLOCK_C)
                                            {
                                                appprocessdatas.Add(new AppProcessData(ProcessModes.CLI_PROCESS, procid, portnumber));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    });
                }
            }
            catch { }
            // Any exception, such as an access error while listing files, is swallowed by the
            // empty catch. Entries added before the exception are still returned if there are any.
            if (appprocessdatas != null)
            {
                if (appprocessdatas.Count != 0)
                {
                    return appprocessdatas;
                }
            }
            // A missing directory, no matching files and no live owners all give null rather than
            // an empty list, so callers test for null.
            return null;
        }
        /// <summary>
        /// 　二重起動ロックを作成する
        /// </summary>
        public static void CreateInstanceLock(int portnumber, ProcessModes mode)
        {
            // ポートファイル作成
            string path = ConstDefinitions.APP_INSTANCELOCK_FILEPATH;
            string name = ConstDefinitions.APP_INSTANCELOCK_NAME;
            // The directory is created on first use. The path constant is joined to the file name
            // by plain concatenation below, so it has to end with a directory separator.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            // Anything other than CLI_PROCESS is recorded as a GUI lock.
            string modestring = (mode == ProcessModes.CLI_PROCESS) ? _INSTLOCK_C : _INSTLOCK_G;
            int procid = Process.GetCurrentProcess().Id;
            // Example: port 5000, process 1234 and GUI mode give 5000.1234.g.lockname after the
            // path. CheckInstanceLock reads the fields back in this same order.
            string file = string.Format("{0}{1}.{2}.{3}.{4}", path, portnumber, procid, modestring, name);
            FileStream fs = null;
            try
            {
                // File.Create makes an empty file or truncates an existing one with the same name.
                // Only the name carries data, so the stream is closed at once in the finally
                // block.
                fs = File.Create(file);
            }
            finally
            {
                fs?.Close();
            }
        }
        /// <summary>
        /// 二重起動ロックを解除する
        /// </summary>
        public static void DeleteInstanceLock(int portnumber)
        {
            string path = ConstDefinitions.APP_INSTANCELOCK_FILEPATH;
            // Deletes every four-part file whose first part equals the port, whatever its lock
            // name, mode or process. Errors from File.Delete are not caught here.
            if (Directory.Exists(path)) Array.ForEach(Directory.GetFiles(path), file =>
            {
                string[] elem = Path.GetFileName(file).Split('.');
                if (elem.Length == _INSTLOCK_FILE_PART)
                {
                    int portid = 0;
                    if (Int32.TryParse(elem[0], out portid) && portid == portnumber)
                    {
                        File.Delete(file);
                    }
                }
            });
        }
        /// <summary>
        /// 二重起動ロックを解除する
        /// </summary>
        public static void DeleteInstanceLock()
        {
            string path = ConstDefinitions.APP_INSTANCELOCK_FILEPATH;
            string name = ConstDefinitions.APP_INSTANCELOCK_NAME;
            // Removes every file carrying this application's lock name, whatever its process or
            // port, including files of instances still running. Errors from File.Delete are not
            // caught here.
            if (Directory.Exists(path)) Array.ForEach(Directory.GetFiles(path), file =>
            {
                string[] elem = Path.GetFileName(file).Split('.');
                if (elem.Length == _INSTLOCK_FILE_PART)
                {
                    if (elem[_INSTLOCK_FILE_PART - 1].Equals(name))
                    {
                        File.Delete(file);
                    }
                }
            });
        }
        /// <summary>
        /// 二重起動ロックを存在確認し確実にクリアする
        /// </summary>
        public static void ValidateClearInstanceLock()
        {
            // Clears stale locks. A file is deleted when its process id is not a running process
            // with this assembly's name, or when it is the current process's own id. The whole
            // pass sits in a try with an empty catch, so the first failure stops it silently and
            // the remaining files stay.
            try
            {
                string filepath = ConstDefinitions.APP_INSTANCELOCK_FILEPATH;
                string lockname = ConstDefinitions.APP_INSTANCELOCK_NAME;
                if (Directory.Exists(filepath))
                {
                    string name = Assembly.GetExecutingAssembly().GetName().Name;
                    Process[] processes = Process.GetProcessesByName(name);
                    int curid = Process.GetCurrentProcess().Id;
                    Array.ForEach(Directory.GetFiles(filepath), file =>
                    {
                        string[] elem = Path.GetFileName(file).Split('.');
                        if (elem.Length == _INSTLOCK_FILE_PART)
                        {
                            if (elem[_INSTLOCK_FILE_PART - 1].Equals(lockname))
                            {
                                int procid = 0;
                                if (Int32.TryParse(elem[1], out procid))
                                {
                                    // Example: with 1234 as the current process and 5678 running,
                                    // the files for 1234 and for an exited 9999 are deleted, and
                                    // the file for 5678 is kept.
                                    if ((Array.Find(processes, f => f.Id == procid) == null) || (curid == procid))
                                    {
                                        File.Delete(file);
                                    }
                                }
                            }
                        }
                    });
                }
            }
            catch { }
        }
        #endregion
        #region license status convert
        public static string GetEditionString(LicenseEditions edition)
        {
            // Values not listed fall through to the same caption as FREE.
            switch (edition)
            {
                case LicenseEditions.FREE: return Language.CAP_LICENSE_EDTION_FREE;
                case LicenseEditions.PRIVATE: return Language.CAP_LICENSE_EDTION_PRIVATE;
                case LicenseEditions.BUSINESS: return Language.CAP_LICENSE_EDTION_BUSINESS;
                case LicenseEditions.PROFESSIONAL: return Language.CAP_LICENSE_EDTION_PROFESSIONAL;
                case LicenseEditions.ENTERPRISE: return Language.CAP_LICENSE_EDTION_ENTERPRISE;
                case LicenseEditions.TRIAL07: return Language.CAP_LICENSE_EDTION_TRIAL_07;
                case LicenseEditions.TRIAL30: return Language.CAP_LICENSE_EDTION_TRIAL_30;
                case LicenseEditions.TRIAL60: return Language.CAP_LICENSE_EDTION_TRIAL_60;
                default: return Language.CAP_LICENSE_EDTION_FREE;
            }
        }
        #endregion
        #region crypto code
        internal static string _GetEncryptCode(string code)
        {
            // The unlock code constant is split on underscores. Two parts give two distinct keys;
            // any other count uses only the first part for both keys. _GetDecryptCode derives its
            // keys the same way, and the two must stay in step for decryption to reverse
            // encryption.
            string[] key = ConstDefinitions.CLIENT_TRIGGER_WINDOW_UNLOCK_CODE.Split('_');
            string key1 = null;
            string key2 = null;
            if (key.Length == 2)
            {
                key1 = key[0];
                key2 = key[1];
            }
            else
            {
                key1 = key[0];
                key2 = key[0];
            }
            return LicenseEncryptor.EncryptCode(key1, key2, code);
        }
        internal static string _GetDecryptCode(string code)
        {
            // Key derivation mirrors _GetEncryptCode exactly, so a change to one must be made to
            // the other.
            string[] key = ConstDefinitions.CLIENT_TRIGGER_WINDOW_UNLOCK_CODE.Split('_');
            string key1 = null;
            string key2 = null;
            if (key.Length == 2)
            {
                key1 = key[0];
                key2 = key[1];
            }
            else
            {
                key1 = key[0];
                key2 = key[0];
            }
            return LicenseEncryptor.DecryptCode(key1, key2, code);
        }
        #endregion
        #region filter check
        /// <summary>
        /// 比較条件と対象文字列群のマッチングを行う。
        /// </summary>
        public static bool IsMatchString(string condition, char orseparator, char andseparator,
            char wildcard, List<string> targetlist)
        {
            // Evaluates OR terms made of AND terms; an AND term holds if it matches at least one
            // string in the list. Example with '|', '&' and '*': err*&disk|warn against [error,
            // disk] is true, because err* matches error and disk matches disk. Empty pieces from
            // doubled separators are dropped.
            bool _orresult = false;
            // An empty condition yields no OR terms, so the result is false.
            string[] _orlist = condition.Split(new char[] { orseparator }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _orlist.Length; i++)
            {
                string[] _andlist = _orlist[i].Split(new char[] { andseparator }, StringSplitOptions.RemoveEmptyEntries);
                // An OR term made only of AND separators splits into nothing and stays true, which
                // makes the whole condition match.
                bool _andresult = true;
                for (int j = 0; j < _andlist.Length; j++)
                {
                    bool _prtresult = false;
                    // Every target is checked with no early exit. An empty target list leaves
                    // _prtresult false, so every AND term fails.
                    targetlist.ForEach(new Action<string>((string target) =>
                    {
                        _prtresult |= _ismatchString(_andlist[j], wildcard, target);
                    }));
                    _andresult &= _prtresult;
                }
                _orresult |= _andresult;
            }
            return _orresult;
        }
        /// <summary>
        /// 比較条件と対象文字列のマッチングを行う。
        /// </summary>
        public static bool IsMatchString(string condition, char orseparator, char andseparator, char wildcard, string target)
        {
            // Same OR-of-AND evaluation against one string, which the field helpers below use for
            // record values. Here the AND split keeps empty entries, so a doubled AND separator
            // produces an empty term that _ismatchString rejects, and that OR term becomes false.
            bool _orresult = false;
            string[] _orlist = condition.Split(new char[] { orseparator }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _orlist.Length; i++)
            {
                string[] _andlist = _orlist[i].Split(andseparator);
                bool _andresult = true;
                for (int j = 0; j < _andlist.Length; j++)
                {
                    _andresult &= _ismatchString(_andlist[j], wildcard, target);
                }
                _orresult |= _andresult;
            }
            return _orresult;
        }
        /// <summary>
        /// 比較条件と対象文字列のマッチングを行う。
        /// </summary>
        private static bool _ismatchString(string condition, char wildcard, string destination)
        {
            // Matches one pattern in which the wildcard separates fixed pieces. A leading
            // non-wildcard piece must be a prefix and a trailing one a suffix; pieces between them
            // only need to occur somewhere, in any order. Example with '*': ab*cd*ef against
            // abXefYcdef has prefix ab, suffix ef and contains cd, so the result is true.
            string[] _elements = condition.Split(new char[] { wildcard }, StringSplitOptions.RemoveEmptyEntries);
            int _start = 0;
            // For a condition made only of wildcards there are no pieces and _end is -1. The
            // checks below are skipped and the result is true.
            int _end = _elements.Length - 1;
            // WildCard指定位置によるフロントとエンドのマッチングを行う。
            try
            {
                // An empty condition throws here when index 0 is read, and the catch turns that
                // into false.
                char _char = condition[0];
                if (!_char.Equals(wildcard))
                {
                    if (!destination.StartsWith(_elements[_start]))
                    {
                        return false;
                    }
                    else if (_elements.Length == 1)
                    {
                        // With a single piece and no leading wildcard the prefix test alone
                        // decides, so abc matches abcdef and the suffix test is not reached.
                        return true;
                    }
                    // The prefix piece is consumed so the middle loop does not test it again.
                    _start++;
                }
                _char = condition[condition.Length - 1];
                if (!_char.Equals(wildcard))
                {
                    // Reached only when the condition starts with a wildcard or has several
                    // pieces. Example: *log requires the destination to end with log.
                    if (!destination.EndsWith(_elements[_end]))
                    {
                        return false;
                    }
                    else if (_elements.Length == 1)
                    {
                        return true;
                    }
                    // The suffix piece is consumed, so the range from _start to _end now holds
                    // only the middle pieces.
                    _end--;
                }
                // Each middle piece is tested with its own Contains call, so their relative order
                // is not checked.
                for (int i = _start; i <= _end; i++)
                {
                    if (!destination.Contains(_elements[i]))
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
        #region filter result
        /// <summary>
        /// マッチング結果を確認する
        /// </summary>
        public static void GetFilteredResult(LoggingRecordData loggingdata, out bool visibility, 
            out Brush backcolor, out Brush forecolor)
        {
            // default
            visibility = true;
            // Defaults used when the record is hidden or no coloring condition matches:
            // transparent background and black text.
            backcolor = Brushes.Transparent;
            forecolor = Brushes.Black;

            // Hiding is checked first, and coloring is looked up only for records that stay
            // visible, so hidden records keep the default brushes. _GetFilterVisibility sets
            // visibility to false only when a hide condition matches.
            if (!_GetFilterVisibility(loggingdata, out visibility))
            {
                _GetFilterColor(loggingdata, out backcolor, out forecolor);
            }
        }
        /// <summary>
        /// マッチング結果を確認する
        /// </summary>
        public static void GetAdvancedSearchResult(LoggingRecordData loggingdata,
            out bool searchresult, out Brush backcolor, out Brush forecolor)
        {
            // default
            backcolor = Brushes.Transparent;
            // Both brushes keep these defaults in this method; only searchresult is computed.
            forecolor = Brushes.Black;
            searchresult = false;
            bool visibility;

            // A record hidden by a visibility condition is reported as not found. Otherwise the
            // advanced search conditions decide.
            if (!_GetFilterVisibility(loggingdata, out visibility))
            {
                searchresult = _GetFilterSearch(loggingdata);
            }
        }
        /// <summary>
        /// マッチングの結果、表示保留であった場合は、そのフィルター結果を返す。
        /// </summary>
        private static bool _GetFilterVisibility(LoggingRecordData logdata, out bool visibility)
        {
            // A true return means a hide condition matched, and visibility is false in that case.
            // Otherwise visibility stays true.
            visibility = true;
            List<FilterVisibilityConditionData> conditions =
                FilterVisibilityConditionDataAccessor.Instance.GetAll().FindAll(f => f.FilterEnable);
            // Only enabled conditions take part. With none enabled, nothing is hidden.
            if (conditions.Count == 0)
            {
                return false;
            }
            // The matching mode and the separator and wildcard characters come from singleton
            // accessors and apply to every condition in the list.
            FilterMatchingData matchingdata = FilterVisibilityMatchingDataAccessor.Instance.GetData();
            FilterTokenData tokendata = FilterVisibilityTokenDataAccessor.Instance.GetData();
            for (int i = 0; i < conditions.Count; i++)
            {
                FilterVisibilityConditionData condition = conditions[i];
                // Conditions for which GetAvailable reports false are skipped, even when enabled.
                if (condition.GetAvailable())
                {
                    if (_IsMatchCondition(matchingdata.MatchingCondition,
                        condition, logdata, tokendata.OrSeparator, tokendata.AndSeparator, tokendata.WildCard))
                    {
                        visibility = false;
                        // The first matching condition ends the scan.
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// カラーリングのマッチング結果
        /// </summary>
        private static bool _GetFilterColor(LoggingRecordData logdata, out Brush backColor, out Brush foreColor)
        {
            backColor = Brushes.Transparent;
            foreColor = Brushes.Black;
            // Coloring conditions are checked in list order, and the first match supplies both
            // brushes, so earlier conditions take priority over later ones.
            List<FilterColoringConditionData> conditions =
                FilterColoringConditionDataAccessor.Instance.GetAll().FindAll(f => f.FilterEnable);
            if (conditions.Count == 0)
            {
                // With no enabled coloring condition the defaults set above are kept.
                return false;
            }
            FilterMatchingData matchingdata = FilterColoringMatchingDataAccessor.Instance.GetData();
            FilterTokenData tokendata = FilterColoringTokenDataAccessor.Instance.GetData();
            for (int i = 0; i < conditions.Count;  i++)
            {
                FilterColoringConditionData condition = conditions[i];
                if (condition.GetAvailable())
                {
                    if (_IsMatchCondition(matchingdata.MatchingCondition,
                        condition, logdata, tokendata.OrSeparator, tokendata.AndSeparator, tokendata.WildCard))
                    {
                        backColor = condition.FilterBackColor;
                        foreColor = condition.FilterForeColor;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// マッチング結果を確認する
        /// </summary>
        private static bool _GetFilterSearch(LoggingRecordData logdata)
        {
            List<FilterAdvancedSearchConditionData> conditions =
                FilterAdvancedSearchConditionDataAccessor.Instance.GetAll().FindAll(f => f.FilterEnable);
            // With no enabled search condition no record is found.
            if (conditions.Count == 0)
            {
                return false;
            }
            FilterMatchingData matchingdata = FilterAdvancedSearchMatchingDataAccessor.Instance.GetData();
            // Search separators come from their own token accessor, apart from the token settings
            // used for hiding and coloring.
            FilterTokenData tokendata = AdvancedSearchTokenDataAccessor.Instance.GetData();
            for (int i = 0; i < conditions.Count; i++)
            {
                FilterAdvancedSearchConditionData condition = conditions[i];
                if (condition.GetAvailable())
                {
                    // Returns true as soon as any enabled, available condition matches.
                    if (_IsMatchCondition(matchingdata.MatchingCondition,
                        condition, logdata, tokendata.OrSeparator, tokendata.AndSeparator, tokendata.WildCard))
                    {
                        // 見つかった場合のみ返す
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool _IsMatchCondition(FilterMatchingCondition matching, 
            AFilterConditionData condition, LoggingRecordData logdata,
            char orseparator, char andseparator, char wildcard)
        {
            // Each field helper returns null when its field is not set in the condition (the text
            // helpers also do so when the record value is empty), and null fields are left out of
            // both accumulators. In EXACT_MATCH mode _result_and starts true and is ANDed with
            // each set field; otherwise it starts false and is ORed. Example in EXACT_MATCH: host
            // true and message false gives false.
            bool _result_and = (matching == FilterMatchingCondition.EXACT_MATCH);
            bool _result_or = false;
            bool? _result_hostname = _IsMatchHostName(condition, logdata.HostName, orseparator, andseparator, wildcard);
            if (_result_hostname != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_hostname); }
            _result_or |= (_result_hostname != null) && (bool)_result_hostname;
            bool? _result_processname = _IsMatchProcessName(condition, logdata.ProcessName, orseparator, andseparator, wildcard);
            if (_result_processname != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_processname); }
            _result_or |= (_result_processname != null) && (bool)_result_processname;
            bool? _result_processid = _IsMatchProcessId(condition, logdata.ProcessId, orseparator, andseparator, wildcard);
            if (_result_processid != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_processid); }
            _result_or |= (_result_processid != null) && (bool)_result_processid;
            bool? _result_datetime = _IsMatchDateTime(condition, logdata.LoggingDateTime);
            if (_result_datetime != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_datetime); }
            _result_or |= (_result_datetime != null) && (bool)_result_datetime;
            bool? _result_logpath = _IsMatchLogPath(condition, logdata.CallerPath, orseparator, andseparator, wildcard);
            if (_result_logpath != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_logpath); }
            _result_or |= (_result_logpath != null) && (bool)_result_logpath;
            bool? _result_logcategory = _IsMatchCategory(condition, logdata.LoggingCategory);
            if (_result_logcategory != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_logcategory); }
            _result_or |= (_result_logcategory != null) && (bool)_result_logcategory;
            bool? _result_logseverity = _IsMatchSeverity(condition, logdata.LoggingSeverity);
            if (_result_logseverity != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_logseverity); }
            _result_or |= (_result_logseverity != null) && (bool)_result_logseverity;
            bool? _result_message = _IsMatchLogMessage(condition, logdata.LoggingMessage, orseparator, andseparator, wildcard);
            if (_result_message != null) { _result_and = _matchingOperator(matching, _result_and, (bool)_result_message); }
            _result_or |= (_result_message != null) && (bool)_result_message;
            // When no field is set, _result_or stays false and the condition does not match. In
            // the non-exact mode both accumulators hold the same OR, so the result is true when
            // any set field matched.
            return _result_and & _result_or;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool _matchingOperator(FilterMatchingCondition matchingOperator, bool previous, bool current)
        {
            // The compound assignment changes only the parameter copy; the returned value is the
            // AND in EXACT_MATCH mode and the OR in any other mode.
            return (matchingOperator == FilterMatchingCondition.EXACT_MATCH) ?
                previous &= current : previous |= current;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchHostName(AFilterConditionData condition, string hostname, char orseparator, char andseparator, char wildcard)
        {
            bool? _result_hostname = null;
            // Null means the condition has no host name or the record has none, so
            // _IsMatchCondition ignores this field.
            if (!string.IsNullOrEmpty(condition.FilterHostName) && !string.IsNullOrEmpty(hostname))
            {
                _result_hostname = IsMatchString(condition.FilterHostName, orseparator, andseparator, wildcard, hostname);
            }
            return _result_hostname;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchProcessName(AFilterConditionData condition, string processname, char orseparator, char andseparator, char wildcard)
        {
            bool? _result_processname = null;
            // Null when either the filter or the record's process name is empty. Otherwise the
            // wildcard and separator syntax of IsMatchString applies.
            if (!string.IsNullOrEmpty(condition.FilterProcessName) && !string.IsNullOrEmpty(processname))
            {
                _result_processname = IsMatchString(condition.FilterProcessName, orseparator, andseparator, wildcard, processname);
            }
            return _result_processname;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchProcessId(AFilterConditionData condition, string processid, char orseparator, char andseparator, char wildcard)
        {
            bool? _result_processid = null;
            // The process id is compared as text, so wildcards work on its digits. Example: 12*
            // matches 1234.
            if (!string.IsNullOrEmpty(condition.FilterProcessId) && !string.IsNullOrEmpty(processid))
            {
                _result_processid = IsMatchString(condition.FilterProcessId, orseparator, andseparator, wildcard, processid);
            }
            return _result_processid;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchDateTime(AFilterConditionData condition, string logdatetime)
        {
            bool? _result_datetime = null;
            string _year = null;
            string _month = null;
            string _day = null;
            string _hour = null;
            string _minutes = null;
            string _second = null;
            string _msecond = null;
            // SplitDateTimeString fills the components by ref from the record's timestamp string.
            // Milliseconds are extracted but not compared below.
            SharedDefinition.SplitDateTimeString(logdatetime, ref _year, ref _month, ref _day, ref _hour, ref _minutes, ref _second, ref _msecond);
            // Each component is checked against its own from/to pair, independently of the others.
            // Components with no usable bound give null and are skipped, and the non-null results
            // are ANDed. Example: hours from 9 to 17, with no other bounds, give true for 12:30
            // and false for 18:05, whatever the date.
            bool? _result_year = _ismatchFromToDateTime(condition.FilterFromYear, condition.FilterToYear, _year);
            if (_result_datetime == null && _result_year != null) _result_datetime = _result_year;
            else if (_result_datetime != null && _result_year != null) _result_datetime &= _result_year;
            bool? _result_month = _ismatchFromToDateTime(condition.FilterFromMonth, condition.FilterToMonth, _month);
            if (_result_datetime == null && _result_month != null) _result_datetime = _result_month;
            else if (_result_datetime != null && _result_month != null) _result_datetime &= _result_month;
            bool? _result_day = _ismatchFromToDateTime(condition.FilterFromDay, condition.FilterToDay, _day);
            if (_result_datetime == null && _result_day != null) _result_datetime = _result_day;
            else if (_result_datetime != null && _result_day != null) _result_datetime &= _result_day;
            bool? _result_hour = _ismatchFromToDateTime(condition.FilterFromHour, condition.FilterToHour, _hour);
            if (_result_datetime == null && _result_hour != null) _result_datetime = _result_hour;
            else if (_result_datetime != null && _result_hour != null) _result_datetime &= _result_hour;
            bool? _result_minutes = _ismatchFromToDateTime(condition.FilterFromMinutes, condition.FilterToMinutes, _minutes);
            if (_result_datetime == null && _result_minutes != null) _result_datetime = _result_minutes;
            else if (_result_datetime != null && _result_minutes != null) _result_datetime &= _result_minutes;
            bool? _result_second = _ismatchFromToDateTime(condition.FilterFromSecond, condition.FilterToSecond, _second);
            if (_result_datetime == null && _result_second != null) _result_datetime = _result_second;
            else if (_result_datetime != null && _result_second != null) _result_datetime &= _result_second;
            // Null when no component had a usable bound, so the date-time field drops out of the
            // overall match.
            return _result_datetime;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchLogPath(AFilterConditionData condition, string logpath, char orseparator, char andseparator, char wildcard)
        {
            bool? _result_logpath = null;
            // Null when the filter path or the record's caller path is empty, so the path field is
            // then skipped.
            if (!string.IsNullOrEmpty(condition.FilterPath) && !string.IsNullOrEmpty(logpath))
            {
                _result_logpath = IsMatchString(condition.FilterPath, orseparator, andseparator, wildcard, logpath);
            }
            return _result_logpath;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchCategory(AFilterConditionData condition, string logcategory)
        {
            bool? _result_category = null;
            // Category uses plain equality rather than pattern matching. An empty filter, or one
            // equal to the NON constant, means the category is not filtered on.
            if (String.IsNullOrEmpty(condition.FilterCategory)) return _result_category;
            if (condition.FilterCategory.Equals(ConstDefinitions.LOGGING_CATEGORY_NON)) return _result_category;
            // Unlike the text fields, an empty record category is not skipped, so a set filter
            // against an empty category gives false.
            _result_category = (condition.FilterCategory == logcategory);
            return _result_category;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchSeverity(AFilterConditionData condition, string logSeverity)
        {
            bool? _result_severity = null;
            // Severity follows the same rules as category: no filtering when the filter is empty
            // or equals the NON constant, and exact equality otherwise.
            if (String.IsNullOrEmpty(condition.FilterSeverity)) return _result_severity;
            if (condition.FilterSeverity.Equals(ConstDefinitions.LOGGING_SEVERITY_NON)) return _result_severity;
            _result_severity = (condition.FilterSeverity == logSeverity);
            return _result_severity;
        }
        /// <summary>
        /// AdvancedFilterData
        /// </summary>
        private static bool? _IsMatchLogMessage(AFilterConditionData condition, string logmessage, char orseparator, char andseparator, char wildcard)
        {
            bool? _result_message = null;
            // Null when the filter message or the record message is empty. Otherwise the message
            // is tested with the full pattern syntax.
            if (!string.IsNullOrEmpty(condition.FilterMessage) && !string.IsNullOrEmpty(logmessage))
            {
                _result_message = IsMatchString(condition.FilterMessage, orseparator, andseparator, wildcard, logmessage);
            }
            return _result_message;
        }
        private static bool? _ismatchFromToDateTime(string start, string end, string log)
        {
            bool? _result_element = null;
            UInt32 _log = 0;
            // Null when the record component is empty or is not an unsigned integer, so no bound
            // is checked for that component.
            if (!string.IsNullOrEmpty(log) && UInt32.TryParse(log, out _log))
            {
                UInt32 _start = 0;
                UInt32 _end = 0;
                // A start bound that does not parse, such as -1 or text, is ignored. Example:
                // start 10 with log value 12 gives true.
                if (!string.IsNullOrEmpty(start) && UInt32.TryParse(start, out _start) && start != null)
                {
                    _result_element = (_start <= _log);
                }
                if (!string.IsNullOrEmpty(end) && UInt32.TryParse(end, out _end))
                {
                    if (_result_element == null)
                    {
                        // End-only case: end 5 with log value 7 gives false, and end 5 with log
                        // value 5 gives true.
                        _result_element = (_end >= _log);
                    }
                    else
                    {
                        // This combines the from and to results into from AND to. The from result is
                        // never null here, because this branch runs only after the start bound set
                        // it. Example: from true, to false gives false, and from false gives false
                        // whatever the to bound is.
                        _result_element &= (_end >= _log);
                    }
                }
            }
            return _result_element;
        }
        #endregion
        #region log receive
        /// <summary>
        /// ログ受信の動作状態を取得する。
        /// </summary>
        public static LoggingStates GetFileReadLoggingState()
        {
            // ログの状態
            LoggingStates _mode = ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.GetData().LoggingState;
            LoggingStates _logging = _mode;
            // Live states map to their file-reading counterparts. LOGGING becomes FILEPAU, and
            // SUSPEND becomes FILESUS. All other states pass through unchanged.
            switch (_mode)
            {
                // FILEPAU and FILESUS map to themselves, so applying this mapping to its own
                // result gives the same value.
                case LoggingStates.LOGGING:
                case LoggingStates.FILEPAU:
                    _logging = LoggingStates.FILEPAU;
                    break;
                case LoggingStates.SUSPEND:
                case LoggingStates.FILESUS:
                    _logging = LoggingStates.FILESUS;
                    break;
            }
            return _logging;
        }
        /// <summary>
        /// Logging build in C to String
        /// </summary>
        public static string GetLogCoreResultString(LoggingFootServerWrapper.FTCORE_RESULT result)
        {
            // Maps each result code of the native server wrapper to fixed English text. Any value
            // not listed, including undefined numbers, gets the generic unexpected-error text.
            switch (result)
            {
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_SUCCESS:
                    return "Successed.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_EVT_SERVER_ACCEPTED:
                    return "Logging Server accepted request.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_EVT_SERVER_DETECTDISCON:
                    return "Logging Server detected disconnection.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_EVT_SERVER_RECEIVED:
                    return "Logging Server received message.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_NOEXIST:
                    return "Error occurred. Called before process creation.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_ALREADY:
                    return "Error occurred. Process has already started.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_PARAMETER:
                    return "Error occurred. Parameter is invalid.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_HOSTINFO:
                    return "Error occurred. Failed to get host information.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_SOCKET:
                    return "Error occurred. Failed to create socket.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_BINDING:
                    return "Error occurred. Failed to bind socket and address.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_LISTEN:
                    return "Error occurred. Failed to wait for client request.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_ACCEPTED:
                    return "Error occurred. Failed to accept client request.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_ESTABLISH:
                    return "Error occurred. Failed to establish.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_DESTINATION:
                    return "Error occurred. No existence destination.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_MESSAGESEND:
                    return "Error occurred. Failed to send message.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_MESSAGERECV:
                    return "Error occurred. Failed to receive message.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_CONNLIMIT:
                    return "Error occurred. Connection limit over.";
                case LoggingFootServerWrapper.FTCORE_RESULT.FTCORE_ERR_SERVER_CONNUNKNOWN:
                    return "Error occurred. Request from an unknown client.";
                default:
                    return "Error occurred. Unexpected error.";
            }
        }
        #endregion
        #region hashed window title
        public static string GetHashString(string input)
        {
            // Hashes the UTF-8 bytes of input with SHA-1, then decodes the 20 digest bytes as
            // UTF-8 text instead of formatting them as hex. The same input gives the same string.
            // A null input throws from GetBytes.
            byte[] data = Encoding.UTF8.GetBytes(input);
            SHA1 sha1 = SHA1.Create();
            byte[] hash = sha1.ComputeHash(data);
            return Encoding.UTF8.GetString(hash);
        }
        #endregion
        #region file write,read
        /// <summary>
        /// ファイルのパスを開く。
        /// </summary>
        /// <param name="filename">ファイル名。</param>
        /// <param name="encoding">キャラクタ型。</param>
        /// <returns>読み込んだ文字列。失敗時はNULL。</returns>
        public static string ReadFileText(string filename, Encoding encoding)
        {
            string _resulttext = null;
            // ファイル操作
            SafeFileHandle _handle = CreateFile(filename, GENERIC_READ, FILE_SHARE_READ, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            // Opened for reading with read sharing only and OPEN_EXISTING. A missing file, or one
            // another handle holds with write access, gives an invalid handle and a null result.
            if (_handle != null)
            {
                // ファイル読込み
                if (!_handle.IsInvalid)
                {
                    try
                    {
                        uint _number = 0;
                        // A single ReadFile call fills the shared buffer. A file larger than the
                        // buffer gives only its first buffer-length bytes, and only the _number
                        // bytes read are decoded.
                        if (ReadFile(_handle, _readbuffer, (uint)_readbuffer.Length, out _number, IntPtr.Zero))
                        {
                            _resulttext = encoding.GetString(_readbuffer, 0, (int)_number);
                        }
                    }
                    finally
                    {
                        // ファイルクローズ
                        _handle.Close();
                    }
                }
            }
            return _resulttext;
        }
        /// <summary>
        /// ファイルのパスに書き込む
        /// </summary>
        /// <param name="filename">ファイル名。</param>
        /// <param name="message">書き込み文字列。</param>
        /// <param name="encoding">キャラクタ型。</param>
        /// <param name="appendflag">追加フラグ。</param>
        /// <returns>成否。</returns>
        public static bool WriteFileText(string filename, string message, Encoding encoding, bool appendflag)
        {
            bool _success = false;
            // ファイル操作
            uint _access = appendflag ? FILE_APPEND_DATA : GENERIC_WRITE;
            // Append mode uses OPEN_ALWAYS with append-only access, creating the file if needed
            // and writing at its end. Otherwise CREATE_ALWAYS creates or truncates the file and
            // writes from the start.
            uint _creation = appendflag ? OPEN_ALWAYS : CREATE_ALWAYS;
            // The share mode admits other writers but no readers while this handle is open. A
            // failed open gives an invalid handle, and the method returns false.
            SafeFileHandle _handle = CreateFile(filename, _access, FILE_SHARE_WRITE, IntPtr.Zero, _creation, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (_handle != null)
            {
                // ファイル書込み
                if (!_handle.IsInvalid)
                {
                    try
                    {
                        // A newline is appended to every message, so each call writes one line.
                        // Example: abc in UTF-8 on Windows becomes 5 bytes.
                        byte[] _buffer = encoding.GetBytes(message + Environment.NewLine);
                        uint _number = 0;
                        // Success reflects only the return value of WriteFile; the byte count in
                        // _number is not compared with the buffer length.
                        if (WriteFile(_handle, _buffer, (uint)_buffer.Length, out _number, IntPtr.Zero))
                        {
                            _success = true;
                        }
                    }
                    finally
                    {
                        // ファイルクローズ
                        _handle.Close();
                    }
                }
            }
            return _success;
        }
        /// <summary>
        /// Imports the Unicode CreateFile. SetLastError lets Marshal.GetLastWin32Error report why a
        /// handle came back invalid, and the SafeFileHandle releases the handle when Close is
        /// called.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateFile",SetLastError = true)]
        private static extern SafeFileHandle CreateFile(
            /* ファイル名 */string lpFileName,
            /* 操作モード */uint dwDesiredAccess,
            /* 共有モード */uint dwShareMode,
            /* セキュリティ属性 */IntPtr lpSecurityAttributes,
            /* 作成オプション */uint dwCreationDisposition,
            /* ファイル属性 */uint dwFlagsAndAttributes,
            /* 拡張属性 */IntPtr hTemplateFile
        );
        /// <summary>
        /// Synchronous read into a managed array. Passing IntPtr.Zero for the overlapped pointer
        /// fits handles opened without the overlapped flag, as both CreateFile calls here open
        /// them.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadFile(
            /* ファイルのハンドル */SafeFileHandle hFile,
            /* データバッファ */byte[] lpBuffer,
            /* 読込むべきバイト数 */uint nNumberOfBytesToRead,
            /* 読込んだバイト数 */out uint lpNumberOfBytesRead,
            /* オーバーラップド構造体のバッファ */IntPtr lpOverlapped
        );
        /// <summary>
        /// Synchronous write that mirrors ReadFile. The written count comes back through the out
        /// parameter.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(
            /* ファイルのハンドル */SafeFileHandle hFile,
            /* データバッファ */byte[] lpBuffer,
            /* 書込むべきバイト数 */uint nNumberOfBytesToWrite,
            /* 書込んだバイト数 */out uint lpNumberOfBytesWritten,
            /* オーバーラップド構造体のバッファ */IntPtr lpOverlapped
        );
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(
            /* オブジェクトのハンドル */IntPtr hObject
        );
        /// <summary>
        /// 操作モード:読込
        /// </summary>
        private const uint GENERIC_READ = 0x80000000;
        /// <summary>
        /// 操作モード:書込
        /// </summary>
        private const uint GENERIC_WRITE = 0x40000000;
        /// <summary>
        /// 作成オプション:無
        /// </summary>
        private const uint OPEN_EXISTING = 3;
        /// <summary>
        /// 作成オプション:生成
        /// </summary>
        private const uint OPEN_ALWAYS = 4;
        /// <summary>
        /// 作成オプション:上書き
        /// </summary>
        private const uint CREATE_ALWAYS = 2;
        /// <summary>
        /// 共有モード:読込
        /// </summary>
        private const uint FILE_SHARE_READ = 0x00000001;
        /// <summary>
        /// 共有モード:書込
        /// </summary>
        private const uint FILE_SHARE_WRITE = 0x00000002;
        /// <summary>
        /// ファイル属性:標準
        /// </summary>
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
        /// <summary>
        /// 操作モード:追記
        /// </summary>
        private const uint FILE_APPEND_DATA = 4;
        #endregion
    }
}
