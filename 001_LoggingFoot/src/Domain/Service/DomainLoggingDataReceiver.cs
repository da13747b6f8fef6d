/*
 * Receives log data from a native logging server through a callback and turns it into stored
 * records, display rows and CSV files. The start parameter hands the native side a pointer to the
 * callback and starts a worker thread. The callback copies each native structure into a queue that
 * doubles as the monitor object. The worker dequeues items, picks a command word and dispatches it
 * through a handler table; handlers build records and view rows. After each item, the worker
 * writes every not-yet-written record to the current CSV file, renaming it to an archive name when
 * the size limit is reached. The end parameter stops the worker and archives the current file.
 */
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Media;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;
using static LoggingFoot.Domain.Definitions.SharedDefinition;
using static LoggingFoot.Domain.Service.LoggingFootServerWrapper;

namespace LoggingFoot.Domain.Service
{
    /// <summary>
    /// Work is chosen by the runtime type of the parameter passed to _ExecuteDomain. Three
    /// parameter types are handled: start, end and state change.
    /// </summary>
    public class DomainLoggingDataReceiver : DomainBase
    {
        /// <summary>
        /// Set before the worker starts and cleared by the end parameter. The worker checks it both
        /// before and after waiting, so a pulse sent on stop ends the loop.
        /// </summary>
        private bool _IsRunning;
        /// <summary>
        /// Buffer between the native callback thread and the worker thread. Also the object used
        /// for lock, Monitor.Wait and Monitor.Pulse, so every access must hold its lock.
        /// </summary>
        private Queue<FTCORE_RECEIVED_DATA> _loggingQueue = new Queue<FTCORE_RECEIVED_DATA>();
        /// <summary>
        /// Index in the record store of the next record not yet written to the CSV file. Only the
        /// worker thread advances it, so each stored record is written once in order.
        /// </summary>
        private long _WrittenRecordCount;

        /// <summary>
        /// Kept in a field so the delegate stays reachable for as long as native code holds the
        /// function pointer made from it. A collected delegate would leave the native side calling
        /// freed memory.
        /// </summary>
        private RECEIVED_CALLBACK_FUNC _ReceiveCallback { get; set; }
        /// <summary>
        /// Maps each command to its handler. EVT and ERR share one handler. A command without an
        /// entry throws on lookup, and _UpdateFacade catches that.
        /// </summary>
        private Dictionary<MessageCommand, Action<FTCORE_RECEIVED_DATA>> _UpdateMethodSelector { get; set; }

        public DomainLoggingDataReceiver()
        {
            // A single delegate instance is created here, and that same instance is later
            // marshalled to a function pointer.
            this._ReceiveCallback = this._ReceiveLoggingEventHandler;
            this._UpdateMethodSelector = new Dictionary<MessageCommand, Action<FTCORE_RECEIVED_DATA>>();
            this._UpdateMethodSelector.Add(MessageCommand.MSG, this._UpdateLoggingMessage);
            this._UpdateMethodSelector.Add(MessageCommand.WND, this._UpdateWindowState);
            this._UpdateMethodSelector.Add(MessageCommand.CAT, this._UpdateLoggingCategory);
            this._UpdateMethodSelector.Add(MessageCommand.END, this._UpdateApplicationExitState);
            this._UpdateMethodSelector.Add(MessageCommand.EVT, this._UpdateInternalEvent);
            this._UpdateMethodSelector.Add(MessageCommand.ERR, this._UpdateInternalEvent);
        }

        // ドメインの実行
        protected override void _ExecuteDomain<PARAM>(PARAM param)
        {
            // The dynamic cast makes overload resolution happen at run time on the real parameter
            // type. A type with no matching _Execute overload fails with a binder exception when
            // it is called.
            this._Execute((dynamic)param);
        }

