/*
 * View model for the log list page: it builds a GridView-based ListView in code, binds its
 * headers, visibility, items, selection and row style to its own properties, and keeps the column
 * objects so widths can be set directly. User actions (open, save, copy, clear, select all,
 * bookmark navigation and clearing, drag-and-drop) are turned into parameter objects and passed to
 * the domain services from DomainServiceFactory. Results come back through _UpdateDomainData,
 * which dispatches on the accessor's runtime type to one _UpdateView overload. Startup must run
 * before anything else, because the column fields, the list and its source are created there and
 * the getters dereference them.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using LoggingFoot.Domain;
using LoggingFoot.ViewPackages.Base;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using ConstDef = LoggingFoot.Domain.Definitions.ConstDefinitions;
using EnumDef = LoggingFoot.Domain.Definitions.EnumDefinitions;
using LoggingFoot.Infrastructure.Language;
using ViewHelper = LoggingFoot.ViewPackages.AppUtility.ViewHelper;
using LoggingFoot.ViewPackages.Customs;
using System.IO;
using Microsoft.Win32;
namespace LoggingFoot.ViewPackages.LoggingView.ViewModel
{
    public class VmLoggingView : ViewModelBase, IFactoryViewModel
    {
        #region プロパティ
        ///--------------------------------------------------------------------------
        private string _VIEW_URI = $"{VmViewDefinitions.RootURI}loggingview/view/vwLoggingView.xaml";
        /// <summary>
        /// Each column field holds the GridViewColumn created in _CreateLoggingViewList and stays
        /// null until then; the matching Width setter skips a null column, while the getter reads
        /// ActualWidth without a check.
        /// </summary>
        private GridViewColumn _bookmarkColumn { get; set; } = null;
        /// <summary>
        /// Default widths are WPF device-independent units; they are applied in Startup and again
        /// whenever the column-visibility settings mark a column as shown.
        /// </summary>
        private readonly double _BookMarkColumnDefaultWidth = 36;

        private GridViewColumn _hostnameColumn { get; set; } = null;
        private readonly double _HostNameColumnDefaultWidth = 128;

        private GridViewColumn _processnameColumn { get; set; } = null;
        private readonly double _ProcessNameColumnDefaultWidth = 128;

        private GridViewColumn _processidColumn { get; set; } = null;
        private readonly double _ProcessIdColumnDefaultWidth = 48;

        private GridViewColumn _datetimeColumn { get; set; } = null;
        private readonly double _DateTimeColumnDefaultWidth = 168;

        private GridViewColumn _callerpathColumn { get; set; } = null;
        private readonly double _PathColumnDefaultWidth = 128;

        private GridViewColumn _categoryColumn { get; set; } = null;
        private readonly double _CategoryColumnDefaultWidth = 92;

        private GridViewColumn _SeverityColumn { get; set; } = null;
        private readonly double _SeverityColumnDefaultWidth = 92;

        private GridViewColumn _messageColumn { get; set; } = null;
        private readonly double _MessageColumnDefaultWidth = 768;

        /// <summary>
        /// Passed to RemovedAdd each time a live entry arrives; it stays 0 until a
        /// DisplaySettingDataAccessor is received.
        /// </summary>
        private int _MaxDisplayedLines { get; set; }

        /// <summary>
        /// Also false until display settings arrive, so newly appended entries are not scrolled
        /// into view before then.
        /// </summary>
        private bool _AutoScrollEnabled { get; set; }

        /// <summary>
        /// True when the bound source holds at least one entry; save and clear do nothing
        /// otherwise.
        /// </summary>
        private bool _ListViewDataExisist
        {
            get
            {
                return (LoggingViewListSource.Count > 0);
            }
        }
        #endregion

        #region バインディングプロパティ
        ///--------------------------------------------------------------------------
        public Page LoggingViewPage
        {
            get => GetPropertyData(() => LoggingViewPage);

            set => SetPropertyData(value, () => LoggingViewPage);
        }

        ///--------------------------------------------------------------------------
        public ListView LoggingViewList
        {
            get => GetPropertyData(() => LoggingViewList);

            set => SetPropertyData(value, () => LoggingViewList);
        }

        ///--------------------------------------------------------------------------
        public ObservableCollection<LoggingViewData> LoggingViewListSource
        {
            get => GetPropertyData(() => LoggingViewListSource);
            set => SetPropertyData(value, () => LoggingViewListSource);
        }

        ///--------------------------------------------------------------------------
        public LoggingViewData LoggingViewListSelectedItem
        {
            get => GetPropertyData(() => LoggingViewListSelectedItem);
            // Passes _OnLoggingViewListSelectedItemHandler to SetPropertyData, so assigning
            // through this setter reaches the domain; the search-result overloads below call
            // SetPropertyData without it.
            set => SetPropertyData(value, () => LoggingViewListSelectedItem, _OnLoggingViewListSelectedItemHandler);
        }

        ///--------------------------------------------------------------------------
        public System.Collections.IList LoggingViewListSelectedItems
        {
            // Reads the control's own SelectedItems rather than a bound value, so it reflects
            // every row the user has multi-selected, not only LoggingViewListSelectedItem.
            get { return LoggingViewList.SelectedItems; }
        }

        ///--------------------------------------------------------------------------
        public bool IsLoggingViewListSelected
        {
            // Both conditions are needed: a stale selected item can remain after the source is
            // emptied, so an empty list counts as unselected.
            get { return (LoggingViewListSource.Count > 0) && (LoggingViewListSelectedItem != null); }
        }

        ///--------------------------------------------------------------------------
        public Style LoggingViewListStyle
        {
            get => GetPropertyData(() => LoggingViewListStyle);
            set => SetPropertyData(value, () => LoggingViewListStyle);
        }

        ///--------------------------------------------------------------------------
        public string ContextMenuCopy
        {
            get => GetPropertyData(() => ContextMenuCopy);
            set => SetPropertyData(value, () => ContextMenuCopy);
        }

        ///--------------------------------------------------------------------------
        public string BookMarkColumnName
        {
            get => GetPropertyData(() => BookMarkColumnName);
            set => SetPropertyData(value, () => BookMarkColumnName);
        }

        public Visibility BookMarkColumnVisibility
        {
            get => GetPropertyData(() => BookMarkColumnVisibility);
            set => SetPropertyData(value, () => BookMarkColumnVisibility);
        }

        public double BookMarkColumnWidth
        {
            // The getter reports the rendered ActualWidth while the setter writes Width, so a
            // value read back can differ from the one just set until layout has run.
            get => _bookmarkColumn.ActualWidth;
            set
            {
                if (_bookmarkColumn != null) _bookmarkColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string HostNameColumnName
        {
            get => GetPropertyData(() => HostNameColumnName);
            set => SetPropertyData(value, () => HostNameColumnName);
        }

        public Visibility HostNameColumnVisibility
        {
            get => GetPropertyData(() => HostNameColumnVisibility);
            set => SetPropertyData(value, () => HostNameColumnVisibility);
        }

        public double HostNameColumnWidth
        {
            get => _hostnameColumn.ActualWidth;
            set
            {
                if (_hostnameColumn != null) _hostnameColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string ProcessNameColumnName
        {
            get => GetPropertyData(() => ProcessNameColumnName);
            set => SetPropertyData(value, () => ProcessNameColumnName);
        }

        public Visibility ProcessNameColumnVisibility
        {
            get => GetPropertyData(() => ProcessNameColumnVisibility);
            set => SetPropertyData(value, () => ProcessNameColumnVisibility);
        }

        public double ProcessNameColumnWidth
        {
            get => _processnameColumn.ActualWidth;
            set
            {
                if (_processnameColumn != null) _processnameColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string ProcessIdColumnName
        {
            get => GetPropertyData(() => ProcessIdColumnName);
            set => SetPropertyData(value, () => ProcessIdColumnName);
        }

        public Visibility ProcessIdColumnVisibility
        {
            get => GetPropertyData(() => ProcessIdColumnVisibility);
            set => SetPropertyData(value, () => ProcessIdColumnVisibility);
        }

        public double ProcessIdColumnWidth
        {
            get => _processidColumn.ActualWidth;
            set
            {
                if (_processidColumn != null) _processidColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string DateTimeColumnName
        {
            get => GetPropertyData(() => DateTimeColumnName);
            set => SetPropertyData(value, () => DateTimeColumnName);
        }

        public Visibility DateTimeColumnVisibility
        {
            get => GetPropertyData(() => DateTimeColumnVisibility);
            set => SetPropertyData(value, () => DateTimeColumnVisibility);
        }

        public double DateTimeColumnWidth
        {
            get => _datetimeColumn.ActualWidth;
            set
            {
                if (_datetimeColumn != null) _datetimeColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string PathColumnName
        {
            get => GetPropertyData(() => PathColumnName);
            set => SetPropertyData(value, () => PathColumnName);
        }

        public Visibility PathColumnVisibility
        {
            get => GetPropertyData(() => PathColumnVisibility);
            set => SetPropertyData(value, () => PathColumnVisibility);
        }

        public double PathColumnWidth
        {
            get => _callerpathColumn.ActualWidth;
            set
            {
                if (_callerpathColumn != null) _callerpathColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string CategoryColumnName
        {
            get => GetPropertyData(() => CategoryColumnName);
            set => SetPropertyData(value, () => CategoryColumnName);
        }

        public Visibility CategoryColumnVisibility
        {
            get => GetPropertyData(() => CategoryColumnVisibility);
            set => SetPropertyData(value, () => CategoryColumnVisibility);
        }

        public double CategoryColumnWidth
        {
            get => _categoryColumn.ActualWidth;
            set
            {
                if (_categoryColumn != null) _categoryColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string SeverityColumnName
        {
            get => GetPropertyData(() => SeverityColumnName);
            set => SetPropertyData(value, () => SeverityColumnName);
        }

        public Visibility SeverityColumnVisibility
        {
            get => GetPropertyData(() => SeverityColumnVisibility);
            set => SetPropertyData(value, () => SeverityColumnVisibility);
        }

        public double SeverityColumnWidth
        {
            get => _SeverityColumn.ActualWidth;
            set
            {
                if (_SeverityColumn != null) _SeverityColumn.Width = value;
            }
        }

        ///--------------------------------------------------------------------------
        public string MessageColumnName
        {
            get => GetPropertyData(() => MessageColumnName);
            set => SetPropertyData(value, () => MessageColumnName);
        }

        public Visibility MessageColumnVisibility
        {
            get => GetPropertyData(() => MessageColumnVisibility);
            set => SetPropertyData(value, () => MessageColumnVisibility);
        }

        public double MessageColumnWidth
        {
            get => _messageColumn.ActualWidth;
            set
            {
                if (_messageColumn != null) _messageColumn.Width = value;
            }
        }
        #endregion

        #region イベントハンドラ
        ///--------------------------------------------------------------------------
        private void _OnLoggingViewListSelectedItemHandler(LoggingViewData value)
        {
            // A null selection, such as when the selection is cleared, is not forwarded to the
            // domain.
            if (value == null) return;

            var param = new LoggingViewSelectedParam(value);
            DomainServiceFactory.Instance.LoggingDataView.Execute(param);
        }
        #endregion

        #region コマンドハンドラ

        ///--------------------------------------------------------------------------
        public ICommand LogFileOpenCommandRegister
        {
            // Each command getter builds a new CommandHandler on every read, wrapping one of the
            // private handlers below.
            get { return new CommandHandler(_LogFileOpenCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand LogFileSaveCommandRegister
        {
            get { return new CommandHandler(_LogFileSaveCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand LogCopyCommandRegister
        {
            get { return new CommandHandler(_LogCopyCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand LogClearCommandRegister
        {
            get { return new CommandHandler(_LogClearCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand LogSelectAllCommandRegister
        {
            get { return new CommandHandler(_LogSelectAllCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand BookMarkGoToBackCommandRegister
        {
            get { return new CommandHandler(_BookMarkGoToBackCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand BookMarkGoToNextCommandRegister
        {
            get { return new CommandHandler(_BookMarkGoToNextCommandHandler); }
        }

        ///--------------------------------------------------------------------------
        public ICommand BookMarkAllClearCommandRegister
        {
            get { return new CommandHandler(_BookMarkAllClearCommandHandler); }
        }
        #endregion

        #region 内部コマンドハンドラ
        /// <summary>
        /// Reads a log file chosen in an open dialog; the extension decides whether the domain
        /// receives a CSV read parameter or the other file-read parameter.
        /// </summary>
        private void _LogFileOpenCommandHandler(object parameter)
        {
            // ファイルオープンダイアログの表示
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = $"{VmViewDefinitions.ProductName} - {Language.CAP_FILEDIALOG_TITLE_LOGFILE_OPEN}";
            ofd.Filter = ConstDef.LOGGING_FILE_DIALOG_FILTER;

            // ShowDialog returns a nullable bool; Value is true only when the user confirmed a
            // file.
            if (ofd.ShowDialog().Value)
            {
                // The extension is lower-cased first so a file named "x.CSV" is routed the same as
                // "x.csv"; every other extension falls through to OriginalFileReadParam.
                if (Path.GetExtension(ofd.FileName).ToLower().Equals(ConstDef.LOGCSV_FILE_EXTENSION))
                {
                    DomainServiceFactory.Instance.LoggingDataFile.Execute(new CsvLogFileReadParam(ofd.FileName));
                }
                else
                {
                    DomainServiceFactory.Instance.LoggingDataFile.Execute(new OriginalFileReadParam(ofd.FileName));
                }
            }
        }

        /// <summary>
        /// Saves the whole current source, not just the selection, picking the CSV or the other
        /// save format by the chosen file's extension; nothing happens when the list is empty.
        /// </summary>
        private void _LogFileSaveCommandHandler(object parameter)
        {
            if (!_ListViewDataExisist) return;

            // ファイル保存ダイアログの表示
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = ConstDef.LOGGING_FILE_DIALOG_FILTER;
            sfd.Title = $"{VmViewDefinitions.ProductName} - {Language.CAP_FILEDIALOG_TITLE_LOGFILE_SAVE}";

            if (sfd.ShowDialog().Value)
            {
                if (Path.GetExtension(sfd.FileName).ToLower().Equals(ConstDef.LOGCSV_FILE_EXTENSION))
                {
                    DomainServiceFactory.Instance.LoggingDataFile.Execute(new CsvLogFileSaveParam(sfd.FileName, LoggingViewListSource));
                }
                else
                {
                    DomainServiceFactory.Instance.LoggingDataFile.Execute(new OriginalFileSaveParam(sfd.FileName, LoggingViewListSource));
                }
            }
        }

        private void _LogCopyCommandHandler(object parameter)
        {
            // Copy needs a non-empty list and a selected item; it then hands the full
            // multi-selection to the domain.
            if (!IsLoggingViewListSelected) return;

            var param = new LoggingCopyParam(LoggingViewListSelectedItems);
            DomainServiceFactory.Instance.LoggingDataView.Execute(param);
        }

        private void _LogClearCommandHandler(object parameter)
        {
            // Only requests the clear from the domain; this class empties its own source in the
            // LoggingClearedDataAccessor overload of _UpdateView.
            if (!_ListViewDataExisist) return;

            DomainServiceFactory.Instance.LoggingDataView.Execute(new LoggingClearParam());
        }

        private void _LogSelectAllCommandHandler(object parameter)
        {
            // Adds every source item to the control's SelectedItems one at a time, so selecting
            // 500 rows makes 500 Add calls.
            foreach (var data in this.LoggingViewListSource)
            {
                LoggingViewList.SelectedItems.Add(data);
            }
        }

        private void _BookMarkGoToBackCommandHandler(object parameter)
        {
            // With no selection the search starts from Id 0; otherwise it starts from the selected
            // row's Id, e.g. selected Id 42 asks for the bookmark before 42.
            var id = (LoggingViewListSelectedItem == null) ? 0UL : LoggingViewListSelectedItem.Id;
            var param = new BookMarkSearchParam(EnumDef.SearchDir.PREV, id);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);
        }

        private void _BookMarkGoToNextCommandHandler(object parameter)
        {
            // Same starting-point rule as the backward search, with SearchDir.NEXT; the match
            // comes back through the BookMarkResultDataAccessor overload.
            var id = (LoggingViewListSelectedItem == null) ? 0UL : LoggingViewListSelectedItem.Id;
            var param = new BookMarkSearchParam(EnumDef.SearchDir.NEXT, id);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);
        }

        private void _BookMarkAllClearCommandHandler(object parameter)
        {
            // ブックマーク全クリア確認メッセージ
            string message = Language.QST_LISTVIEW_BOOKMARK_ALL_CLEAR;
            string title = VmViewDefinitions.ProductName;

            // Bookmarks are cleared only after the user answers Yes; No leaves everything
            // unchanged.
            MessageBoxResult result = MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new BookMarkClearParam());
            }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// Order matters: the page and its DataContext must be set before _CreateLoggingViewList,
        /// which reads LoggingViewPage.DataContext for binding paths and LoggingViewPage.Resources
        /// for the bookmark button style.
        /// </summary>
        public override void Startup(object context)
        {
            var view = CreateView<Page>(_VIEW_URI);
            if (view != null)
            {
                view.DataContext = context;
                LoggingViewPage = view;
            }

            // The column fields are assigned inside this call, so the width assignments below come
            // after it; before it, their setters would skip the null columns.
            LoggingViewList = _CreateLoggingViewList();
            LoggingViewListSource = new ObservableCollection<LoggingViewData>();

            // 各ColumnmのActualWidthへ初期値を設定
            BookMarkColumnWidth = this._BookMarkColumnDefaultWidth;
            HostNameColumnWidth = this._HostNameColumnDefaultWidth;
            ProcessNameColumnWidth = this._ProcessNameColumnDefaultWidth;
            ProcessIdColumnWidth = this._ProcessIdColumnDefaultWidth;
            DateTimeColumnWidth = this._DateTimeColumnDefaultWidth;
            PathColumnWidth = this._PathColumnDefaultWidth;
            CategoryColumnWidth = this._CategoryColumnDefaultWidth;
            SeverityColumnWidth = this._SeverityColumnDefaultWidth;
            MessageColumnWidth = this._MessageColumnDefaultWidth;
        }

        /// <summary>
        /// Returns the name of the controller's LoggingView property, which prefixes every binding
        /// path built here, e.g. "LoggingView.HostNameColumnName"; it depends on the page
        /// DataContext having been set in Startup.
        /// </summary>
        protected override string _GetBindingRootPath()
        {
            var vc = LoggingViewPage.DataContext as VmViewController;
            return _GetPropertyName(() => vc.LoggingView);
        }

        /// <summary>
        /// The dynamic cast makes overload resolution happen at run time on the accessor's actual
        /// type; an accessor type without a matching _UpdateView overload fails in the runtime
        /// binder.
        /// </summary>
        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // 各Viewで更新するデータは限られているのでdda経由でViewに反映する情報の判定と情報取得をする
            _UpdateView(dda as dynamic);
        }

        /// <summary>
        /// Only the header texts change here; the column headers follow because they are bound to
        /// these properties.
        /// </summary>
        public override void UpdateUILanguage()
        {
            BookMarkColumnName = Language.CAP_LISTVIEW_COLUMN_BOOKMARK;
            HostNameColumnName = Language.CAP_LISTVIEW_COLUMN_HOSTNAME;
            ProcessNameColumnName = Language.CAP_LISTVIEW_COLUMN_PROCESSNAME;
            ProcessIdColumnName = Language.CAP_LISTVIEW_COLUMN_PROCESSID;
            DateTimeColumnName = Language.CAP_LISTVIEW_COLUMN_DATETIME;
            PathColumnName = Language.CAP_LISTVIEW_COLUMN_CALLERPATH;
            CategoryColumnName = Language.CAP_LISTVIEW_COLUMN_CATEGORY;
            SeverityColumnName = Language.CAP_LISTVIEW_COLUMN_SEVERITY;
            MessageColumnName = Language.CAP_LISTVIEW_COLUMN_MESSAGE;
        }
        #endregion

        #region 更新対象データ(domain -> view)チェック
        /// <summary>
        /// Handles one new live entry: it takes the newest item and passes it with the current line
        /// limit to RemovedAdd, then scrolls to it only when auto-scroll is on.
        /// </summary>
        private void _UpdateView(LoggingViewDataAccessor dda)
        {
            var viewdata = dda.GetLast();

            LoggingViewListSource.RemovedAdd(_MaxDisplayedLines, viewdata);

            if (_AutoScrollEnabled)
            {
                LoggingViewList.ScrollIntoView(viewdata);
            }
        }

        /// <summary>
        /// Handles a loaded file: all entries are appended, and the last one is both selected and
        /// scrolled to. Selecting through the property setter also sends that entry to the domain
        /// via the selection handler.
        /// </summary>
        private void _UpdateView(LoggingArchiveDataAccessor dda)
        {
            var viewdatas = dda.GetAll();

            LoggingViewListSource.AddRange(viewdatas);
            LoggingViewListSelectedItem = viewdatas.Last();
            LoggingViewList.ScrollIntoView(viewdatas.Last());
        }

        /// <summary>
        /// Applies the chosen column set. Visibility and width are both set because a hidden column
        /// is given width 0; a shown column is reset to its default, e.g. HostName selected gives
        /// 128, not selected gives 0, which also discards any width the user dragged.
        /// </summary>
        private void _UpdateView(ColumnVisibilityDataAccessor dda)
        {
            var data = dda.GetData();

            BookMarkColumnVisibility = data.BookMarkColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            HostNameColumnVisibility = data.HostNameColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            ProcessNameColumnVisibility = data.ProcessNameColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            ProcessIdColumnVisibility = data.ProcessIdColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            DateTimeColumnVisibility = data.DateTimeColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            PathColumnVisibility = data.CallerPathColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            CategoryColumnVisibility = data.CategoryColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            SeverityColumnVisibility = data.SeverityColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            MessageColumnVisibility = data.MessageColumnSelected ? Visibility.Visible : Visibility.Collapsed;

            BookMarkColumnWidth = data.BookMarkColumnSelected ? this._BookMarkColumnDefaultWidth : 0;
            HostNameColumnWidth = data.HostNameColumnSelected ? this._HostNameColumnDefaultWidth : 0;
            ProcessNameColumnWidth = data.ProcessNameColumnSelected ? this._ProcessNameColumnDefaultWidth : 0;
            ProcessIdColumnWidth = data.ProcessIdColumnSelected ? this._ProcessIdColumnDefaultWidth : 0;
            DateTimeColumnWidth = data.DateTimeColumnSelected ? this._DateTimeColumnDefaultWidth : 0;
            PathColumnWidth = data.CallerPathColumnSelected ? this._PathColumnDefaultWidth : 0;
            CategoryColumnWidth = data.CategoryColumnSelected ? this._CategoryColumnDefaultWidth : 0;
            SeverityColumnWidth = data.SeverityColumnSelected ? this._SeverityColumnDefaultWidth : 0;
            MessageColumnWidth = data.MessageColumnSelected ? this._MessageColumnDefaultWidth : 0;
        }

        /// <summary>
        /// Empties the bound source; the control's rows follow through the ObservableCollection
        /// binding.
        /// </summary>
        private void _UpdateView(LoggingClearedDataAccessor dda)
        {
            LoggingViewListSource.Clear();
        }

        /// <summary>
        /// Only stores the settings; they take effect the next time a live entry is appended.
        /// </summary>
        private void _UpdateView(DisplaySettingDataAccessor dda)
        {
            var data = dda.GetData();

            _MaxDisplayedLines = data.MaxDisplayedLines;
            _AutoScrollEnabled = data.AutoScrollEnabled;
        }

        /// <summary>
        /// The match is found by Id in the current source; if that entry is no longer present,
        /// FirstOrDefault yields null and the selection is cleared. SetPropertyData is called
        /// directly so the selection handler is not invoked.
        /// </summary>
        private void _UpdateView(SearchResultDataAccessor dda)
        {
            var data = dda.GetData();
            if (data.Result == EnumDef.SearchResult.MATCHED)
            {
                var target = LoggingViewListSource.FirstOrDefault(match => match.Id == data.MatchedId);
                SetPropertyData(target, () => LoggingViewListSelectedItem);
                LoggingViewList.ScrollIntoView(target);
            }
        }

        /// <summary>
        /// Same lookup as the search result above, applied to bookmark navigation started by the
        /// GoToBack and GoToNext commands.
        /// </summary>
        private void _UpdateView(BookMarkResultDataAccessor dda)
        {
            var data = dda.GetData();
            if (data.Result == EnumDef.SearchResult.MATCHED)
            {
                var target = LoggingViewListSource.FirstOrDefault(match => match.Id == data.MatchedId);
                SetPropertyData(target, () => LoggingViewListSelectedItem);
                LoggingViewList.ScrollIntoView(target);
            }
        }

        /// <summary>
        /// Builds a new item container style from the selection colors; the list's
        /// ItemContainerStyle is bound to LoggingViewListStyle and picks it up.
        /// </summary>
        private void _UpdateView(LoggingViewSelectedColorDataAccessor dda)
        {
            var data = dda.GetData();

            LoggingViewListStyle = ViewHelper.CreateLoggingListViewStyle(data.BackgroundColor, data.BorderColor);
        }

        /// <summary>
        /// Unlike the Id lookups above, the entry supplied by the accessor is selected and scrolled
        /// to directly.
        /// </summary>
        private void _UpdateView(AdvancedSearchResultListViewSelectedDataAccessor dda)
        {
            var data = dda.GetData();

            SetPropertyData(data.SelectedViewData, () => this.LoggingViewListSelectedItem);
            LoggingViewList.ScrollIntoView(data.SelectedViewData);
        }
        #endregion

        #region その他private関数

        /// <summary>
        /// Builds the list control in code so that every column header and visibility binding can
        /// be prefixed with the controller path from _GetBindingRootPath. Columns appear in the
        /// order they are added.
        /// </summary>
        private ListView _CreateLoggingViewList()
        {
            //------------------------ LoggingView作成 ----------------
            var loggingviewlist = new ListView
            {
                View = new GridView()
            };
            // Recycling virtualization with item scrolling keeps only visible rows as containers,
            // which matters for long logs; ScrollViewer.CanContentScroll must be true or
            // virtualization is not used.
            VirtualizingPanel.SetIsVirtualizing(loggingviewlist, true);
            VirtualizingPanel.SetVirtualizationMode(loggingviewlist, VirtualizationMode.Recycling);
            ScrollViewer.SetCanContentScroll(loggingviewlist, true);
            loggingviewlist.AllowDrop = true;
            loggingviewlist.Drop += _OnListviewDrop;
            loggingviewlist.DragOver += _OnListviewDragOver;
            // This instance is never displayed; it only gives the lambdas a target so
            // _GetPropertyName can produce row-level property names, which are bound without the
            // root prefix because each row's context is its own LoggingViewData.
            var bdmember = new LoggingViewData();

            string rootpath = _GetBindingRootPath() + ".";

            //BookMark
            GridView gv = loggingviewlist.View as GridView;
            // The bookmark column also takes the BOOKMARK_BUTTON_STYLE resource from the page,
            // which must exist in LoggingViewPage.Resources; the other columns use the simple text
            // column helper.
            _bookmarkColumn = ViewHelper.CreateBookMarkGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => BookMarkColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.BookMark)}"
                            , LoggingViewPage.Resources["BOOKMARK_BUTTON_STYLE"] as Style
                            , $"{rootpath}{_GetPropertyName(() => BookMarkColumnVisibility)}");
            gv.Columns.Add(_bookmarkColumn);

            //Hostname
            _hostnameColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => HostNameColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.HostName)}"
                            , $"{rootpath}{_GetPropertyName(() => HostNameColumnVisibility)}");
            gv.Columns.Add(_hostnameColumn);

            //ProcessName
            _processnameColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => ProcessNameColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.ProcessName)}"
                            , $"{rootpath}{_GetPropertyName(() => ProcessNameColumnVisibility)}");
            gv.Columns.Add(_processnameColumn);

            //ProcessId
            _processidColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => ProcessIdColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.ProcessId)}"
                            , $"{rootpath}{_GetPropertyName(() => ProcessIdColumnVisibility)}");
            gv.Columns.Add(_processidColumn);

            //DateTime
            _datetimeColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => DateTimeColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.LoggingDateTime)}"
                            , $"{rootpath}{_GetPropertyName(() => DateTimeColumnVisibility)}");
            gv.Columns.Add(_datetimeColumn);

            //Path
            _callerpathColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => PathColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.CallerPath)}"
                            , $"{rootpath}{_GetPropertyName(() => PathColumnVisibility)}");
            gv.Columns.Add(_callerpathColumn);

            //Category
            _categoryColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => CategoryColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.LoggingCategory)}"
                            , $"{rootpath}{_GetPropertyName(() => CategoryColumnVisibility)}");
            gv.Columns.Add(_categoryColumn);

            //Severity
            _SeverityColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => SeverityColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.LoggingSeverity)}"
                            , $"{rootpath}{_GetPropertyName(() => SeverityColumnVisibility)}");
            gv.Columns.Add(_SeverityColumn);

            //Message
            _messageColumn = ViewHelper.CreateSimpleGridViewColumn(
                            $"{rootpath}{_GetPropertyName(() => MessageColumnName)}"
                            , $"{_GetPropertyName(() => bdmember.LoggingMessage)}"
                            , $"{rootpath}{_GetPropertyName(() => MessageColumnVisibility)}");
            gv.Columns.Add(_messageColumn);

            //ItemsSource
            string src = $"{rootpath}{_GetPropertyName(() => LoggingViewListSource)}";
            // ItemsSource, SelectedItem and ItemContainerStyle are bound by path rather than
            // assigned, so replacing LoggingViewListSource or LoggingViewListStyle is reflected in
            // the control.
            loggingviewlist.SetBinding(ListView.ItemsSourceProperty, src);

            //SelectedItem
            string slctitem = $"{rootpath}{_GetPropertyName(() => LoggingViewListSelectedItem)}";
            loggingviewlist.SetBinding(ListView.SelectedItemProperty, slctitem);

            //Style
            string style = $"{rootpath}{_GetPropertyName(() => LoggingViewListStyle)}";
            loggingviewlist.SetBinding(ListView.ItemContainerStyleProperty, style);

            //ContextMenu
            loggingviewlist.ContextMenu = _CreateLoggingViewContextMenu();

            return loggingviewlist;
        }

        /// <summary>
        /// Builds a single Copy entry whose header is bound to ContextMenuCopy and whose command is
        /// the copy command.
        /// </summary>
        private ContextMenu _CreateLoggingViewContextMenu()
        {
            // ContextMenuが開くときの有効性のチェック
            RoutedEventHandler enableChecker = (sender, e) =>
            {
                (sender as ContextMenu).IsEnabled = IsLoggingViewListSelected;

                // こっち（後付けのContextMenuEventハンドラ）に設定しないとIsEnabled変更を反映せず、ContexmMenuが表示されない。
                var contextmenu = sender as ContextMenu;
                // The caption is refreshed from Language each time the menu opens, so it follows a
                // language switch without UpdateUILanguage touching it; with no selection the menu
                // is closed again straight away.
                ContextMenuCopy = Language.CAP_TOOLTIP_VIEW_COPY;
                contextmenu.IsOpen = IsLoggingViewListSelected;
            };

            //Bindingするためのルートパス
            string rootpath = _GetBindingRootPath() + ".";

            var contextmenu = new ContextMenu();
            var menuitemcopy = new MenuItem();
            menuitemcopy.SetBinding(MenuItem.HeaderProperty, $"{rootpath}{_GetPropertyName(() => ContextMenuCopy)}");
            // InputGestureText is display text only in WPF; it does not register the Ctrl+C key
            // itself.
            menuitemcopy.InputGestureText = "Ctrl+C";
            menuitemcopy.Command = LogCopyCommandRegister;

            contextmenu.Opened += enableChecker;
            contextmenu.Items.Add(menuitemcopy);

            return contextmenu;
        }

        /// <summary>
        /// Only the first dropped path is checked; a copy effect is offered for the CSV and the
        /// other log-file extension, none otherwise. Handled is set even for non-file data, in
        /// which case Effects is left untouched.
        /// </summary>
        private void _OnListviewDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var list = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (list != null)
                {
                    string ext = Path.GetExtension(list[0]).ToLower();
                    if (ext.Equals(ConstDef.LOGCSV_FILE_EXTENSION)
                    || ext.Equals(ConstDef.LOGGINGFT_FILE_EXTENSION))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.None;
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Loads the first dropped file only; the CSV extension gets the CSV reader and anything
        /// else the other reader, since DragOver already refuses other extensions.
        /// </summary>
        private void _OnListviewDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var list = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (list != null)
                {
                    var fpath = list[0];
                    if (Path.GetExtension(fpath).ToLower().Equals(ConstDef.LOGCSV_FILE_EXTENSION))
                    {
                        DomainServiceFactory.Instance.LoggingDataFile.Execute(new CsvLogFileReadParam(fpath));
                    }
                    else
                    {
                        DomainServiceFactory.Instance.LoggingDataFile.Execute(new OriginalFileReadParam(fpath));
                    }
                }
            }
        }
        #endregion
    }
}
