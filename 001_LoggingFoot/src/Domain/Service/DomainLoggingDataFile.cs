/*
 * Handles the file work for logs and filter settings. _ExecuteDomain hands a parameter object to
 * the _Execute overload that matches its runtime type, and each overload reads or writes one kind
 * of file. Reading a CSV log splits the file into lines and rebuilds the shared view store in
 * batches, merging multi-line messages and applying the current filters to each record. Filter
 * conditions are exported and imported as XML lists, and a project file is one XML document
 * holding both filter sets and the rows. Results, progress and failures are published through the
 * singleton data accessors, with errors posted as ErrorInfoData addressed to "VmMainWindow" or
 * "VmSettingWindow".
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;

namespace LoggingFoot.Domain.Service
{
    /// <summary>
    /// Holds no fields of its own; each handler reads and writes state only through the accessor
    /// singletons, so the order of calls inside a handler decides what other readers of those
    /// stores see.
    /// </summary>
    public class DomainLoggingDataFile : DomainBase
    {
		protected override void _ExecuteDomain<PARAM>(PARAM param)
		{
			// The cast to dynamic defers overload choice to run time, so the _Execute taking the
			// parameter's concrete type is picked; a parameter type with no matching overload
			// makes this call fail at run time.
			_Execute((dynamic)param);
		}

		/// <summary>
		/// Reads a CSV log file into the view. Progress goes to 0, the lines are read with the
		/// configured read encoding, the read result is recorded with the raw line count, then
		/// _UpdateLoggingCsv rebuilds the rows, and the logging state is refreshed only if parsing
		/// succeeded. Progress ends at 100 on every path, and an unreadable, empty or unparsable
		/// file ends in the unsupported format error.
		/// </summary>
		private void _Execute(CsvLogFileReadParam param)
        {
            bool isupdated = true;
            
			// ProgressStatus.Percent の初期化 (0%)
			ASingleDataAccessor<ProgressStatusDataAccessor, ProgressStatusData>.Instance.UpdateData(new ProgressStatusData(0), true);

			// LoggingFileSetting を取得して Encoding 取得 (WriteTime = Application Start)
			var encoding = ASingleDataAccessor<LoggingFileSettingDataAccessor, LoggingFileSettingData>.Instance.GetData().ReadEncoding;
            // Returns null when reading fails for any reason, so a failed read and a file with no
            // non-empty lines both take the else branch below.
            string[] csvlines = _ReadCsvLogFileNative(param.FullName, encoding);
            if (csvlines != null && csvlines.Length > 0)
            {
                // LoggingFileReadResult.Succeeded = T
                // LoggingFileReadResult.LoggingCount = XX
                ASingleDataAccessor<LoggingFileReadResultDataAccessor, LoggingFileReadResultData>.Instance.UpdateData(new LoggingFileReadResultData(param.FullName, csvlines.Length, true), true);
                // The count recorded just above is the number of non-empty lines, set before
                // parsing; _UpdateLoggingCsv later replaces the read result with a count derived
                // from row Ids.
                isupdated = _UpdateLoggingCsv(csvlines);

                // Log Stateの更新
                if (isupdated)
                {
                    LoggingFoot.Domain.Definitions.EnumDefinitions.LoggingStates state = DomainUtility.GetFileReadLoggingState();
                    ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.UpdateData(new LoggingStateData(state), true);
                }
            }
            else
            {
                // LoggingFileReadResult.Succeeded = F
                isupdated = false;
            }

            // ProgressStatus.Percent の初期化 (100%)
            ASingleDataAccessor<ProgressStatusDataAccessor, ProgressStatusData>.Instance.UpdateData(new ProgressStatusData(100), true);

            // Covers both failure paths: no lines were read, or _UpdateLoggingCsv met a line it
            // could not parse or a message still open at the end.
            if (!isupdated)
            {
                var msg = "Failed to read.\nLog file is unsupported format.";
                ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmMainWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
            }
        }

		/// <summary>
		/// Writes each row of the given list as one CSV line using the write encoding from the file
		/// settings, replacing any existing file; a failed write posts an error to the main window.
		/// </summary>
		private void _Execute(CsvLogFileSaveParam param)
        {
            // LoggingFileSetting を取得して Encoding 取得 (WriteTime = Dialog Show Time)
            var encoding = ASingleDataAccessor<LoggingFileSettingDataAccessor, LoggingFileSettingData>.Instance.GetData().WriteEncoding;

            // AppendLine ends every row, the last one included, with Environment.NewLine.
            StringBuilder log = new StringBuilder();
            foreach (var item in param.LoggingViewListSource)
            {
                log.AppendLine(item.CsvFormat);
            }
            var result = _WriteCsvLogFile(param.FullName, log.ToString(), encoding);
            if (!result)
            {
                var msg = "Failed to save log file.";
                ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmMainWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
            }
            return;
        }

		/// <summary>
		/// Loads visibility conditions from an XML file holding a list and stores only its first
		/// element; the file must hold at least one element for First to succeed.
		/// </summary>
		private void _Execute(FilterVisibilityConditionImportParam param)
        {
			List<FilterVisibilityConditionFileData> setting = new List<FilterVisibilityConditionFileData>();
            if (_ImportFilterCondition<FilterVisibilityConditionFileData>(param.FullName, out setting))
            {
                ASingleDataAccessor<FilterVisibilityConditionFileDataAccessor, FilterVisibilityConditionFileData>.Instance.UpdateData(setting.First(), true);
            }
            else
            {
                var msg = string.Format("Failed to import \"{0}\"", param.FullName);
                ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmSettingWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
            }
            return;
        }

		/// <summary>
		/// Bundles the match setting, the three token settings and the visibility conditions into
		/// one file object and writes it as a one-element list, the shape the import handler reads
		/// back with First.
		/// </summary>
		private void _Execute(FilterVisibilityConditionExportParam param)
        {
			FilterMatchingData match = new FilterMatchingData(param.FilterMatchSetting);
			// Token values go in the order OR separator, AND separator, wildcard, the same order
			// used when a project file is loaded.
			FilterTokenData token = new FilterTokenData(param.FilterOrSeparator, param.FilterAndSeparator, param.FilterWildcard);
			List<FilterVisibilityConditionData> condition = new List<FilterVisibilityConditionData>();
			foreach (var setting in param.FilterVisibilitySetting)
			{
				condition.Add(setting);
			}
			List<FilterVisibilityConditionFileData> visibility = new List<FilterVisibilityConditionFileData>();
			visibility.Add(new FilterVisibilityConditionFileData(match, token, condition));

			if (!_ExportFilterCondition<FilterVisibilityConditionFileData>(param.FullName, visibility))
			{
				var msg = string.Format("Failed to export \"{0}\"", param.FullName);
				ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmSettingWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
			}
			return;
		}

		/// <summary>
		/// Same flow as the visibility import, but the first element goes to the coloring condition
		/// store.
		/// </summary>
		private void _Execute(FilterColoringConditionImportParam param)
		{
			List<FilterColoringConditionFileData> setting = new List<FilterColoringConditionFileData>();
			if (_ImportFilterCondition<FilterColoringConditionFileData>(param.FullName, out setting))
			{
				ASingleDataAccessor<FilterColoringConditionFileDataAccessor, FilterColoringConditionFileData>.Instance.UpdateData(setting.First(), true);
			}
			else
			{
				var msg = string.Format("Failed to import \"{0}\"", param.FullName);
				ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmSettingWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
			}
			return;
		}

		/// <summary>
		/// Same flow as the visibility export, but built from the coloring conditions.
		/// </summary>
		private void _Execute(FilterColoringConditionExportParam param)
		{
			FilterMatchingData match = new FilterMatchingData(param.FilterMatchSetting);
			FilterTokenData token = new FilterTokenData(param.FilterOrSeparator, param.FilterAndSeparator, param.FilterWildcard);
			List<FilterColoringConditionData> condition = new List<FilterColoringConditionData>();
			foreach (var setting in param.FilterColoringSetting)
			{
				condition.Add(setting);
			}
			List<FilterColoringConditionFileData> coloring = new List<FilterColoringConditionFileData>();
			coloring.Add(new FilterColoringConditionFileData(match, token, condition));

			if (!_ExportFilterCondition<FilterColoringConditionFileData>(param.FullName, coloring))
			{
				var msg = string.Format("Failed to export \"{0}\"", param.FullName);
				ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmSettingWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
			}
			return;
		}

		/// <summary>
		/// Saves a project file. The coloring and visibility filter settings are read from their
		/// stores at the time of the call, while the rows come from the parameter, and everything
		/// is written as one XML document.
		/// </summary>
		private void _Execute(OriginalFileSaveParam param)
        {
            // 保存するデータのセット
            LoggingFootOriginalFileData data = new LoggingFootOriginalFileData();

            // Each condition set pairs its own matching data, token data and full condition list,
            // and the coloring and visibility sets come from separate accessors.
            var matching = ASingleDataAccessor<FilterColoringMatchingDataAccessor, FilterMatchingData>.Instance.GetData();
            var token = ASingleDataAccessor<FilterColoringTokenDataAccessor, FilterTokenData>.Instance.GetData();
            var coloring = AMultiDataAccessor<FilterColoringConditionDataAccessor, FilterColoringConditionData>.Instance.GetAll();
            data.ColoringConditionData = new FilterColoringConditionFileData(matching, token, coloring);

            matching = ASingleDataAccessor<FilterVisibilityMatchingDataAccessor, FilterMatchingData>.Instance.GetData();
            token = ASingleDataAccessor<FilterVisibilityTokenDataAccessor, FilterTokenData>.Instance.GetData();
            var visibility = AMultiDataAccessor<FilterVisibilityConditionDataAccessor, FilterVisibilityConditionData>.Instance.GetAll();
            data.VisibilityConditionData = new FilterVisibilityConditionFileData(matching, token, visibility);

            data.LoggingViewListSource = param.ResultViewListSource;

            // セーブ実行
            var result = _WriteOriginalFile(param.FullName, data);
            if (!result)
            {
                var msg = string.Format("Failed to save \"{0}\"", param.FullName);
                ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmMainWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
            }
            return;
        }

		/// <summary>
		/// Restores a project file. On success the read result gets the row count, both filter
		/// settings are stored, the logging state is refreshed, the rows are rebuilt and bookmark
		/// state is updated; on failure only the error is posted. Progress goes from 0 to 100 on
		/// both paths.
		/// </summary>
		private void _Execute(OriginalFileReadParam param)
        {
            // 読み込みデータの初期化
            LoggingFootOriginalFileData data = null;

            // ProgressStatus.Percent の初期化 (0%)
            ASingleDataAccessor<ProgressStatusDataAccessor, ProgressStatusData>.Instance.UpdateData(new ProgressStatusData(0), true);

            // ファイル読み込み実行
            if (_ReadOriginalFile(param.FullName, out data))
            {
                // The count is the number of saved rows, including any that _UpdateLoggingOrg
                // later drops as internal categories.
                ASingleDataAccessor<LoggingFileReadResultDataAccessor, LoggingFileReadResultData>.Instance.UpdateData(new LoggingFileReadResultData(param.FullName, data.LoggingViewListSource.Count, true), true);

                // ColoringCondition Update
                var match = new FilterMatchingData(data.ColoringConditionData.FilterMatchingData.MatchingCondition);
                // New FilterMatchingData and FilterTokenData objects are built from the loaded
                // values, while the condition lists are handed to their stores as loaded.
                ASingleDataAccessor<FilterColoringMatchingDataAccessor, FilterMatchingData>.Instance.UpdateData(match, true);
                var tokens = data.ColoringConditionData.FilterTokenData;
                var token = new FilterTokenData(tokens.OrSeparator, tokens.AndSeparator, tokens.WildCard);
                ASingleDataAccessor<FilterColoringTokenDataAccessor, FilterTokenData>.Instance.UpdateData(token, true);
                var colors = data.ColoringConditionData.FilterConditionDataList;
                AMultiDataAccessor<FilterColoringConditionDataAccessor, FilterColoringConditionData>.Instance.UpdateData(colors, true);

                // VisibilityCondition Update
                match = new FilterMatchingData(data.VisibilityConditionData.FilterMatchingData.MatchingCondition);
                ASingleDataAccessor<FilterVisibilityMatchingDataAccessor, FilterMatchingData>.Instance.UpdateData(match, true);
                tokens = data.VisibilityConditionData.FilterTokenData;
                token = new FilterTokenData(tokens.OrSeparator, tokens.AndSeparator, tokens.WildCard);
                ASingleDataAccessor<FilterVisibilityTokenDataAccessor, FilterTokenData>.Instance.UpdateData(token, true);
                var visibles = data.VisibilityConditionData.FilterConditionDataList;
                AMultiDataAccessor<FilterVisibilityConditionDataAccessor, FilterVisibilityConditionData>.Instance.UpdateData(visibles, true);

                // Log State Update
                LoggingFoot.Domain.Definitions.EnumDefinitions.LoggingStates state = DomainUtility.GetFileReadLoggingState();
                // The filter conditions are stored before _UpdateLoggingOrg runs, and that method
                // calls DomainUtility.GetFilteredResult for each row, so these steps keep this
                // order.
                ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.UpdateData(new LoggingStateData(state), true);

                // 読み込んだデータの MainWindow 投入
                _UpdateLoggingOrg(data.LoggingViewListSource);

                // BookMarkStates Update (counted from the rows just put in the view)
                ASingleDataAccessor<BookMarkStateDataAccessor, BookMarkStateData>.Instance.Update();

            }
            else
            {
                // Reached when the file is missing or its XML cannot be deserialized; apart from
                // progress no store is changed.
                var msg = string.Format("Failed to read \"{0}\"", param.FullName);
                ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(new ErrorInfoData("VmMainWindow", EnumDefinitions.ErrorLevels.ERROR, msg), true);
            }

            // ProgressStatus.Percent の初期化 (100%)
            ASingleDataAccessor<ProgressStatusDataAccessor, ProgressStatusData>.Instance.UpdateData(new ProgressStatusData(100), true);

            return;
        }

        /// <summary>
        /// 画面表示データへの格納処理
        /// </summary>
        /// <param name="csvlines">格納対象のファイル行データ</param>
        private bool _UpdateLoggingCsv(string[] csvlines)
        {
            // The view store is emptied and the cleared notice raised before any row is added, so
            // the first batch's Id range starts at 0.
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.Clear();

            ASingleDataAccessor<LoggingClearedDataAccessor, LoggingClearedData>.Instance.Update();

            // These locals live across loop iterations: when a record spans lines, the header
            // fields parsed from its first line are reused once its message closes.
            string datetime = null, processname = null, processid = null, hostname = null, callerpath = null, category = null, severity = null, message = null;
            StringBuilder worklog = new StringBuilder();

            // Starts true so the first line is parsed as a record header.
            var terminate = true;
            // Example: 15000 lines give a batch size of 9000, so batches of 9000 and 6000; 50000
            // lines give 20000, so batches of 20000, 20000 and 10000.
            var partsize = _DivideViewDataLines(csvlines.Length);
            var batchsize = csvlines.Length > partsize ? partsize : csvlines.Length;
            var idx = 0;
            while (idx < csvlines.Length)
            {
                // The last batch takes whatever remains, so the batch sizes add up to the line
                // count exactly.
                var size = Math.Min(batchsize, csvlines.Length - idx);
                string[] linebuffer = new string[size];
                Array.Copy(csvlines, idx, linebuffer, 0, size);

                // First Id this batch can add: one past the current last row, or 0 when the store
                // is empty. The range lookup below relies on rows added in this batch having Ids
                // from here up.
                var startid = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetLast() == null ?
                              0 : AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetLast().Id + 1;
                foreach (var line in linebuffer)
                {
                    // terminate carries across lines and across batches. True means the next line
                    // starts a new record. False means the next line continues the message of the
                    // current record.
                    if (terminate)
                    {
                        // ConvertFromCsv fills every field from the line and sets terminate to
                        // false when the message continues on the next line; a false return stops
                        // the read and leaves the rows added so far in the view store.
                        if (!SharedDefinition.ConvertFromCsv(line, ref hostname, ref processname, ref processid, ref datetime, ref callerpath, ref category, ref severity, ref message, ref terminate))
                        {
                            return false;
                        }
                        else
                        {
                            if (!terminate)
                            {
                                // The first part of an open message is buffered, and no row is
                                // added until a later line closes it.
                                worklog.Append(message);
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // Continuation lines are joined with Environment.NewLine. Example: a
                        // message that starts as "a" on the header line, continues with "b" and
                        // closes with "c" becomes one row whose message is "a", "b" and "c" on
                        // three lines.
                        worklog.Append(Environment.NewLine);
                        worklog.Append(SharedDefinition.ConvertFromCsvMultiLineMessage(line, ref terminate));
                        if (!terminate)
                            continue;

                        // worklog is cleared only here, once a multi-line message is complete, so
                        // it is empty again before the next open message starts.
                        message = worklog.ToString();
                        worklog.Clear();
                    }

                    // 指定ログＩＤまでのログ内容により列挙され、FILTER条件に従いフィルタされる
                    var record = new LoggingRecordData(hostname, processname, processid, datetime, callerpath, category, severity, message);

					// Rows in the three internal categories are dropped entirely, not hidden, when
					// display of internal output is turned off; the setting is read again for each
					// such row.
					if ((category.Equals(SharedDefinition.InternalCategory._LOG_.ToString()) ||
						 category.Equals(SharedDefinition.InternalCategory._EVT_.ToString()) ||
						 category.Equals(SharedDefinition.InternalCategory._INI_.ToString())))
                    {
						if (!ASingleDataAccessor<InternalLogOutputSettingDataAccessor, InternalLogOutputSettingData>.Instance.GetData().OutputDisplayEnabled)
						{
							continue;
						}
					}

					var visibility = true;
					System.Windows.Media.Brush backcolor = System.Windows.Media.Brushes.Transparent;
					System.Windows.Media.Brush forecolor = System.Windows.Media.Brushes.Black;

                    // Visibility and both brushes come from this call; as out arguments it must
                    // assign all three.
                    DomainUtility.GetFilteredResult(record, out visibility, out backcolor, out forecolor);

                    // Each row read from a CSV starts without a bookmark.
                    AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.AddData(
                           new LoggingViewData(record.HostName, record.ProcessName, record.ProcessId,
                                     record.LoggingDateTime, record.CallerPath,
                                     record.LoggingCategory, record.LoggingSeverity, record.LoggingMessage,
                                     false, /* BookMark */
                                     backcolor, forecolor, visibility)
                    );
                }
                // Last Id after this batch, or 0 when the store is still empty.
                var endid = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetLast() == null ?
                            0 : AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetLast().Id;
                // Only this batch's records, found by Id range, go to the archive (none when the
                // batch kept no record). The archive is then pushed back to the view, so
                // filtering can be reapplied from it.
                var viewlist = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.FindAll(f => f.Id >= startid && f.Id <= endid);
                AMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>.Instance.Replace(viewlist);

                // filteringをやり直すために、ArchiveデータをViewDataにコピー
                AMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>.Instance.Update();

                // Progress is set to 50 after each batch, not in proportion to the lines done.
                ASingleDataAccessor<ProgressStatusDataAccessor, ProgressStatusData>.Instance.UpdateData(new ProgressStatusData(50), true);

                idx += size;
            }
            // A message still open after the last line fails the whole read. The records already
            // added stay in the view store.
            if (!terminate)
            {
                return false;
            }

            // 最終LOGIDを更新
            int lastid = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetLast() == null ?
                         0 : (int)AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetLast().Id + 1;
			// Replaces the read result recorded by the caller with a null name, a false flag and a
			// count of last Id plus one, e.g. 120 when the last row has Id 119. Dropped internal
			// rows and lines merged into one message make this differ from the line count.
			ASingleDataAccessor<LoggingFileReadResultDataAccessor, LoggingFileReadResultData>.Instance.UpdateData(new LoggingFileReadResultData(null, lastid, false), true);
            return true;
        }

        /// <summary>
        /// Same parsing as _UpdateLoggingCsv but in one pass over all lines: it raises no cleared
        /// notice, copies the whole view to the archive once at the end, sets no progress and does
        /// not update the read result.
        /// </summary>
        private bool _UpdateLoggingCsv_bakcup(string[] csvlines)
        {
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.Clear();

            string datetime = null, processname = null, processid = null, hostname = null, callerpath = null, category = null, severity = null, message = null;
            StringBuilder worklog = new StringBuilder();
            var terminate = true;
            foreach (var line in csvlines)
            {
                if (terminate)
                {
                    if (!SharedDefinition.ConvertFromCsv(line, ref hostname, ref processname, ref processid, ref datetime, ref callerpath, ref category, ref severity, ref message, ref terminate))
                    {
                        return false;
                    }
                    else
                    {
                        if (!terminate)
                        {
                            worklog.Append(message);
                            continue;
                        }
                    }
                }
                else
                {
                    worklog.Append(Environment.NewLine);
                    worklog.Append(SharedDefinition.ConvertFromCsvMultiLineMessage(line, ref terminate));
                    if (!terminate)
                        continue;

                    message = worklog.ToString();
                    worklog.Clear();
                }

                // 指定ログＩＤまでのログ内容により列挙され、FILTER条件に従いフィルタされる
                var record = new LoggingRecordData(hostname, processname, processid, datetime, callerpath, category, severity, message);
				if ((category.Equals(SharedDefinition.InternalCategory._LOG_.ToString()) ||
					 category.Equals(SharedDefinition.InternalCategory._EVT_.ToString()) ||
					 category.Equals(SharedDefinition.InternalCategory._INI_.ToString())))
				{
					if (!ASingleDataAccessor<InternalLogOutputSettingDataAccessor, InternalLogOutputSettingData>.Instance.GetData().OutputDisplayEnabled)
					{
						continue;
					}
				}
				var visibility = true;
				System.Windows.Media.Brush backcolor = System.Windows.Media.Brushes.Transparent;
				System.Windows.Media.Brush forecolor = System.Windows.Media.Brushes.Black;

                DomainUtility.GetFilteredResult(record, out visibility, out backcolor, out forecolor);

                AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.AddData(
                       new LoggingViewData(record.HostName, record.ProcessName, record.ProcessId,
                                 record.LoggingDateTime, record.CallerPath,
                                 record.LoggingCategory, record.LoggingSeverity, record.LoggingMessage,
                                 false, /* BookMark */
                                 backcolor, forecolor, visibility)
                );
            }
            if (!terminate)
            {
                return false;
            }

            // filteringをやり直すために、ArchiveにViewの内容をコピー
            var viewlist = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetAll();
            AMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>.Instance.Replace(viewlist);
            AMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>.Instance.Update();

            return true;
        }

        /// <summary>
        /// Rebuilds the view from rows loaded from a project file. Each row keeps its fields and
        /// bookmark, but its colors and visibility are recomputed from the current filters, and
        /// internal-category rows are dropped when their display is off. The whole view then goes
        /// to the archive in one step, and the method returns true on every path.
        /// </summary>
        private bool _UpdateLoggingOrg(System.Collections.ObjectModel.ObservableCollection<LoggingViewData> list)
        {
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.Clear();

            ASingleDataAccessor<LoggingClearedDataAccessor, LoggingClearedData>.Instance.Update();

            foreach (var item in list)
            {
                var hostname = item.HostName;
                var processname = item.ProcessName;
                var processid = item.ProcessId;
                var datetime = item.LoggingDateTime;
                var callerpath = item.CallerPath;
                var category = item.LoggingCategory;
                var severity = item.LoggingSeverity;
                var message = item.LoggingMessage;

                // 指定ログＩＤまでのログ内容により列挙され、FILTER条件に従いフィルタされる
                var record = new LoggingRecordData(hostname, processname, processid, datetime, callerpath, category, severity, message);
				if ((category.Equals(SharedDefinition.InternalCategory._LOG_.ToString()) ||
					 category.Equals(SharedDefinition.InternalCategory._EVT_.ToString()) ||
					 category.Equals(SharedDefinition.InternalCategory._INI_.ToString())))
				{
					if (!ASingleDataAccessor<InternalLogOutputSettingDataAccessor, InternalLogOutputSettingData>.Instance.GetData().OutputDisplayEnabled)
					{
						continue;
					}
				}
				var visibility = true;
				System.Windows.Media.Brush backcolor = System.Windows.Media.Brushes.Transparent;
				System.Windows.Media.Brush forecolor = System.Windows.Media.Brushes.Black;

                DomainUtility.GetFilteredResult(record, out visibility, out backcolor, out forecolor);

                AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.AddData(
                       new LoggingViewData(item.HostName, item.ProcessName, item.ProcessId,
                                 item.LoggingDateTime, item.CallerPath,
                                 item.LoggingCategory, item.LoggingSeverity, item.LoggingMessage,
                                 item.BookMark,
                                 backcolor, forecolor, visibility)
                );
            }

            // With no batches here, the archive is filled once with every row and then pushed back
            // to the view for refiltering.
            var viewlist = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetAll();
            AMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>.Instance.Replace(viewlist);
            AMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>.Instance.Update();

            return true;
        }

        /// <summary>
        /// Batch size for splitting a read: the whole total below 10000 lines, then a falling share
        /// as the total grows, from 60% under 20000 down to 15% from 320000 up. Example: 100000
        /// lines give 30000, so batches of 30000, 30000, 30000 and 10000.
        /// </summary>
        private int _DivideViewDataLines(int total)
        {
            if (total < 10000)
                return total;
            if (total < 20000)
                return (int)(total * 0.6);
            if (total < 40000)
                return (int)(total * 0.5);
            if (total < 80000)
                return (int)(total * 0.4);
            if (total < 160000)
                return (int)(total * 0.3);
            if (total < 320000)
                return (int)(total * 0.2);
            // The cast to int truncates, e.g. 400001 lines give 60000.15 and so 60000.
            return (int)(total * 0.15);
        }

        /// <summary>
        /// Reads the whole file with StreamReader and splits it the same way as
        /// _ReadCsvLogFileNative, which the CSV read handler calls; any exception becomes a null
        /// result.
        /// </summary>
        private string[] _ReadCsvLogFile(string fullname, Encoding encoding)
        {
            string[] csvlist = null;
            try
            {
                using (var sr = new StreamReader(fullname, encoding))
                {
                    csvlist = Array.FindAll(sr.ReadToEnd().Split(Environment.NewLine.ToCharArray()), match => !string.IsNullOrEmpty(match));
                }
            }
            catch (Exception)
            {
                csvlist = null;
            }
            return csvlist;
        }
        /// <summary>
        /// Reads the file text through DomainUtility.ReadFileText and splits it into non-empty
        /// lines; any exception becomes a null result.
        /// </summary>
        private string[] _ReadCsvLogFileNative(string fullname, Encoding encoding)
        {
            string[] csvlist = null;
            try
            {
                // Each character of Environment.NewLine is its own separator, so a CR LF pair
                // leaves an empty entry between the two parts; FindAll drops it together with any
                // blank line in the file, including blank lines inside a multi-line message.
                csvlist = Array.FindAll(DomainUtility.ReadFileText(fullname, encoding).Split(Environment.NewLine.ToCharArray()), match => !string.IsNullOrEmpty(match));
            }
            catch (Exception)
            {
                csvlist = null;
            }
            return csvlist;
        }

        /// <summary>
        /// Writes the text in one call, replacing the file since append is false; any exception
        /// becomes false.
        /// </summary>
        private bool _WriteCsvLogFile(string fullname, string logdata, Encoding encoding)
        {
            bool result = true;
            try
            {
                using (var sr = new StreamWriter(fullname, false, encoding))
                {
                    sr.Write(logdata);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Same contract as _WriteCsvLogFile, but the write goes through
        /// DomainUtility.WriteFileText.
        /// </summary>
        private bool _WriteCsvLogFileNative(string fullname, string logdata, Encoding encoding)
        {
            bool result = true;
            try
            {
                DomainUtility.WriteFileText(fullname, logdata, encoding, false);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Serializes the project data as XML to the path with the StreamWriter's default encoding,
        /// replacing any existing file; an exception from opening or serializing returns false.
        /// </summary>
        private bool _WriteOriginalFile(string fullname, LoggingFootOriginalFileData data)
        {
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix mapped to the empty namespace keeps XmlSerializer from adding
                // the xsi and xsd namespace declarations to the root element.
                ns.Add(String.Empty, String.Empty);

                using (var sww = new StreamWriter(fullname))
                {
                    // FromTypes returns one serializer per type given, so element 0 is the one for
                    // LoggingFootOriginalFileData; _ReadOriginalFile builds its serializer the
                    // same way.
                    XmlSerializer serializer = XmlSerializer.FromTypes(new[] { typeof(LoggingFootOriginalFileData) })[0];
                    serializer.Serialize(sww, data, ns);
                    sww.Flush();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Deserializes a project file; data is null whenever false is returned.
		/// </summary>
		private bool _ReadOriginalFile(string fullname, out LoggingFootOriginalFileData data)
		{
			try
			{
				// A missing file returns false without throwing.
				if (!File.Exists(fullname))
				{
					data = null;
					return false;
				}
				using (var sr = new StreamReader(fullname))
				{
					XmlSerializer serializer = XmlSerializer.FromTypes(new[] { typeof(LoggingFootOriginalFileData) })[0];
					data = (LoggingFootOriginalFileData)serializer.Deserialize(sr);
				}
			}
			catch (Exception)
			{
				// ファイルのparseに失敗は、フォーマットチェックでＥＲＲＯＲがはかれるので不要
				data = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads an XML file whose root is a List of TYPE, the shape _ExportFilterCondition writes;
		/// on a missing file or any read or parse error the list is null and the result false.
		/// </summary>
		private bool _ImportFilterCondition<TYPE>(string fullname, out List<TYPE> domainlist) where TYPE : class
		{
			try
			{
				if (!File.Exists(fullname))
				{
					domainlist = null;
					return false;
				}
				using (var sr = new StreamReader(fullname))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(List<TYPE>));
					domainlist = (List<TYPE>)serializer.Deserialize(sr);
				}
			}
			catch (Exception)
			{
				// ファイルのparseに失敗は、フォーマットチェックでＥＲＲＯＲがはかれるので不要
				domainlist = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the list as XML with the same serializer type the import uses, replacing the file
		/// and omitting the xsi and xsd declarations; any exception returns false.
		/// </summary>
		private bool _ExportFilterCondition<TYPE>(string fullname, List<TYPE> domainlist) where TYPE : class
		{
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add(String.Empty, String.Empty);

                using (var sww = new StreamWriter(fullname))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(List<TYPE>));
					serializer.Serialize(sww, domainlist, ns);
                    sww.Flush();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