        /// <summary>
        /// A positive port in the parameter wins; zero or a negative value falls back to the saved
        /// connection setting. The saved port and the state are written in both the success and the
        /// failure case, and the state stays STOPPED on failure.
        /// </summary>
        private void _Execute(LoggingStartParam param)
        {
            int portNumber = 0;
            if (param.PortNumber > 0)
            {
                portNumber = param.PortNumber;
            }
            else
            {
                portNumber = ASingleDataAccessor<ConnectionSettingDataAccessor, ConnectionSettingData>.Instance.GetData().PortNumber;
            }

            // Converts the kept delegate into a native function pointer, and the native start call
            // receives it.
            IntPtr callback = Marshal.GetFunctionPointerForDelegate<RECEIVED_CALLBACK_FUNC>(this._ReceiveCallback);
            FTCORE_RESULT ret = LOGGING_StartProcess(portNumber, callback);

            // The process mode is only used for the instance lock below.
            ProcessModes processmode = ASingleDataAccessor<AppProcessDataAccessor, AppProcessData>.Instance.GetData().ProcessMode;
            // This copy is the port given to the instance lock. It is set to 0 when the native
            // start fails, while portNumber is still saved to the settings.
            int port = portNumber;
            LoggingStates state = LoggingStates.STOPPED;
            // The worker thread is created only when the native process started.
            if (ret == FTCORE_RESULT.FTCORE_SUCCESS)
            {
                // ログ受信キュー処理スレッド生成
                var thread = new Thread(this._RunLoggingDataProcessing);
                // Set before Start, so the worker's while condition is already true when it runs.
                this._IsRunning = true;
                thread.Start();

                state = LoggingStates.LOGGING;
            }
            else
            {
                port = 0;

                // 開始レスポンス格納
                string prefix = MessageCommand.ERR.ToString();
                // Builds a received-data value carrying the failure result in Reason. It is
                // dispatched synchronously as ERR, and that handler turns Reason into a message,
                // because no worker thread exists to process a queue on this path.
                var data = new FTCORE_RECEIVED_DATA
                {
                    ConnectionId = string.Empty,
                    HostName = string.Empty,
                    Reason = ret,
                    Message = $"LOGGING_StartProcess() failed. result = { ret.ToString() }"
                };
                this._UpdateFacade(prefix, data);
            }
            // インスタンスロック
            DomainUtility.CreateInstanceLock(port, processmode);

            // 接続情報を更新
            ASingleDataAccessor<ConnectionSettingDataAccessor, ConnectionSettingData>.Instance.UpdateData(new ConnectionSettingData(portNumber), true);

            // ログツール状態を更新
            ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.UpdateData(new LoggingStateData(state), true);
        }

        /// <summary>
        /// Clears the flag first, then wakes every waiter while holding the lock. A worker blocked
        /// in Monitor.Wait then reacquires the lock, sees the flag false and returns. This method
        /// does not wait for the thread to finish.
        /// </summary>
        private void _Execute(LoggingEndParam param)
        {
            this._IsRunning = false;
            lock (this._loggingQueue)
            {
                // ログ受信キューのロックを解除
                Monitor.PulseAll(this._loggingQueue);
            }

            // 現在のログファイルが存在しているとき
            LoggingFileSettingData logfile = ASingleDataAccessor<LoggingFileSettingDataAccessor, LoggingFileSettingData>.Instance.GetData();
            string currentpath = logfile.CurrentLogFilepath;
            string currentName = logfile.CurrentLogFilename;
            string archivepath = logfile.ArchiveLogFilepath;
            string archiveName = logfile.ArchiveLogFilename;
            // Path, name and extension are joined directly with no separator added, so the
            // configured path must already end with one.
            string currentFullname = currentpath + currentName + ConstDefinitions.LOGCSV_FILE_EXTENSION;

            // An archive is made only if a current file exists. Its name uses the present time,
            // formatted with DATE_FORMAT.
            if (File.Exists(currentFullname))
            {
                // 現在のログファイル名をアーカイブファイル名に変更する
                string now = DateTime.Now.ToString(DATE_FORMAT);
                // The archive file name already includes the extension, so only the archive path
                // is put in front of it.
                string archiveFileName = CreateArchiveFileName(archiveName, now);
                string archiveFullName = archivepath + archiveFileName;

                _CreateArchiveLogFile(currentFullname, archiveFullName);
            }
        }

        private void _Execute(LoggingStateParam param)
        {
            // Stores the new state. The worker reads it for each dequeued item and the view for
            // each record, so the change applies from the next item onward.
            ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.UpdateData(new LoggingStateData(param.State), true);
        }

