/*
 * View model for a search window: it builds an editable filter-condition grid in code, keeps a tab
 * collection of result panes, and passes user commands to the domain's LoggingDataSearcher and
 * LoggingDataFile services. Domain changes come back through _UpdateDomainData, which uses dynamic
 * dispatch to pick the _UpdateView overload matching the accessor's runtime type. Startup must run
 * first, because it creates the window, the filter grid and the collections that almost every
 * handler dereferences. Starting a search moves the command flags to a searching state; progress,
 * result and finished updates then fill the selected pane and restore the flags through
 * _SetSearchedCommandState.
 */
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Domain;
using LoggingFoot.ViewPackages.Base;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages.AppUtility;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LoggingFoot.ViewPackages.SearchWindow.ViewModel
{
    /// <summary>
    /// Filter-grid column widths are driven here rather than through bindings. A column is hidden
    /// by setting its width to 0 and shown again with its default width, because GridViewColumn has
    /// no Visibility property of its own.
    /// </summary>
    public class VmAdvancedSearchWindow : ViewModelBase, IFactoryViewModel
    {
        // ----------------------------------------------------------
        // フィールド関連
        // ----------------------------------------------------------

        private Window _window { get; set; }
        /// <summary>
        /// Pane number of the last real tab that was selected. When the ADDABLE tab is clicked, the
        /// selection handler uses this value to jump back to that tab.
        /// </summary>
        private int _revertPaneNo { get; set; }
        /// <summary>
        /// Widths applied to the filter-grid columns whenever their visibility turns Visible. The
        /// Category and Severity widths also set the combo-box item widths in Startup.
        /// </summary>
        private readonly double _ListNoColumnDefaultWidth = 32;
        private readonly double _HostNameColumnDefaultWidth = 128;
        private readonly double _ProcessNameColumnDefaultWidth = 128;
        private readonly double _ProcessIdColumnDefaultWidth = 64;
        private readonly double _DateTimeColumnDefaultWidth = 460;
        private readonly double _CallerPathColumnDefaultWidth = 256;
        private readonly double _CategoryColumnDefaultWidth = 128;
        private readonly double _SeverityColumnDefaultWidth = 128;
        private readonly double _MessageColumnDefaultWidth = 512;
        /// <summary>
        /// Pack-style URI of the window's XAML, which Startup passes to CreateView.
        /// </summary>
        private string _VIEW_URI = VmViewDefinitions.RootURI + "searchwindow/view/vwadvancedsearchwindow.xaml";
        /// <summary>
        /// The columns below are assigned only in _CreateFilterSettingListView and stay null until
        /// then. The Width setters check for null, but the Width getters read ActualWidth directly,
        /// so they may be read only after the grid has been built.
        /// </summary>
        private GridViewColumn _listnoColumn { get; set; } = null;
        private GridViewColumn _hostnameColumn { get; set; } = null;
        private GridViewColumn _processnameColumn { get; set; } = null;
        private GridViewColumn _processidColumn { get; set; } = null;
        private GridViewColumn _datetimeColumn { get; set; } = null;
        private GridViewColumn _callerpathColumn { get; set; } = null;
        private GridViewColumn _categoryColumn { get; set; } = null;
        private GridViewColumn _severityColumn { get; set; } = null;
        private GridViewColumn _messageColumn { get; set; } = null;
        /// <summary>
        /// Upper bound on the number of entries _AddSearchStringHistoryList keeps in a history
        /// list.
        /// </summary>
        private const int _MAX_SEARCH_HISTORY_NUM = 20;

        // ----------------------------------------------------------
        // プロパティ関連
        // ----------------------------------------------------------

        /// <summary>
        /// WindowTitle
        /// </summary>
        public string WindowTitle
        {
            // Values are stored and read through the base class, keyed by the property expression
            // rather than by a backing field.
            get => GetPropertyData(() => WindowTitle);
            set => SetPropertyData(value, () => WindowTitle);
        }

        /// <summary>
        /// WindowItem Icon
        /// </summary>
        public BitmapSource WindowIcon
        {
            get => GetPropertyData(() => WindowIcon);
            set => SetPropertyData(value, () => WindowIcon);
        }

        /// <summary>
        /// マッチング条件リストのデータソース
        /// </summary>
        public ObservableCollection<MatchingConditionData> FilteringConditionListSource
        {
            get => GetPropertyData(() => FilteringConditionListSource);
            set => SetPropertyData(value, () => FilteringConditionListSource);
        }

        /// <summary>
        /// マッチング条件リストの選択アイテム
        /// </summary>
        public MatchingConditionData FilterConditionSelectedItem
        {
            get => GetPropertyData(() => FilterConditionSelectedItem);
            set => SetPropertyData(value, () => FilterConditionSelectedItem);
        }

        /// <summary>
        /// フィルタリング設定リスト表示のGridViewインスタンス
        /// </summary>
        public ListView FilterConditionListView
        {
            get => GetPropertyData(() => FilterConditionListView);
            set => SetPropertyData(value, () => FilterConditionListView);
        }

        /// <summary>
        /// フィルタリング設定リスト表示のリストソース
        /// </summary>
        public ObservableCollection<AdvancedSearchFilterConditionBindData> FilterConditionListViewSource
        {
            get => GetPropertyData(() => FilterConditionListViewSource);
            set => SetPropertyData(value, () => FilterConditionListViewSource);
        }

        /// <summary>
        /// ORセパレータ
        /// </summary>
        public Char OrSeparatorText
        {
            // The OR, AND and wildcard characters are filled from AdvancedSearchTokenDataAccessor
            // and sent unchanged in AdvancedSearchStartParam.
            get => GetPropertyData(() => OrSeparatorText);
            set => SetPropertyData(value, () => OrSeparatorText);
        }

        /// <summary>
        /// ANDセパレータ
        /// </summary>
        public Char AndSeparatorText
        {
            get => GetPropertyData(() => AndSeparatorText);
            set => SetPropertyData(value, () => AndSeparatorText);
        }

        /// <summary>
        /// ワイルドカードセパレータ
        /// </summary>
        public Char WildcardText
        {
            get => GetPropertyData(() => WildcardText);
            set => SetPropertyData(value, () => WildcardText);
        }

        /// <summary>
        /// The bookmark column exists only in the result tabs, so its handler just forwards the
        /// value to each tab and changes no filter-grid width.
        /// </summary>
        public Visibility BookMarkColumnVisibility
        {
            get => GetPropertyData(() => BookMarkColumnVisibility);
            // The third SetPropertyData argument is a callback that receives the new value. Each
            // visibility property below uses it to resize the filter column and/or mirror the
            // value into the result tabs.
            set => SetPropertyData(value, () => BookMarkColumnVisibility, _OnBookMarkColumnVisibilityHandler);
        }

        public string ListNoColumnName
        {
            get => GetPropertyData(() => ListNoColumnName);
            set => SetPropertyData(value, () => ListNoColumnName);
        }

        public Visibility ListNoColumnVisibility
        {
            get => GetPropertyData(() => ListNoColumnVisibility);
            set => SetPropertyData(value, () => ListNoColumnVisibility, _OnListNoColumnVisibilityHandler);
        }

        /// <summary>
        /// This property has no stored value of its own: the getter reports the column's rendered
        /// ActualWidth and the setter writes its requested Width.
        /// </summary>
        public double ListNoColumnWidth
        {
            get => _listnoColumn.ActualWidth;
            set
            {
                // The null check lets visibility updates arrive before the grid exists without
                // throwing; such early writes are simply dropped.
                if (_listnoColumn != null) _listnoColumn.Width = value;
            }
        }

        public string EnableColumnName
        {
            get => GetPropertyData(() => EnableColumnName);
            set => SetPropertyData(value, () => EnableColumnName);
        }

        public string HostNameColumnName
        {
            get => GetPropertyData(() => HostNameColumnName);
            set => SetPropertyData(value, () => HostNameColumnName);
        }

        public Visibility HostNameColumnVisibility
        {
            get => GetPropertyData(() => HostNameColumnVisibility);
            set => SetPropertyData(value, () => HostNameColumnVisibility, _OnHostNameColumnVisibilityHandler);
        }
        public double HostNameColumnWidth
        {
            get => _hostnameColumn.ActualWidth;
            set
            {
                if (_hostnameColumn != null) _hostnameColumn.Width = value;
            }
        }

        public string ProcessNameColumnName
        {
            get => GetPropertyData(() => ProcessNameColumnName);
            set => SetPropertyData(value, () => ProcessNameColumnName);
        }

        public Visibility ProcessNameColumnVisibility
        {
            get => GetPropertyData(() => ProcessNameColumnVisibility);
            set => SetPropertyData(value, () => ProcessNameColumnVisibility, _OnProcessNameColumnVisibilityHandler);
        }

        public double ProcessNameColumnWidth
        {
            get => _processnameColumn.ActualWidth;
            set
            {
                if (_processnameColumn != null) _processnameColumn.Width = value;
            }
        }

        public string ProcessIdColumnName
        {
            get => GetPropertyData(() => ProcessIdColumnName);
            set => SetPropertyData(value, () => ProcessIdColumnName);
        }

        public Visibility ProcessIdColumnVisibility
        {
            get => GetPropertyData(() => ProcessIdColumnVisibility);
            set => SetPropertyData(value, () => ProcessIdColumnVisibility, _OnProcessIdColumnVisibilityHandler);
        }

        public double ProcessIdColumnWidth
        {
            get => _processidColumn.ActualWidth;
            set
            {
                if (_processidColumn != null) _processidColumn.Width = value;
            }

        }

        public string DateTimeColumnName
        {
            get => GetPropertyData(() => DateTimeColumnName);
            set => SetPropertyData(value, () => DateTimeColumnName);
        }

        public Visibility DateTimeColumnVisibility
        {
            get => GetPropertyData(() => DateTimeColumnVisibility);
            set => SetPropertyData(value, () => DateTimeColumnVisibility, _OnDateTimeColumnVisibilityHandler);
        }

        public double DateTimeColumnWidth
        {
            get => _datetimeColumn.ActualWidth;
            set
            {
                if (_datetimeColumn != null) _datetimeColumn.Width = value;
            }
        }

        public string CallerPathColumnName
        {
            get => GetPropertyData(() => CallerPathColumnName);
            set => SetPropertyData(value, () => CallerPathColumnName);
        }

        public Visibility PathColumnVisibility
        {
            get => GetPropertyData(() => PathColumnVisibility);
            set => SetPropertyData(value, () => PathColumnVisibility, _OnPathColumnVisibilityHandler);
        }

        public double PathColumnWidth
        {
            get => _callerpathColumn.ActualWidth;
            set
            {
                if (_callerpathColumn != null) _callerpathColumn.Width = value;
            }
        }

        public string CategoryColumnName
        {
            get => GetPropertyData(() => CategoryColumnName);
            set => SetPropertyData(value, () => CategoryColumnName);
        }

        public Visibility CategoryColumnVisibility
        {
            get => GetPropertyData(() => CategoryColumnVisibility);
            set => SetPropertyData(value, () => CategoryColumnVisibility, _OnCategoryColumnVisibilityHandler);
        }

        public double CategoryColumnWidth
        {
            get => _categoryColumn.ActualWidth;
            set
            {
                if (_categoryColumn != null) _categoryColumn.Width = value;
            }
        }

        /// <summary>
        /// Set in Startup to 80% of the column default, so 128 * 0.8 = 102.4. Startup sets it
        /// before building the grid because _CreateFilterSettingListView reads it once when it
        /// creates the combo-box column.
        /// </summary>
        public double CategoryItemRectWidth
        {
            get => GetPropertyData(() => CategoryItemRectWidth);
            set => SetPropertyData(value, () => CategoryItemRectWidth);
        }

        public string SeverityColumnName
        {
            get => GetPropertyData(() => SeverityColumnName);
            set => SetPropertyData(value, () => SeverityColumnName);
        }

        public Visibility SeverityColumnVisibility
        {
            get => GetPropertyData(() => SeverityColumnVisibility);
            set => SetPropertyData(value, () => SeverityColumnVisibility, _OnSeverityColumnVisibilityHandler);
        }

        public double SeverityColumnWidth
        {
            get => _severityColumn.ActualWidth;
            set
            {
                if (_severityColumn != null) _severityColumn.Width = value;
            }
        }

        public double SeverityItemRectWidth
        {
            get => GetPropertyData(() => SeverityItemRectWidth);
            set => SetPropertyData(value, () => SeverityItemRectWidth);
        }

        public string MessageColumnName
        {
            get => GetPropertyData(() => MessageColumnName);
            set => SetPropertyData(value, () => MessageColumnName);
        }

        public Visibility MessageColumnVisibility
        {
            get => GetPropertyData(() => MessageColumnVisibility);
            set => SetPropertyData(value, () => MessageColumnVisibility, _OnMessageColumnVisibilityHandler);
        }

        public double MessageColumnWidth
        {
            get => _messageColumn.ActualWidth;
            set
            {
                if (_messageColumn != null) _messageColumn.Width = value;
            }
        }

        /// <summary>
        /// The command-enable flags below are changed only as a group by _InitializeCommandState,
        /// _SetSearchingCommandState and _SetSearchedCommandState.
        /// </summary>
        public bool OptionSettingEnabled
        {
            get => GetPropertyData(() => OptionSettingEnabled);
            set => SetPropertyData(value, () => OptionSettingEnabled);
        }

        public bool SearchStopCommandEnabled
        {
            get => GetPropertyData(() => SearchStopCommandEnabled);
            set => SetPropertyData(value, () => SearchStopCommandEnabled);
        }

        public bool SearchStartCommandEnabled
        {
            get => GetPropertyData(() => SearchStartCommandEnabled);
            set => SetPropertyData(value, () => SearchStartCommandEnabled);
        }

        public bool BookmarkAllCommandEnabled
        {
            get => GetPropertyData(() => BookmarkAllCommandEnabled);
            set => SetPropertyData(value, () => BookmarkAllCommandEnabled);

        }

        public bool ResultViewSaveClearEnabled
        {
            get => GetPropertyData(() => ResultViewSaveClearEnabled);
            set => SetPropertyData(value, () => ResultViewSaveClearEnabled);
        }

        public bool WindowCloseCommandEnabled
        {
            get => GetPropertyData(() => WindowCloseCommandEnabled);
            set => SetPropertyData(value, () => WindowCloseCommandEnabled);
        }

        /// <summary>
        /// 検索ビュー領域のTabControl！ インスタンス
        /// </summary>
        public TabControl SearchResultTabControl
        {
            get => GetPropertyData(() => SearchResultTabControl);
            set => SetPropertyData(value, () => SearchResultTabControl);
        }

        /// <summary>
        /// 検索ビュー領域のTabControlのItemsソース
        /// </summary>
        public ObservableCollection<VmSearchResultTabItem> SearchResultItemsSource
        {
            get => GetPropertyData(() => SearchResultItemsSource);
            set => SetPropertyData(value, () => SearchResultItemsSource);
        }

        /// <summary>
        /// 検索ビュー領域のTabControlのSelectedItem
        /// </summary>
        public VmSearchResultTabItem SearchResultItemsSourceSelectedItem
        {
            get => GetPropertyData(() => SearchResultItemsSourceSelectedItem);
            // Selecting a tab runs _SearchResultItemsSourceSelectedItemHandler. Code that assigns
            // this property, such as the pane list updates, therefore also triggers a domain
            // Execute call for that pane.
            set => SetPropertyData(value, () => SearchResultItemsSourceSelectedItem, _SearchResultItemsSourceSelectedItemHandler);
        }

        /// <summary>
        /// 検索ビュー領域の選択制御
        /// </summary>
        public bool SearchResultItemsEnabled
        {
            get => GetPropertyData(() => SearchResultItemsEnabled);
            set => SetPropertyData(value, () => SearchResultItemsEnabled);
        }

        /// <summary>
        /// Pane number that the bookmark, clear and save commands act on. It is kept in step with
        /// the selected tab by the selection handler.
        /// </summary>
        public int SelectedPaneNo
        {
            get => GetPropertyData(() => SelectedPaneNo);
            set => SetPropertyData(value, () => SelectedPaneNo);
        }

        public int MatchedLineCount
        {
            get => GetPropertyData(() => MatchedLineCount);
            set => SetPropertyData(value, () => MatchedLineCount);
        }

        public int SearchingProgressValue
        {
            get => GetPropertyData(() => SearchingProgressValue);
            set => SetPropertyData(value, () => SearchingProgressValue);
        }

        /// <summary>
        /// Made visible when a search starts and collapsed by the finished update.
        /// </summary>
        public Visibility SearcingProgressVisibility
        {
            get => GetPropertyData(() => SearcingProgressVisibility);
            set => SetPropertyData(value, () => SearcingProgressVisibility);
        }

        // ----------------------------------------------------------
        // パブリック メソッド関連
        // ----------------------------------------------------------

        private void _SearchResultItemsSourceSelectedItemHandler(VmSearchResultTabItem value)
        {
            // A null selection occurs while tabs are being removed or replaced; it is ignored so
            // that the pane state stays as it was.
            if (value == null) return;
            // 新規追加ボタンが押された場合は、ひとつ前に戻す
            if (value.TabItemType == AdvancedSearchTabItemTypes.ADDABLE)
            {
                // Selecting the ADDABLE tab restores the previous real tab. The two-argument
                // SetPropertyData is called without the handler, so this branch does not run
                // again. If no tab carries _revertPaneNo, the ADDABLE tab stays selected.
                var vmitem = SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == _revertPaneNo);
                if (vmitem != null)
                {
                    SetPropertyData(vmitem, () => SearchResultItemsSourceSelectedItem);
                }
            }

            else
            {
                // For a real tab, the domain is told which pane is active, the pane number is
                // remembered for later reverts and for the commands, and the flags and count are
                // recomputed from that pane's existing results.
                DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new AdvancedSearchSelectedPaneParam(value.PaneNo));
                _revertPaneNo = value.PaneNo;
                SelectedPaneNo = value.PaneNo;
                var vmitem = SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == value.PaneNo);
                // A pane with 0 results leaves bookmark-all and save/clear disabled; a pane with 5
                // results enables both.
                _SetSearchedCommandState(vmitem.ResultViewListSource.Count);
                MatchedLineCount = vmitem.ResultViewListSource.Count;
            }
        }

        /// <summary>
        /// ブックマーク表示列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnBookMarkColumnVisibilityHandler(Visibility value)
        {
            // ToList takes a snapshot so the tab collection is not enumerated live while each tab
            // is updated.
            SearchResultItemsSource.ToList().ForEach(item => item.BookMarkColumnVisibility = value);
        }

        /// <summary>
        /// 通し番号列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnListNoColumnVisibilityHandler(Visibility value)
        {
            // The list-number column appears only in the filter grid, so unlike the handlers below
            // it does not update the result tabs.
            ListNoColumnWidth = (value == Visibility.Visible) ? _ListNoColumnDefaultWidth : 0;
        }

        /// <summary>
        /// ホスト名列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnHostNameColumnVisibilityHandler(Visibility value)
        {
            // Visible sets the width to 128 and Collapsed sets it to 0; the same value is then
            // copied into every result tab.
            HostNameColumnWidth = (value == Visibility.Visible) ? _HostNameColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.HostNameColumnVisibility = value);
        }

        /// <summary>
        /// プロセス名列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnProcessNameColumnVisibilityHandler(Visibility value)
        {
            ProcessNameColumnWidth = (value == Visibility.Visible) ? _ProcessNameColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.ProcessNameColumnVisibility = value);
        }

        /// <summary>
        /// プロセスID列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnProcessIdColumnVisibilityHandler(Visibility value)
        {
            ProcessIdColumnWidth = (value == Visibility.Visible) ? _ProcessIdColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.ProcessIdColumnVisibility = value);
        }

        /// <summary>
        /// 日付列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnDateTimeColumnVisibilityHandler(Visibility value)
        {
            DateTimeColumnWidth = (value == Visibility.Visible) ? _DateTimeColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.DateTimeColumnVisibility = value);
        }

        /// <summary>
        /// 呼出元列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnPathColumnVisibilityHandler(Visibility value)
        {
            PathColumnWidth = (value == Visibility.Visible) ? _CallerPathColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.PathColumnVisibility = value);
        }

        /// <summary>
        /// 分類列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnCategoryColumnVisibilityHandler(Visibility value)
        {
            CategoryColumnWidth = (value == Visibility.Visible) ? _CategoryColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.CategoryColumnVisibility = value);
        }

        /// <summary>
        /// 重要度列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnSeverityColumnVisibilityHandler(Visibility value)
        {
            SeverityColumnWidth = (value == Visibility.Visible) ? _SeverityColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.SeverityColumnVisibility = value);
        }

        /// <summary>
        /// メッセージ列の表示変更時ハンドラー
        /// </summary>
        /// <param name="value">変更された表示プロパティ値</param>
        private void _OnMessageColumnVisibilityHandler(Visibility value)
        {
            MessageColumnWidth = (value == Visibility.Visible) ? _MessageColumnDefaultWidth : 0;
            SearchResultItemsSource.ToList().ForEach(item => item.MessageColumnVisibility = value);
        }

        /// <summary>
        /// ウィンドウオープン コマンド登録
        /// </summary>
        public ICommand WindowOpenCommandRegister => new CommandHandler(_WindowOpenCommandHandler);
        /// <summary>
        /// Removing the handler before adding it leaves exactly one subscription, because delegate
        /// removal matches by target and method. This holds no matter how often the window is
        /// reopened.
        /// </summary>
        private void _WindowOpenCommandHandler(object parameter)
        {
            // Windowが閉じられた場合のハンドラ(再オープン時に重ねて登録しない)
            _window.Closing -= new CancelEventHandler(_OnWindowClosing);
            _window.Closing += new CancelEventHandler(_OnWindowClosing);

            // Tabs refresh their captions before the window is shown, because a language change
            // may have happened while it was hidden.
            SearchResultItemsSource.ToList().ForEach(item => item.UpdateUILanguage());
            _window.Topmost = true;
            // ShowDialog blocks the caller until the window is hidden or closed.
            _window.ShowDialog();
        }

        /// <summary>
        /// ウィンドウクローズ コマンド登録
        /// </summary>
        public ICommand WindowCloseCommandRegister => new CommandHandler(_WindowCloseCommandHandler);

        /// <summary>
        /// Close raises Closing, and _OnWindowClosing normally cancels it and hides the window
        /// instead. The handler is removed afterwards, and the next open adds it again.
        /// </summary>
        private void _WindowCloseCommandHandler(object parameter)
        {
            _window.Close();
            _window.Closing -= new CancelEventHandler(_OnWindowClosing);
        }

        /// <summary>
        /// デフォルトセット ボタン
        /// </summary>
        public ICommand DefaultSetCommandRegister => new CommandHandler(_DefaultSetCommandHandler);

        private void _DefaultSetCommandHandler(object parameter)
        {
            // The confirmation text is built from two caption resources; the domain is asked to
            // reset its defaults only when the user answers Yes.
            var caption = $"{VmViewDefinitions.ProductName} - {Language.CAP_ADSEARCH_WINDOW_TITLE}";
            if (MessageBox.Show(String.Format(Language.QST_ADSEARCH_OPTION_DEFAULT, Language.CAP_FILTER_OPTION_MATCHING_HEADER, Language.CAP_FILTER_OPTION_TOKEN_HEADER), caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new AdvancedSearchSetDetdefaultParam());
            }
        }

        /// <summary>
        /// 検索開始 ボタン
        /// </summary>
        public ICommand SearchStartCommandRegister => new CommandHandler(_SearchStartCommandHandler);

        /// <summary>
        /// Order matters: validate first, then lock the UI, snapshot the grid rows, show the
        /// progress bar at 0, and only then send the start request. FilterConditionSelectedItem
        /// must already be set by the matching-condition update, or reading .Condition fails.
        /// </summary>
        private void _SearchStartCommandHandler(object parameter)
        {
            // An invalid condition shows a warning owned by the window and leaves every flag
            // unchanged.
            if (!_CheckSearchCondition())
            {
                var caption = $"{VmViewDefinitions.ProductName} - {Language.CAP_ADSEARCH_WINDOW_TITLE}";
                String message = String.Format(Language.MSG_ADSEARCH_CONDITION_INVALID, Language.CAP_LISTVIEW_COLUMN_ENABLE);
                MessageBox.Show(_window, message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // After this call only _SetSearchedCommandState turns the commands back on. It is
            // reached from the finished update, a pane selection, or a result clear.
            _SetSearchingCommandState();
            // The rows are converted into new domain objects, so later edits in the grid do not
            // change the parameters of a search that is already running.
            var conditiondata = _CreateConditionDataFromBindData(FilterConditionListViewSource);
            SearcingProgressVisibility = Visibility.Visible;
            SearchingProgressValue = 0;
            var param = new AdvancedSearchStartParam(
                        FilterConditionSelectedItem.Condition,
                        conditiondata,
                        OrSeparatorText,
                        AndSeparatorText,
                        WildcardText);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);
        }

        /// <summary>
        /// 検索中断 ボタン
        /// </summary>
        public ICommand SearchStopCommandRegister => new CommandHandler(_SearchStopCommandHandler);

        private void _SearchStopCommandHandler(object parameter)
        {
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new AdvancedSearchStopParam());
        }

        /// <summary>
        /// すべてブックマーク ボタン
        /// </summary>
        public ICommand BookmarkAllCheckCommandRegister => new CommandHandler(_BookmarkAllCheckCommandHander);

        private void _BookmarkAllCheckCommandHander(object parameter)
        {
            // First throws if no tab carries SelectedPaneNo. Every result row of that pane gets
            // its bookmark set; other panes are not touched.
            SearchResultItemsSource.First(f => f.PaneNo == SelectedPaneNo).ResultViewListSource.ToList().ForEach(item => item.BookMark = true);
        }

        /// <summary>
        /// すべてブックマーク解除 ボタン
        /// </summary>
        public ICommand BookmarkAllClearCommandRegister => new CommandHandler(_BookmarkAllClearCommandHandler);

        private void _BookmarkAllClearCommandHandler(object parameter)
        {
            var vmViewContext = SearchResultItemsSource.First(f => f.PaneNo == SelectedPaneNo);
            var caption = $"{VmViewDefinitions.ProductName} - {Language.CAP_ADSEARCH_WINDOW_TITLE}";
            // The pane number is inserted into the confirmation text. Bookmarks are cleared only
            // on a Yes answer.
            if (MessageBox.Show(String.Format(Language.QST_ADSEARCH_BOOKMARK_ALL_CLEAR, SelectedPaneNo), caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                vmViewContext.ResultViewListSource.ToList().ForEach(item => item.BookMark = false);
            }
        }

        /// <summary>
        /// 検索結果クリア ボタン
        /// </summary>
        public ICommand ResultListViewClearCommandRegister => new CommandHandler(_ResultListViewClearCommandHandler);

        private void _ResultListViewClearCommandHandler(object parameter)
        {
            // Only the selected pane's results are cleared. Passing the new count of 0 to
            // _SetSearchedCommandState then disables bookmark-all and save/clear.
            var vmViewContext = SearchResultItemsSource.First(f => f.PaneNo == SelectedPaneNo);
            vmViewContext.ResultViewListSource.Clear();
            MatchedLineCount = vmViewContext.ResultViewListSource.Count;
            _SetSearchedCommandState(vmViewContext.ResultViewListSource.Count);

        }

        /// <summary>
        /// 検索結果保存 ボタン
        /// </summary>
        public ICommand ResultListViewSaveCommandRegister => new CommandHandler(_ResultListViewSaveCommandHandler);

        private void _ResultListViewSaveCommandHandler(object parameter)
        {
            var vmViewContext = SearchResultItemsSource.First(f => f.PaneNo == SelectedPaneNo);
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = $"{VmViewDefinitions.ProductName} - {Language.CAP_FILEDIALOG_TITLE_RESULT_SAVE}";
            dlg.Filter = ConstDefinitions.LOGGING_FILE_DIALOG_FILTER;
            // ShowDialog returns a nullable bool; Value is true only when the user confirms a file
            // name.
            if (dlg.ShowDialog().Value)
            {
                // The extension is lowercased before the comparison, so "Log.CSV" and "log.csv"
                // both match as long as the constant is lowercase. Any other extension is written
                // through OriginalFileSaveParam.
                if (Path.GetExtension(dlg.FileName).ToLower().Equals(ConstDefinitions.LOGCSV_FILE_EXTENSION))
                {
                    var param = new CsvLogFileSaveParam(dlg.FileName, vmViewContext.ResultViewListSource);
                    DomainServiceFactory.Instance.LoggingDataFile.Execute(param);
                }
                else
                {
                    var param = new OriginalFileSaveParam(dlg.FileName, vmViewContext.ResultViewListSource);
                    DomainServiceFactory.Instance.LoggingDataFile.Execute(param);
                }
            }
        }

        /// <summary>
        /// If CreateView returns null, nothing is initialized and later handlers fail on null
        /// collections. _window must be assigned before _CreateFilterSettingListView, because that
        /// method calls _GetBindingRootPath, which reads _window.DataContext.
        /// </summary>
        public override void Startup(Object context)
        {
            Window view = CreateView<Window>(_VIEW_URI);
            if (view != null)
            {
                // The shared controller context becomes the DataContext, so XAML bindings use
                // paths rooted at the controller rather than at this view model.
                view.DataContext = context;
                _window = view;
                WindowIcon = GetAppResourceImage("AdvancedSearch64_Color.png");
                SearchResultItemsSource = new ObservableCollection<VmSearchResultTabItem>();
                CategoryItemRectWidth = _CategoryColumnDefaultWidth * 0.8;
                SeverityItemRectWidth = _SeverityColumnDefaultWidth * 0.8;
                // The grid's ItemsSource binds by path, so it can be created before
                // FilterConditionListViewSource exists; the binding resolves once that property is
                // set.
                FilterConditionListView = _CreateFilterSettingListView();
                FilterConditionListViewSource = new ObservableCollection<AdvancedSearchFilterConditionBindData>();
                _InitializeCommandState();
                SearcingProgressVisibility = Visibility.Collapsed;
            }
        }

        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The cast to dynamic picks the _UpdateView overload from the accessor's runtime type.
            // An accessor type that has no matching overload fails at runtime with a binder
            // exception rather than at compile time.
            _UpdateView((dynamic)dda);
        }

        protected override string _GetBindingRootPath()
        {
            // Returns the name of the controller's AdvancedSearchWindow property. Binding paths
            // then take the form "<that name>.ListNoColumnName", resolved against the controller
            // set as DataContext.
            var context = _window.DataContext as VmViewController;
            return _GetPropertyName(() => context.AdvancedSearchWindow);
        }

        // ----------------------------------------------------------
        // パブリック プロパティ関連
        // ----------------------------------------------------------

        public override void UpdateUILanguage()
        {
            // Column headers bind to these name properties by path, so reassigning them relabels
            // the filter grid without rebuilding it.
            WindowTitle = Language.CAP_ADSEARCH_WINDOW_TITLE;

            ListNoColumnName = Language.CAP_LISTVIEW_COLUMN_NUMBER;
            EnableColumnName = Language.CAP_LISTVIEW_COLUMN_ENABLE;
            HostNameColumnName = Language.CAP_LISTVIEW_COLUMN_HOSTNAME;
            ProcessNameColumnName = Language.CAP_LISTVIEW_COLUMN_PROCESSNAME;
            ProcessIdColumnName = Language.CAP_LISTVIEW_COLUMN_PROCESSID;
            DateTimeColumnName = Language.CAP_LISTVIEW_COLUMN_DATETIME_FORMAT;
            CallerPathColumnName = Language.CAP_LISTVIEW_COLUMN_CALLERPATH;
            CategoryColumnName = Language.CAP_LISTVIEW_COLUMN_CATEGORY;
            SeverityColumnName = Language.CAP_LISTVIEW_COLUMN_SEVERITY;
            MessageColumnName = Language.CAP_LISTVIEW_COLUMN_MESSAGE;
            SearchResultItemsSource.ToList().ForEach(item => item.UpdateUILanguage());
        }

        /// <summary>
        /// ViewModel更新 エラー情報データ
        /// </summary>
        /// <param name="dda">エラー情報データアクセッサ</param>
        private void _UpdateView(ErrorInfoDataAccessor dda)
        {
            var data = dda.GetData();
            // Error data carries a destination class name; only errors addressed to
            // "VmAdvancedSearchWindow" are shown here, and all others are ignored.
            if (!GetType().Name.Equals(data.Destination))
            {
                return;
            }
            VmViewDefinitions.ShowErrorMessage(_window, data.ErrorLevel, data.ErrorMessage);
        }

        /// <summary>
        /// ViewModel更新 フィルタリングマッチング条件データ
        /// </summary>
        /// <param name="dda">マッチング条件データアクセッサ</param>
        private void _UpdateView(MatchingConditionDataAccessor dda)
        {
            var domaindatalist = dda.GetAll();
            // A new collection is assigned instead of clearing the old one, so anything bound to
            // the property sees a change notification for the replacement.
            FilteringConditionListSource = new ObservableCollection<MatchingConditionData>();
            domaindatalist.ForEach(item => FilteringConditionListSource.Add(item));
        }

        /// <summary>
        /// ViewModel更新 フィルタリングマッチング条件選択インデックスデータアクセッサ
        /// </summary>
        /// <param name="dda">フィルタ条件データアクセッサ</param>
        private void _UpdateView(FilterAdvancedSearchMatchingDataAccessor dda)
        {
            var domaindata = dda.GetData();
            // First throws when no loaded matching condition equals the domain's value. This
            // update therefore needs MatchingConditionDataAccessor to have filled the list
            // beforehand.
            FilterConditionSelectedItem = FilteringConditionListSource.First(f => f.Condition == domaindata.MatchingCondition);
        }

        /// <summary>
        /// ViewModel更新 トークンデータアクセッサ
        /// </summary>
        /// <param name="dda">トークンデータアクセッサ</param>
        private void _UpdateView(AdvancedSearchTokenDataAccessor dda)
        {
            var domaindata = dda.GetData();
            // These characters are only stored here; they are read again when a search starts.
            OrSeparatorText = domaindata.OrSeparator;
            AndSeparatorText = domaindata.AndSeparator;
            WildcardText = domaindata.WildCard;
        }

        /// <summary>
        /// ViewModel更新 フィルタ条件データアクセッサ
        /// </summary>
        /// <param name="dda">フィルタ条件データアクセッサ</param>
        private void _UpdateView(FilterAdvancedSearchConditionDataAccessor dda)
        {
            var domaindatalist = dda.GetAll();
            // The first update creates one bind row per domain item. Later updates only refresh
            // rows matched by ListNo, so the number of rows is fixed by the first load, and an
            // unknown ListNo makes First throw.
            if (FilterConditionListViewSource.Count == 0)
            {
                domaindatalist.ForEach(src => FilterConditionListViewSource.Add(new AdvancedSearchFilterConditionBindData(src)));
            }
            else
            {
                domaindatalist.ForEach(src => FilterConditionListViewSource.First(f => f.ListNo == src.ListNo).SetData(src));
            }
        }

        /// <summary>
        /// ViewModel更新 列表示データアクセッサ
        /// </summary>
        /// <param name="dda">列表示データアクセッサ</param>
        private void _UpdateView(AdvancedSearchColumnVisibilityDataAccessor dda)
        {
            var domaindata = dda.GetData();
            // Each assignment goes through its visibility handler. For example,
            // HostNameColumnSelected = false sets the host column width to 0 and collapses that
            // column in every result tab.
            BookMarkColumnVisibility = domaindata.BookMarkColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            HostNameColumnVisibility = domaindata.HostNameColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            ProcessNameColumnVisibility = domaindata.ProcessNameColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            ProcessIdColumnVisibility = domaindata.ProcessIdColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            DateTimeColumnVisibility = domaindata.DateTimeColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            PathColumnVisibility = domaindata.CallerPathColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            CategoryColumnVisibility = domaindata.CategoryColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            SeverityColumnVisibility = domaindata.SeverityColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            MessageColumnVisibility = domaindata.MessageColumnSelected ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// ViewModel更新 検索結果データアクセッサ
        /// </summary>
        /// <param name="dda">検索結果データアクセッサ</param>
        private void _UpdateView(AdvancedSearchResultDataAccessor dda)
        {
            var domaindata = dda.GetData();
            // The result is added to the pane of the selected tab. MatchedLineCount rises by one
            // for each row that arrives, before the finished update sets the final count.
            var vmitem = SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == SearchResultItemsSourceSelectedItem.PaneNo);
            vmitem.ResultViewListSource.Add(domaindata);
            MatchedLineCount = vmitem.ResultViewListSource.Count;
        }

        /// <summary>
        /// ViewModel更新 検索進捗データアクセッサ
        /// </summary>
        /// <param name="dda">検索進捗データアクセッサ</param>
        private void _UpdateView(AdvancedSearchProgressDataAccessor dda)
        {
            var domaindata = dda.GetData();
            // The initial progress update resets the bar to 0 and empties the target pane, so a
            // repeated search does not add to old results. Any later update copies Progress as it
            // is.
            if (domaindata.IsInit)
            {
                SearchingProgressValue = 0;
                var vmitem = SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == SelectedPaneNo);
                vmitem.ResultViewListSource.Clear();
            }
            else
            {
                // The value is copied without clamping; its range is whatever the progress bar's
                // bound maximum accepts.
                SearchingProgressValue = domaindata.Progress;
            }
        }

        /// <summary>
        /// ViewModel更新 検索完了データアクセッサ
        /// </summary>
        /// <param name="dda">検索完了データアクセッサ</param>
        private void _UpdateView(AdvancedSearchFinishedDataAccessor dda)
        {
            var domaindata = dda.GetData();
            var vmitem = SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == SearchResultItemsSourceSelectedItem.PaneNo);
            // FoundCount, not the pane's row count, sets both the displayed count and the flags; a
            // FoundCount of 0 leaves bookmark-all and save/clear disabled.
            MatchedLineCount = domaindata.FoundCount;
            _SetSearchedCommandState(domaindata.FoundCount);
            SearcingProgressVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// ViewModel更新 高度検索起動データアクセッサ
        /// </summary>
        /// <param name="dda">高度検索起動データアクセッサ</param>
        private void _UpdateView(AdvancedSearchLaunchDataAccessor dda)
        {
            // A launch request simply opens the window as a modal dialog, using the same path as
            // the open command.
            _WindowOpenCommandHandler(null);
        }

        /// <summary>
        /// ViewModel更新 検索ペイン削除データアクセッサ
        /// </summary>
        /// <param name="dda">検索ペイン削除データアクセッサ</param>
        private void _UpdateView(AdvancedSearchDeletePaneAccessor dda)
        {
            // The request is ignored when no tab carries the requested pane number.
            var data = dda.GetData();
            var vmitem = SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == data.PaneNo);
            if (vmitem != null)
            {
                // The selected pane number is read before Remove, so the comparison uses the
                // selection as it was before the tab disappeared.
                var selectedpaneno = SearchResultItemsSourceSelectedItem.PaneNo;
                SearchResultItemsSource.Remove(vmitem);
                if (selectedpaneno == vmitem.PaneNo)
                {
                    // If the removed tab was selected, the last remaining real tab is selected,
                    // which runs the selection handler. Last throws if only the ADDABLE tab is
                    // left.
                    var selectedItem = SearchResultItemsSource.Last(f => f.TabItemType != AdvancedSearchTabItemTypes.ADDABLE);
                    SearchResultItemsSourceSelectedItem = selectedItem;
                }
                // The ADDABLE tab stays usable while the total tab count, which includes the
                // ADDABLE tab itself, is below MAX_TABITEM_NUM.
                SearchResultItemsSource.First(f => f.TabItemType == AdvancedSearchTabItemTypes.ADDABLE).IsItemEnabled = SearchResultItemsSource.Count < ConstDefinitions.MAX_TABITEM_NUM;
            }
        }

        /// <summary>
        /// ViewModel更新 検索ペインデータアクセッサ
        /// </summary>
        /// <param name="dda">検索ペインデータアクセッサ</param>
        private void _UpdateView(AdvancedSearchPaneDataAccessor dda)
        {
            // Missing panes are inserted at their position in the domain list. seqno counts every
            // domain item, existing or new, so with domain panes [1, 2] and tab 1 already present,
            // pane 2 goes in at index 1. Each insertion selects the new tab, which runs the
            // selection handler for it.
            var domaindatalist = dda.GetAll();
            var seqno = 0;
            domaindatalist.ForEach(item =>
            {
                if (SearchResultItemsSource.FirstOrDefault(f => f.PaneNo == item.PaneNo) == null)
                {
                    var resulttabitem = new VmSearchResultTabItem(_window.Resources, item.SearchTabItemType, item.PaneNo, item.HeaderName);
                    SearchResultItemsSource.Insert(seqno, resulttabitem);
                    SearchResultItemsSourceSelectedItem = resulttabitem;
                }
                seqno++;
            });

            // After all insertions the BUILTIN tab is selected, so the selection ends on it
            // whichever tab was inserted last.
            SearchResultItemsSourceSelectedItem = SearchResultItemsSource.First(f => f.TabItemType == AdvancedSearchTabItemTypes.BUILTIN);
            SearchResultItemsSource.First(f => f.TabItemType == AdvancedSearchTabItemTypes.ADDABLE).IsItemEnabled = SearchResultItemsSource.Count < ConstDefinitions.MAX_TABITEM_NUM;
        }

        /// <summary>
        /// ViewModel更新 新しい検索ペインが追加されたデータアクセッサ
        /// </summary>
        /// <param name="dda">新しい検索ペインが追加されたデータアクセッサ</param>
        private void _UpdateView(AdvancedSearchAddedPaneAccessor dda)
        {
            // The new tab is inserted before the first tab with a higher PaneNo; drawcounter - 1
            // always equals i at that point. With tabs 1 and 3 and new pane 2, it is inserted at
            // index 1. If no tab has a higher number, nothing is inserted.
            var domaindata = dda.GetData();
            var drawcounter = 0;
            for (var i = 0; i < SearchResultItemsSource.Count; i++)
            {
                drawcounter = i + 1;
                if (SearchResultItemsSource[i].PaneNo > domaindata.PaneNo)
                {
                    var resulttabitem = new VmSearchResultTabItem(_window.Resources, domaindata.SearchTabItemType, domaindata.PaneNo, domaindata.HeaderName);
                    SearchResultItemsSource.Insert(drawcounter - 1, resulttabitem);
                    // A new tab copies the window's current column visibility, because the
                    // visibility handlers only update tabs that already exist.
                    _SetFilterColumnVisibility(resulttabitem);
                    break;
                }
            }
            SearchResultItemsSource.First(f => f.TabItemType == AdvancedSearchTabItemTypes.ADDABLE).IsItemEnabled = SearchResultItemsSource.Count < ConstDefinitions.MAX_TABITEM_NUM;
            // Every tab's captions are refreshed, so the new tab's text matches the current
            // language.
            SearchResultItemsSource.ToList().ForEach(item => item.UpdateUILanguage());
        }

        // ----------------------------------------------------------
        // プライベート メソッド関連
        // ----------------------------------------------------------

        private void _OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Once the main window is gone, closing goes ahead. Otherwise closing is cancelled and
            // the window is hidden, so the same Window instance can be shown again by the open
            // command.
            if (Application.Current.MainWindow == null) return; //メインウィンドウが終了している場合
            e.Cancel = true;
            (sender as Window).Hide();
        }

        private ObservableCollection<FilterMatchingCondition> _CreateFilteringConditionListSource()
        {
            var values = new ObservableCollection<FilterMatchingCondition>();
            // Enum.GetValues returns an array typed as the enum, so the cast yields every defined
            // FilterMatchingCondition value in declaration order.
            var conditions = Enum.GetValues(typeof(FilterMatchingCondition)) as FilterMatchingCondition[];
            if (conditions != null)
            {
                Array.ForEach(conditions, value => values.Add(value));
            }
            return values;
        }

        /// <summary>
        /// Builds the filter-condition grid in code. Headers and column visibility bind to this
        /// view model through the root path, while cell values bind to row properties without a
        /// prefix, because each row is the cell's DataContext.
        /// </summary>
        private ListView _CreateFilterSettingListView()
        {
            var view = new ListView();
            view.View = new GridView();
            // Recycling virtualization works only when CanContentScroll is true, which switches
            // scrolling to whole items instead of pixels.
            VirtualizingPanel.SetIsVirtualizing(view, true);
            VirtualizingPanel.SetVirtualizationMode(view, VirtualizationMode.Recycling);
            ScrollViewer.SetCanContentScroll(view, true);

            // This instance is used only inside _GetPropertyName lambdas to obtain row property
            // names such as "ListNo"; its values are never read.
            var bdmember = new FilterVisibilityConditionData();

            var binding = _GetBindingRootPath() + ".";
            var gridView = view.View as GridView;
            // The list-number column gets null for its visibility binding and the enable column is
            // not kept in a field. Neither has a visibility binding, and the enable column cannot
            // be resized by the handlers.
            _listnoColumn = ViewHelper.CreateSimpleGridViewColumn(binding + _GetPropertyName(() => ListNoColumnName), _GetPropertyName(() => bdmember.ListNo), null);
            gridView.Columns.Add(_listnoColumn);
            gridView.Columns.Add(ViewHelper.CreateCheckBoxGridViewColumn(binding + _GetPropertyName(() => EnableColumnName), null, _GetPropertyName(() => bdmember.FilterEnable)));
            _hostnameColumn = ViewHelper.CreateTextBoxGridViewColumn(binding + _GetPropertyName(() => HostNameColumnName), binding + _GetPropertyName(() => HostNameColumnVisibility), _GetPropertyName(() => bdmember.FilterHostName), 24);
            gridView.Columns.Add(_hostnameColumn);
            _processnameColumn = ViewHelper.CreateTextBoxGridViewColumn(binding + _GetPropertyName(() => ProcessNameColumnName), binding + _GetPropertyName(() => ProcessNameColumnVisibility), _GetPropertyName(() => bdmember.FilterProcessName), 24);
            gridView.Columns.Add(_processnameColumn);
            _processidColumn = ViewHelper.CreateTextBoxGridViewColumn(binding + _GetPropertyName(() => ProcessIdColumnName), binding + _GetPropertyName(() => ProcessIdColumnVisibility), _GetPropertyName(() => bdmember.FilterProcessId), 24);
            gridView.Columns.Add(_processidColumn);
            // The date-time column takes two sets of six property names, year down to second, for
            // the lower and upper bounds of the range.
            _datetimeColumn = ViewHelper.CreateDateTimeGridViewColumn(
                                    binding + _GetPropertyName(() => DateTimeColumnName),
                                    binding + _GetPropertyName(() => DateTimeColumnVisibility),
                                    new string[] {
                                            _GetPropertyName(() => bdmember.FilterFromYear),
                                            _GetPropertyName(() => bdmember.FilterFromMonth),
                                            _GetPropertyName(() => bdmember.FilterFromDay),
                                            _GetPropertyName(() => bdmember.FilterFromHour),
                                            _GetPropertyName(() => bdmember.FilterFromMinutes),
                                            _GetPropertyName(() => bdmember.FilterFromSecond)
                                    },
                                    new string[] {
                                            _GetPropertyName(() => bdmember.FilterToYear),
                                            _GetPropertyName(() => bdmember.FilterToMonth),
                                            _GetPropertyName(() => bdmember.FilterToDay),
                                            _GetPropertyName(() => bdmember.FilterToHour),
                                            _GetPropertyName(() => bdmember.FilterToMinutes),
                                            _GetPropertyName(() => bdmember.FilterToSecond)
                                    }

                                );
            gridView.Columns.Add(_datetimeColumn);
            _callerpathColumn = ViewHelper.CreateTextBoxGridViewColumn(binding + _GetPropertyName(() => CallerPathColumnName), binding + _GetPropertyName(() => PathColumnVisibility), _GetPropertyName(() => bdmember.FilterPath), 24);
            gridView.Columns.Add(_callerpathColumn);
            // The combo-box columns bind their item lists to the plural row properties and their
            // selection to the singular ones. They are sized with the item widths set in Startup.
            _categoryColumn = ViewHelper.CreateComboBoxGridViewColumn(
                                binding + _GetPropertyName(() => CategoryColumnName),
                                binding + _GetPropertyName(() => CategoryColumnVisibility),
                                _GetPropertyName(() => bdmember.FilterCategories),
                                _GetPropertyName(() => bdmember.FilterCategory),
                                CategoryItemRectWidth);
            gridView.Columns.Add(_categoryColumn);
            _severityColumn = ViewHelper.CreateComboBoxGridViewColumn(
                                binding + _GetPropertyName(() => SeverityColumnName),
                                binding + _GetPropertyName(() => SeverityColumnVisibility),
                                _GetPropertyName(() => bdmember.FilterSeverities),
                                _GetPropertyName(() => bdmember.FilterSeverity),
                                SeverityItemRectWidth);
            gridView.Columns.Add(_severityColumn);
            _messageColumn = ViewHelper.CreateTextBoxGridViewColumn(binding + _GetPropertyName(() => MessageColumnName), binding + _GetPropertyName(() => MessageColumnVisibility), _GetPropertyName(() => bdmember.FilterMessage), 24);
            gridView.Columns.Add(_messageColumn);

            // リストソース
            var bindStringList = binding + _GetPropertyName(() => FilterConditionListViewSource);
            // The path is resolved against whatever DataContext the ListView inherits from the
            // place it is put in the window.
            view.SetBinding(ItemsControl.ItemsSourceProperty, bindStringList);
            return view;
        }

        /// <summary>
        /// Keeps a most-recent-first list without duplicates. Adding "c" to ["a","b"] appends "" to
        /// get ["a","b",""], shifts right to ["a","a","b"], and writes slot 0 to get ["c","a","b"].
        /// At 20 entries nothing is appended, so the oldest entry is dropped. A search already in
        /// the list is left where it is.
        /// </summary>
        private void _AddSearchStringHistoryList(String search, ObservableCollection<String> list)
        {
            if (!list.Contains(search))
            {
                var listcount = list.Count;
                if (listcount < _MAX_SEARCH_HISTORY_NUM)
                {
                    // With an empty list this adds one slot, the shift loop runs zero times, and
                    // the search becomes the only entry.
                    list.Add(string.Empty);
                    listcount = list.Count;
                }
                for (int i = 1; i < listcount; i++)
                {
                    list[listcount - i] = list[listcount - i - 1];
                }
                list[0] = search;
            }
        }

        /// <summary>
        /// Copies the window-level visibility of every column into one tab, including the bookmark
        /// column, which has no filter-grid counterpart.
        /// </summary>
        private void _SetFilterColumnVisibility(VmSearchResultTabItem item)
        {
            item.BookMarkColumnVisibility = BookMarkColumnVisibility;
            item.HostNameColumnVisibility = HostNameColumnVisibility;
            item.ProcessNameColumnVisibility = ProcessNameColumnVisibility;
            item.ProcessIdColumnVisibility = ProcessIdColumnVisibility;
            item.DateTimeColumnVisibility = DateTimeColumnVisibility;
            item.PathColumnVisibility = PathColumnVisibility;
            item.CategoryColumnVisibility = CategoryColumnVisibility;
            item.SeverityColumnVisibility = SeverityColumnVisibility;
            item.MessageColumnVisibility = MessageColumnVisibility;
        }

        /// <summary>
        /// The foreach casts each bind row to IFilterConditionData, and SetData copies it into a
        /// fresh FilterAdvancedSearchConditionData. The returned list shares no row objects with
        /// the grid.
        /// </summary>
        private ObservableCollection<FilterAdvancedSearchConditionData> _CreateConditionDataFromBindData(ObservableCollection<AdvancedSearchFilterConditionBindData> listviewsource)
        {
            var list = new ObservableCollection<FilterAdvancedSearchConditionData>();
            foreach (IFilterConditionData item in listviewsource)
            {
                IFilterConditionData data = new FilterAdvancedSearchConditionData();
                data.SetData(item);
                list.Add(data as FilterAdvancedSearchConditionData);
            }
            return list;
        }

        /// <summary>
        /// Valid only if at least one enabled row has at least one non-empty field. Category and
        /// Severity also count only when they differ from the NON constants, so an enabled row
        /// whose only value is LOGGING_CATEGORY_NON fails, and so does having no enabled rows at
        /// all.
        /// </summary>
        private Boolean _CheckSearchCondition()
        {
            var check = false;
            // Filtering on FilterEnable first means text in disabled rows never makes the
            // condition valid.
            var checklist = FilterConditionListViewSource.ToList().FindAll(match => match.FilterEnable == true);
            if (checklist.Count == 0)
            {
                return false;
            }
            else
            {
                checklist.ForEach(item =>
                {
                    check |= !string.IsNullOrEmpty(item.FilterHostName);
                    check |= !string.IsNullOrEmpty(item.FilterProcessName);
                    check |= !string.IsNullOrEmpty(item.FilterProcessId);
                    check |= !string.IsNullOrEmpty(item.FilterFromYear);
                    check |= !string.IsNullOrEmpty(item.FilterFromMonth);
                    check |= !string.IsNullOrEmpty(item.FilterFromDay);
                    check |= !string.IsNullOrEmpty(item.FilterFromHour);
                    check |= !string.IsNullOrEmpty(item.FilterFromMinutes);
                    check |= !string.IsNullOrEmpty(item.FilterFromSecond);
                    check |= !string.IsNullOrEmpty(item.FilterToYear);
                    check |= !string.IsNullOrEmpty(item.FilterToMonth);
                    check |= !string.IsNullOrEmpty(item.FilterToDay);
                    check |= !string.IsNullOrEmpty(item.FilterToHour);
                    check |= !string.IsNullOrEmpty(item.FilterToMinutes);
                    check |= !string.IsNullOrEmpty(item.FilterToSecond);
                    check |= !string.IsNullOrEmpty(item.FilterPath);
                    check |= !string.IsNullOrEmpty(item.FilterMessage);
                    check |= !string.IsNullOrEmpty(item.FilterCategory) && (item.FilterCategory != ConstDefinitions.LOGGING_CATEGORY_NON);
                    check |= !string.IsNullOrEmpty(item.FilterSeverity) && (item.FilterSeverity != ConstDefinitions.LOGGING_SEVERITY_NON);
                });
                return check;
            }
        }

        /// <summary>
        /// Initial state before any search: starting, options and closing are allowed, but with no
        /// results yet, bookmarking and save/clear are off. SearchResultItemsEnabled is not set
        /// here.
        /// </summary>
        private void _InitializeCommandState()
        {
            OptionSettingEnabled = true;
            BookmarkAllCommandEnabled = false;
            SearchStopCommandEnabled = false;
            SearchStartCommandEnabled = true;
            ResultViewSaveClearEnabled = false;
            WindowCloseCommandEnabled = true;
        }

        /// <summary>
        /// While a search runs, only Stop stays enabled. Tab switching is also disabled, because
        /// result rows are added to the currently selected pane.
        /// </summary>
        private void _SetSearchingCommandState()
        {
            OptionSettingEnabled = false;
            BookmarkAllCommandEnabled = false;
            SearchStopCommandEnabled = true;
            SearchStartCommandEnabled = false;
            ResultViewSaveClearEnabled = false;
            WindowCloseCommandEnabled = false;
            SearchResultItemsEnabled = false;
        }

        /// <summary>
        /// Ends the searching state and unlocks tab switching; the result-dependent commands depend
        /// on the row count given.
        /// </summary>
        private void _SetSearchedCommandState(int listnum)
        {
            OptionSettingEnabled = true;
            SearchStopCommandEnabled = false;
            SearchStartCommandEnabled = true;
            WindowCloseCommandEnabled = true;
            SearchResultItemsEnabled = true;
            // Any positive count enables both result commands, and 0 disables them, for example
            // right after a clear.
            BookmarkAllCommandEnabled = (listnum > 0) ? true : false;
            ResultViewSaveClearEnabled = (listnum > 0) ? true : false;
        }
    }
}