        /// <summary>
        /// Runs on whatever thread the native side calls from. It copies the native structure to a
        /// managed value, queues it and wakes one waiting worker. Any exception is caught so it
        /// never returns into native code. The exception is shown instead as an internal
        /// _LOG_/_ERR_ view row whose caller field is this method's signature.
        /// </summary>
        private void _ReceiveLoggingEventHandler(IntPtr data)
        {
            try
            {
                FTCORE_RECEIVED_DATA r = NativeMemoryUtility.RevertNativeStructure<FTCORE_RECEIVED_DATA>(data);

                lock (this._loggingQueue)
                {
                    // 受信キューにデータを送る
                    this._loggingQueue.Enqueue(r);
                    // ログ受信キュー処理スレッドのロックを解除
                    Monitor.Pulse(this._loggingQueue);
                }
            }
            catch (Exception e)
            {
                // ロキューエラー時は、いかなる場合もアプリケーションが停止しないようキャッチしておく
                string prefix = new StackFrame(0).GetMethod().ToString();

                AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.UpdateData(new LoggingViewData(
                    string.Empty, string.Empty, string.Empty,
                    DateTime.Now.ToString(DATE_FORMAT),
                    prefix,
                    InternalCategory._LOG_.ToString(),
                    InternalSeverity._ERR_.ToString(),
                    e.Message, false, Brushes.Transparent, Brushes.Black, true));
            }
        }

        /// <summary>
        /// Encoding and the queue-count holder are read once when the thread starts, so a later
        /// encoding change is not seen until the worker is started again. File settings are read
        /// again for each item.
        /// </summary>
        private void _RunLoggingDataProcessing()
        {
            LoggingFileSettingData logfile = ASingleDataAccessor<LoggingFileSettingDataAccessor, LoggingFileSettingData>.Instance.GetData();
            Encoding encoding = logfile.WriteEncoding;
            LoggingMessageQueingData queing = ASingleDataAccessor<LoggingMessageQueingDataAccessor, LoggingMessageQueingData>.Instance.GetData();

            while (this._IsRunning)
            {
                FTCORE_RECEIVED_DATA data;
                lock (this._loggingQueue)
                {
                    // 受信キューにデータがない場合は待機(停止要求済みなら待たない)
                    if (this._loggingQueue.Count == 0 && this._IsRunning)
                    {
                        Monitor.Wait(this._loggingQueue);
                    }

                    // 該当スレッドを終了する
                    if (this._IsRunning == false)
                    {
                        return;
                    }

                    // 受信データを取り出す
                    data = this._loggingQueue.Dequeue();
                    // Publishes the remaining queue length by changing the shared settings object
                    // in place.
                    queing.QueingCount = this._loggingQueue.Count;
                }
                // The state is read after the lock is released, for each item.
                LoggingStates state = ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.GetData().LoggingState;
                switch (state)
                {
                    // 一時停止中
                    case LoggingStates.SUSPEND:
                    case LoggingStates.FILESUS:
                        // In SUSPEND and FILESUS the item has already been dequeued, so it is
                        // dropped: no handler runs and no records are written for it.
                        continue;

                    // 記録中
                    default:
                        string prefix = null;
                        // For a server-received event, the first line of the message is the
                        // command; for example, a message starting "MSG\n" gives "MSG". Any other
                        // result uses the second underscore-separated part of its enum name. A
                        // name shaped like FTCORE_EVT_SOMETHING gives "EVT". A name with no
                        // underscore-separated command that matches a MessageCommand fails to
                        // parse in _UpdateFacade.
                        if (data.Reason == FTCORE_RESULT.FTCORE_EVT_SERVER_RECEIVED)
                        {
                            // 受信結果は対象外。先頭行にコマンドあり
                            prefix = data.Message.Split('\n')[0];
                        }
                        else
                        {
                            // 受信結果から対象文字列を取得
                            prefix = data.Reason.ToString().Split('_')[1];
                        }
                        this._UpdateFacade(prefix, data);

                        // 終了時は以降の処理をスキップ
                        if (prefix.Equals(MessageCommand.END.ToString()))
                        {
                            return;
                        }

                        // サイズ制限判定
                        logfile = ASingleDataAccessor<LoggingFileSettingDataAccessor, LoggingFileSettingData>.Instance.GetData();
                        uint archivingLowerLimitFileSize = logfile.ArchivingByteSize;

                        string currentpath = logfile.CurrentLogFilepath;

                        // Creates the log directory if it is missing, before any append.
                        if (!Directory.Exists(currentpath))
                        {
                            Directory.CreateDirectory(currentpath);
                        }
                        string fullname = currentpath + logfile.CurrentLogFilename + ConstDefinitions.LOGCSV_FILE_EXTENSION;

                        ArchivingSizeInfoData archivingsizeinfo = ASingleDataAccessor<ArchivingSizeInfoDataAccessor, ArchivingSizeInfoData>.Instance.GetData();

                        // 未記録のレコードデータの参照
                        for (LoggingRecordData record; (record = AMultiDataAccessor<LoggingRecordDataAccessor, LoggingRecordData>.Instance.GetAt(this._WrittenRecordCount)) != null; this._WrittenRecordCount++)
                        {
                            uint sizeByByte = record.CsvFormatSize;

                            // ファイルサイズ判定
                            if (archivingLowerLimitFileSize > (archivingsizeinfo.ArchivingSize + sizeByByte))
                            {
                                // 取得したデータを記録する（追記モード）
                                _CreateCurrentLogFile(fullname, record.CsvFormat, true, encoding);

                                // 保存したファイルサイズを更新する
                                ASingleDataAccessor<ArchivingSizeInfoDataAccessor, ArchivingSizeInfoData>.Instance.UpdateData(
                                    new ArchivingSizeInfoData(record.Id, sizeByByte, false), true);
                            }
                            else
                            {
                                // 制限を超えた時
                                // ------------------------------------------
                                // 保存したファイルサイズがログ保存の最小ファイルサイズを超えているとき
                                // ２次ログファイル作成（ファイル名：アーカイブファイル名 ＋ yyyymmdd-hhmmss.csv）
                                // ------------------------------------------
                                 // 該当データ取得
                                LoggingRecordData lastrecord = AMultiDataAccessor<LoggingRecordDataAccessor,
                                    LoggingRecordData>.Instance.GetAt((long)archivingsizeinfo.RecordId);

                                // 現在のログファイル名をアーカイブログファイル名にリネーム
                                if (lastrecord != null)
                                {
                                    // If no record is found, the file is not renamed, and the next
                                    // write in new-file mode replaces its contents.
                                    string archiveFileName = CreateArchiveFileName(logfile.ArchiveLogFilename,
                                        lastrecord.LoggingDateTime);
                                    string archiveFullName = logfile.ArchiveLogFilepath + archiveFileName;

                                    _CreateArchiveLogFile(fullname, archiveFullName);
                                }

                                // 取得したデータを記録する（新規ファイルモード）
                                _CreateCurrentLogFile(fullname, record.CsvFormat, false, encoding);

                                ASingleDataAccessor<ArchivingSizeInfoDataAccessor, ArchivingSizeInfoData>.Instance.UpdateData(
                                    new ArchivingSizeInfoData(record.Id, sizeByByte, true), true);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the prefix into a MessageCommand (case-sensitive; numeric strings are also
        /// accepted by Enum.Parse) and calls the mapped handler. Unknown prefixes, missing table
        /// entries and exceptions from handlers all become an internal error row added straight to
        /// the view. That row is not stored as a record and skips the filtering and line limit in
        /// _UpdateLoggingView.
        /// </summary>
        private void _UpdateFacade(string prefix, FTCORE_RECEIVED_DATA data)
        {
            try
            {
                MessageCommand command = (MessageCommand)Enum.Parse(typeof(MessageCommand), prefix);
                this._UpdateMethodSelector[command](data);
            }
            catch (Exception e)
            {
                // 想定不能なエラー
                string name = new StackFrame(0).GetMethod().ToString();

                AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.UpdateData(new LoggingViewData(
                    string.Empty, string.Empty, string.Empty,
                    DateTime.Now.ToString(DATE_FORMAT),
                    name,
                    InternalCategory._LOG_.ToString(),
                    InternalSeverity._ERR_.ToString(),
                    e.Message, false, Brushes.Transparent, Brushes.Black, true));
            }
        }

        /// <summary>
        /// Handles MSG: one message may hold several records separated by MSG markers, and empty
        /// pieces are dropped.
        /// </summary>
        private void _UpdateLoggingMessage(FTCORE_RECEIVED_DATA data)
        {
            // 送信されてきたメッセージ配信元の情報を取得
            string host = data.HostName;
            string processname = data.ProcessName;
            string processid = data.ProcessId.ToString();

            // 受信メッセージをレコード単位に分割
            string[] records = data.Message.Split(new string[] { "\nMSG", "MSG\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in records)
            {
                // The limit of 5 keeps any further newlines inside the last field.
                // "T\nP\nC\nS\nline1\nline2" gives time T, caller P, category C, severity S, and
                // message "line1\nline2". Fields that are missing become empty strings.
                string[] split = item.Split(new char[] { '\n' }, 5);

                string csv_3_loggingDateTime = split.Length > 0 ? split[0] : string.Empty;
                string csv_4_callerPath = split.Length > 1 ? split[1] : string.Empty;
                string csv_5_loggingCategory = split.Length > 2 ? split[2] : string.Empty;
                string csv_6_loggingSeverity = split.Length > 3 ? split[3] : string.Empty;
                string csv_7_loggingMessage = split.Length > 4 ? split[4] : string.Empty;

                // ロギングレコードの生成
                LoggingRecordData record = new LoggingRecordData(host, processname, processid,
                    csv_3_loggingDateTime, csv_4_callerPath, csv_5_loggingCategory,
                    csv_6_loggingSeverity, csv_7_loggingMessage);

                // Each record is stored first, which queues it for CSV writing, and then shown in
                // the view.
                this._UpdateLoggingRecord(record);

                this._UpdateLoggingView(record);
            }
        }

        /// <summary>
        /// Handles WND: the second line is parsed as a WindowStates name or number, and it is
        /// accepted only within the range SHOW_WINDOW_NORMALY to WINDOW_HIDDEN. The range check
        /// rejects numbers that parse but fall outside those states. The outcome is logged as an
        /// internal _LOG_ record with INF or ERR severity.
        /// </summary>
        private void _UpdateWindowState(FTCORE_RECEIVED_DATA data)
        {
            // 送信されてきたメッセージ配信元の情報を取得
            string host = data.HostName;
            string processname = data.ProcessName;
            string processid = data.ProcessId.ToString();

            string now = DateTime.Now.ToString(DATE_FORMAT);
            string callerpath = string.Empty;
            string category = InternalCategory._LOG_.ToString();
            string severity = InternalSeverity._INF_.ToString();
            string message = null;
            string[] split = data.Message.Split('\n');
            WindowStates state = WindowStates.SHOW_WINDOW_NORMALY;
            if ((split.Length > 1) && Enum.TryParse<WindowStates>(split[1], out state) &&
                (state >= WindowStates.SHOW_WINDOW_NORMALY) && (state <= WindowStates.WINDOW_HIDDEN))
            {
                // ウィンドウ状態更新
                WindowStateData windowStateData = ASingleDataAccessor<WindowStateDataAccessor, WindowStateData>.Instance.GetData();
                // Changes the shared window state object in place. The following Update call then
                // publishes that change.
                windowStateData.WindowState = state;
                ASingleDataAccessor<WindowStateDataAccessor, WindowStateData>.Instance.Update();

                message = $"Chang window state: { state.ToString() }";
            }
            else
            {
                severity = InternalSeverity._ERR_.ToString();
                message = $"Invalid window state value.";
            }

            // ロギングレコードの生成
            LoggingRecordData record = new LoggingRecordData(host, processname, processid,
                now, callerpath, category, severity, message);

            this._UpdateLoggingRecord(record);

            this._UpdateLoggingView(record);
        }

        private void _UpdateApplicationExitState(FTCORE_RECEIVED_DATA data)
        {
            // Only publishes the exit request. The worker ends its loop after this handler
            // returns.
            ASingleDataAccessor<ApplicationExitDataAccessor, ApplicationExitData>.Instance.Update();
        }

        /// <summary>
        /// Handles CAT: the second line chooses custom or default categories. For custom, the third
        /// line is a comma list with empty entries dropped, so "A,,B," sets A and B; a list left
        /// empty is logged as ERR. The result is logged as an internal _LOG_ record.
        /// </summary>
        private void _UpdateLoggingCategory(FTCORE_RECEIVED_DATA data)
        {
            // 送信されてきたメッセージ配信元の情報を取得
            string host = data.HostName;
            string processname = data.ProcessName;
            string processid = data.ProcessId.ToString();

            string now = DateTime.Now.ToString(DATE_FORMAT);
            string callerpath = string.Empty;
            string category = InternalCategory._LOG_.ToString();
            string severity = InternalSeverity._INF_.ToString();
            string message = null;
            string[] split = data.Message.Split('\n');
            LoggingRecordData record;

            // 変更対象カテゴリの判定
            if ((split.Length > 2) && split[1].Equals(ConstDefinitions.CATEGORY_SETTING_CUSTOM))
            {
                string[] categories = split[2].Split(',');
                // 設定するカテゴリのバック作成
                List<string> categoryDatas = new List<string>();
                Array.ForEach(categories, item =>
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        categoryDatas.Add(item);
                    }
                });
                if (categoryDatas.Count > 0)
                {
                    // 設定画面とログ設定画面に表示されるリストのソースタイプ設定
                    ASingleDataAccessor<CategorySettingDataAccessor, CategorySettingData>.Instance.GetData().SourceType = CategorySourceType.PROGRAM;

                    // カテゴリデータの登録処理
                    AMultiDataAccessor<LoggingCategoryDataAccessor, LoggingCategoryData>.Instance.UpdateData(categoryDatas);

                    message = $"Updated custom category: { split[2] }";
                }
                else
                {
                    severity = InternalSeverity._ERR_.ToString();
                    message = $"Category is empty.";
                }
            }
            else if (split[1].Equals(ConstDefinitions.CATEGORY_SETTING_DEFAULT))
            {
                // Starts as null and gets "item," for each category, so X and Y give "X,Y,". The
                // trailing comma is trimmed to "X,Y". With no categories it stays null and the
                // message shows nothing after the colon.
                string cats = null;
                // 内部カテゴリを含まないカテゴリを対象に抽出
                List<LoggingCategoryData> cateogories = AMultiDataAccessor<LoggingCategoryDefaultDataAccessor, LoggingCategoryData>.Instance.FindAll(f =>
                {
                    // Default categories that are defined as INTERNAL are left out of the list.
                    return (f.DefineType != CategoryDefineTypes.INTERNAL);
                });

                List<string> categoryString = new List<string>();
                cateogories.ForEach(item =>
                {
                    categoryString.Add(item.Category);
                    cats += item.Category + ",";
                });
                if (!string.IsNullOrEmpty(cats))
                {
                    cats = cats.Remove(cats.Length - 1, 1);
                }

                // 設定画面とログ設定画面に表示されるリストのソースタイプ設定
                ASingleDataAccessor<CategorySettingDataAccessor, CategorySettingData>.Instance.GetData().SourceType = CategorySourceType.DEFAULT;

                // カテゴリデータの登録処理
                AMultiDataAccessor<LoggingCategoryDataAccessor, LoggingCategoryData>.Instance.UpdateData(categoryString);

                message = $"Updated default category: {cats}";
            }

            // ロギングレコードの生成
            record = new LoggingRecordData(host, processname, processid,
                now, callerpath, category, severity, message);

            this._UpdateLoggingRecord(record);

            this._UpdateLoggingView(record);
        }

        /// <summary>
        /// Handles both EVT and ERR. The message text comes from the result code in Reason, not
        /// from the received message. Severity is INF for both commands.
        /// </summary>
        private void _UpdateInternalEvent(FTCORE_RECEIVED_DATA data)
        {
            // 送信されてきたメッセージ配信元の情報を取得
            string host = data.HostName;
            string processname = data.ProcessName;
            string processid = data.ProcessId.ToString();

            string now = DateTime.Now.ToString(DATE_FORMAT);
            string callerpath = string.Empty;
            string category = InternalCategory._LOG_.ToString();
            string severity = InternalSeverity._INF_.ToString();

            // 通知メッセージ
            string message = DomainUtility.GetLogCoreResultString(data.Reason);

            // ロギングレコードの生成
            LoggingRecordData record = new LoggingRecordData(host, processname, processid,
                now, callerpath, category, severity, message);

            this._UpdateLoggingRecord(record);

            this._UpdateLoggingView(record);
        }

        /// <summary>
        /// Records in the internal categories _LOG_, _EVT_ and _INI_ are stored only when internal
        /// file output is enabled; all other records are always stored. Only stored records reach
        /// the worker's CSV loop, so this setting controls file output.
        /// </summary>
        private void _UpdateLoggingRecord(LoggingRecordData data)
        {
            if ((data.LoggingCategory.Equals(InternalCategory._LOG_.ToString())) ||
                (data.LoggingCategory.Equals(InternalCategory._EVT_.ToString())) ||
                (data.LoggingCategory.Equals(InternalCategory._INI_.ToString())))
            {
                InternalLogOutputSettingData setteing = ASingleDataAccessor<InternalLogOutputSettingDataAccessor, InternalLogOutputSettingData>.Instance.GetData();
                if (!setteing.OutputFileEnabled)
                {
                    return;
                }
            }

            AMultiDataAccessor<LoggingRecordDataAccessor, LoggingRecordData>.Instance.UpdateData(data);
        }

        /// <summary>
        /// PAUSING and FILEPAU only hide rows; records are still stored and written. SUSPEND and
        /// FILESUS are different: there the worker drops items before any handler runs. Internal
        /// categories are also gated by the display setting.
        /// </summary>
        private void _UpdateLoggingView(LoggingRecordData data)
        {
            // ログ停止状態
            LoggingStates state = ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.GetData().LoggingState;
            if ((state == LoggingStates.PAUSING) || (state == LoggingStates.FILEPAU))
            {
                return;
            }

            if ((data.LoggingCategory.Equals(InternalCategory._LOG_.ToString())) ||
                (data.LoggingCategory.Equals(InternalCategory._EVT_.ToString())) ||
                (data.LoggingCategory.Equals(InternalCategory._INI_.ToString())))
            {
                InternalLogOutputSettingData setteing = ASingleDataAccessor<InternalLogOutputSettingDataAccessor, InternalLogOutputSettingData>.Instance.GetData();
                if (!setteing.OutputDisplayEnabled)
                {
                    return;
                }
            }

            bool filterEnabled = true;
            Brush background = Brushes.Transparent;
            Brush foreground = Brushes.Black;

            // Computes whether the row passes the current filter and which colors it gets. The
            // initial values are overwritten by this out call.
            DomainUtility.GetFilteredResult(data, out filterEnabled, out background, out foreground);

            int maxLineCount = ASingleDataAccessor<DisplaySettingDataAccessor, DisplaySettingData>.Instance.GetData().MaxDisplayedLines;

            // 表示している行数の判定
            List<LoggingViewData> records = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetAll();
            // With the maximum at 1000 and 1000 rows present, the first entry of the list returned
            // by GetAll is removed before the new row is added.
            if (records.Count >= maxLineCount)
            {
                // 行数を超えた時、先頭行のデータを削除
                records.RemoveAt(0);
            }

            // レコードの登録
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.UpdateData(new LoggingViewData(
                data.HostName, data.ProcessName, data.ProcessId,
                data.LoggingDateTime, data.CallerPath, data.LoggingCategory,
                data.LoggingSeverity, data.LoggingMessage, false, background, foreground, filterEnabled));
        }

        /// <summary>
        /// Opens, writes one line with a line terminator and closes the file for each record.
        /// Append false truncates or creates the file.
        /// </summary>
        private static void _CreateCurrentLogFile(string fullname, string data, bool append, Encoding encoding)
        {
            using (StreamWriter sw = new StreamWriter(fullname, append, encoding))
            {
                sw.WriteLine(data);
            }
        }

        /// <summary>
        /// Splits the time string into parts and builds the name as prefix, then year, month and
        /// day, a hyphen, hour, minute and second, another hyphen, milliseconds, and finally the
        /// CSV extension.
        /// </summary>
        private static string CreateArchiveFileName(string name, string datetime)
        {
            string year = null;
            string month = null;
            string date = null;
            string hour = null;
            string minutes = null;
            string second = null;
            string millisecond = null;

            SplitDateTimeString(datetime, ref year, ref month, ref date, ref hour, ref minutes, ref second, ref millisecond);
            return $"{ name }{ year }{ month }{ date }-{ hour }{ minutes }{ second }-{ millisecond }{ ConstDefinitions.LOGCSV_FILE_EXTENSION }";
        }

        private static void _CreateArchiveLogFile(string currentname, string archivename)
        {
            // Renames only when the current file exists. File.Move does not overwrite an existing
            // target.
            if (File.Exists(currentname))
            {
                File.Move(currentname, archivename);
            }
        }
    }
}
