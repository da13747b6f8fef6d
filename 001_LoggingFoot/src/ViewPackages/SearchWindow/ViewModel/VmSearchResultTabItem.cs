/*
 * Backs a single search-result tab: it builds a grid-style ListView in code, hosts it in the tab's
 * view, and exposes the header texts, visibilities, widths, rows, selection and row style that the
 * columns and list bind to by name. Only the four-argument constructor creates the view, the list,
 * the nine columns and the row collection, so most members assume it has run. Domain updates
 * arrive through _UpdateDomainData and are routed by accessor type, either to column visibility
 * and width or to the row style. Row selection, pane deletion and pane addition send parameter
 * objects to the shared LoggingDataSearcher service.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Param;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages.AppUtility;
using LoggingFoot.ViewPackages.Base;
using LoggingFoot.ViewPackages.Customs;
using LoggingFoot.ViewPackages.SearchWindow.View;

namespace LoggingFoot.ViewPackages.SearchWindow.ViewModel
{
    public class VmSearchResultTabItem : ViewModelBase, IChildViewModel
    {

        #region ### プロパティ（有効アイテム全般） ###

        // 一応、依存注入的に振舞うことを期待して設けておく
        private ResourceDictionary _styleList { get; set; }

        // カラム表示の遷移を可能とするための作業用プロパティ
        private GridViewColumn _bookmarkColumn { get; set; }
        /// <summary>
        /// The column fields stay null until _CreateResultListView assigns them. After that, the
        /// matching Width properties read ActualWidth from them and write Width to them, so these
        /// fields are the only link between the view model and the live columns.
        /// </summary>
        private GridViewColumn _hostnameColumn { get; set; }
        private GridViewColumn _processnameColumn { get; set; }
        private GridViewColumn _processidColumn { get; set; }
        private GridViewColumn _datetimeColumn { get; set; }
        private GridViewColumn _callerpathColumn { get; set; }
        private GridViewColumn _categoryColumn { get; set; }
        private GridViewColumn _SeverityColumn { get; set; }
        private GridViewColumn _messageColumn { get; set; }

        // 最大判別ログ件数
        private int _MaxDisplayedLines { get; set; }

        // オートスクロールの有効・無効
        private bool _AutoScrollEnabled { get; set; }

        // このViewModelがHoldしている検索結果ペインのコレクションにより構成されたTabControl
        public VwSearchResultTabItem SearchResultTabItemContent
        {
            // This holds the view object that the full constructor creates with this instance and
            // the pane number, and the ListView is added to its Children.
            get => GetPropertyData(() => SearchResultTabItemContent);
            set => SetPropertyData(value, () => SearchResultTabItemContent);
        }

        // タブ・アイテム形式
        public EnumDefinitions.AdvancedSearchTabItemTypes TabItemType
        {
            get => GetPropertyData(() => TabItemType);
            set => SetPropertyData(value, () => TabItemType);
        }

        // タブ・アイテムのヘッダー名
        public string HeaderName
        {
            get => GetPropertyData(() => HeaderName);
            set => SetPropertyData(value, () => HeaderName);
        }

        // 検索ペインのペイン番号
        public int PaneNo
        {
            get => GetPropertyData(() => PaneNo);
            set => SetPropertyData(value, () => PaneNo);
        }

        // タブが有効か否かのフラグ
        public bool IsItemEnabled
        {
            get => GetPropertyData(() => IsItemEnabled);
            set => SetPropertyData(value, () => IsItemEnabled);
        }

        // 検索結果表示用リストビュー
        public ListView ResultViewList
        {
            get => GetPropertyData(() => ResultViewList);
            set => SetPropertyData(value, () => ResultViewList);
        }

        // 検索結果表示用リストビューのソース
        public ObservableCollection<LoggingViewData> ResultViewListSource
        {
            get => GetPropertyData(() => ResultViewListSource);
            set => SetPropertyData(value, () => ResultViewListSource);
        }

        // リストビューで選択された項目
        public LoggingViewData ResultViewListSelectedItem
        {
            get => GetPropertyData(() => ResultViewListSelectedItem);
            // The setter callback runs as part of the assignment, so the WPF SelectedItem binding
            // also drives the domain notification in SetterOnResultViewListSelectedItem.
            set => SetPropertyData(value, () => ResultViewListSelectedItem, SetterOnResultViewListSelectedItem);
        }

        // リストビューで選択された複数の項目
        public System.Collections.IList ResultViewListSelectedItems
        {
            // This reads the live selection from the ListView that the full constructor builds.
            get => ResultViewList.SelectedItems;
        }

        // リストビューのコレクション内要素が選択されているか否かのフラグ
        public bool IsResultViewListSelected
        {
            // Both conditions must hold: with an empty source or a null selection this is false.
            // Because ResultViewListSource is dereferenced directly, reading this needs the full
            // constructor to have created the collection.
            get => (ResultViewListSource.Count > 0) && (ResultViewListSelectedItem != null);
        }

        // リストビューで選択されたアイテムの背景色
        public Style LoggingViewListStyle
        {
            get => GetPropertyData(() => LoggingViewListStyle);
            set => SetPropertyData(value, () => LoggingViewListStyle);
        }

        // 個々のカラムの表示/非表示
        public string BookMarkColumnName
        {
            get => GetPropertyData(() => BookMarkColumnName);
            set => SetPropertyData(value, () => BookMarkColumnName);
        }
        /// <summary>
        /// Each Visibility property carries a setter callback that converts the visibility into a
        /// width. GridView columns have no Visibility of their own, so a hidden column is shown as
        /// a zero-width column.
        /// </summary>
        public Visibility BookMarkColumnVisibility
        {
            get => GetPropertyData(() => BookMarkColumnVisibility);
            set => SetPropertyData(value, () => BookMarkColumnVisibility, SetterOnBookMarkColumnVisibility);
        }
        /// <summary>
        /// The getter returns the laid-out ActualWidth, while the setter writes the requested
        /// Width. A value read straight after a write can differ until WPF runs layout. The getter
        /// dereferences the column without a check, so it needs the columns to exist, while the
        /// setter silently skips a null column.
        /// </summary>
        public double BookMarkColumnWidth
        {
            get { return _bookmarkColumn.ActualWidth; }
            set { if (_bookmarkColumn != null) { _bookmarkColumn.Width = value; } }
        }
        public string HostNameColumnName
        {
            get => GetPropertyData(() => HostNameColumnName);
            set => SetPropertyData(value, () => HostNameColumnName);
        }
        public Visibility HostNameColumnVisibility
        {
            get => GetPropertyData(() => HostNameColumnVisibility);
            set => SetPropertyData(value, () => HostNameColumnVisibility, SetterOnHostNameColumnVisibility);
        }
        public double HostNameColumnWidth
        {
            get { return _hostnameColumn.ActualWidth; }
            set { if (_hostnameColumn != null) { _hostnameColumn.Width = value; } }
        }
        public string ProcessNameColumnName
        {
            get => GetPropertyData(() => ProcessNameColumnName);
            set => SetPropertyData(value, () => ProcessNameColumnName);
        }
        public Visibility ProcessNameColumnVisibility
        {
            get => GetPropertyData(() => ProcessNameColumnVisibility);
            set => SetPropertyData(value, () => ProcessNameColumnVisibility, SetterOnProcessNameColumnVisibility);
        }
        public double ProcessNameColumnWidth
        {
            get { return _processnameColumn.ActualWidth; }
            set { if (_processnameColumn != null) { _processnameColumn.Width = value; } }
        }
        public string ProcessIdColumnName
        {
            get => GetPropertyData(() => ProcessIdColumnName);
            set => SetPropertyData(value, () => ProcessIdColumnName);
        }
        public Visibility ProcessIdColumnVisibility
        {
            get => GetPropertyData(() => ProcessIdColumnVisibility);
            set => SetPropertyData(value, () => ProcessIdColumnVisibility, SetterOnProcessIdColumnVisibility);
        }
        public double ProcessIdColumnWidth
        {
            get { return _processidColumn.ActualWidth; }
            set { if (_processidColumn != null) { _processidColumn.Width = value; } }
        }
        public string DateTimeColumnName
        {
            get => GetPropertyData(() => DateTimeColumnName);
            set => SetPropertyData(value, () => DateTimeColumnName);
        }
        public Visibility DateTimeColumnVisibility
        {
            get => GetPropertyData(() => DateTimeColumnVisibility);
            set => SetPropertyData(value, () => DateTimeColumnVisibility, SetterOnDateTimeColumnVisibility);
        }
        public double DateTimeColumnWidth
        {
            get { return _datetimeColumn.ActualWidth; }
            set { if (_datetimeColumn != null) { _datetimeColumn.Width = value; } }
        }
        public string PathColumnName
        {
            get => GetPropertyData(() => PathColumnName);
            set => SetPropertyData(value, () => PathColumnName);
        }
        public Visibility PathColumnVisibility
        {
            get => GetPropertyData(() => PathColumnVisibility);
            set => SetPropertyData(value, () => PathColumnVisibility, SetterOnPathColumnVisibility);
        }
        public double PathColumnWidth
        {
            get { return _callerpathColumn.ActualWidth; }
            set { if (_callerpathColumn != null) { _callerpathColumn.Width = value; } }
        }
        public string CategoryColumnName
        {
            get => GetPropertyData(() => CategoryColumnName);
            set => SetPropertyData(value, () => CategoryColumnName);
        }
        public Visibility CategoryColumnVisibility
        {
            get => GetPropertyData(() => CategoryColumnVisibility);
            set => SetPropertyData(value, () => CategoryColumnVisibility, SetterOnCategoryColumnVisibility);
        }
        public double CategoryColumnWidth
        {
            get { return _categoryColumn.ActualWidth; }
            set { if (_categoryColumn != null) { _categoryColumn.Width = value; } }
        }
        public string SeverityColumnName
        {
            get => GetPropertyData(() => SeverityColumnName);
            set => SetPropertyData(value, () => SeverityColumnName);
        }
        public Visibility SeverityColumnVisibility
        {
            get => GetPropertyData(() => SeverityColumnVisibility);
            set => SetPropertyData(value, () => SeverityColumnVisibility, SetterOnSeverityColumnVisibility);
        }
        public double SeverityColumnWidth
        {
            get { return _SeverityColumn.ActualWidth; }
            set { if (_SeverityColumn != null) { _SeverityColumn.Width = value; } }
        }
        public string MessageColumnName
        {
            get => GetPropertyData(() => MessageColumnName);
            set => SetPropertyData(value, () => MessageColumnName);
        }
        public Visibility MessageColumnVisibility
        {
            get => GetPropertyData(() => MessageColumnVisibility);
            set => SetPropertyData(value, () => MessageColumnVisibility, SetterOnMessageColumnVisibility);
        }
        public double MessageColumnWidth
        {
            get { return _messageColumn.ActualWidth; }
            set { if (_messageColumn != null) { _messageColumn.Width = value; } }
        }

        // 各プロパティのSetter処理
        private void SetterOnResultViewListSelectedItem(LoggingViewData value)
        {
            // A null selection, as when the list is cleared or the selection is removed, returns
            // early, so deselecting sends nothing to the searcher.
            if (value == null)
            {
                return;
            }
            // The selected row is wrapped in a parameter object and handed to the shared searcher
            // service; that service decides what a selection triggers.
            var param = new AdvancedSearchResultListViewSelectedParam(value);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);
        }
        private void SetterOnBookMarkColumnVisibility(Visibility value)
        {
            // Any value other than Visible gives width 0. For example, Collapsed gives 0, and
            // Visible restores the default 36.0, not whatever width the user had dragged the
            // column to.
            BookMarkColumnWidth = value == Visibility.Visible ? _BookMarkColumnDefaultWidth : 0;
        }
        private void SetterOnHostNameColumnVisibility(Visibility value)
        {
            HostNameColumnWidth = value == Visibility.Visible ? _HostNameColumnDefaultWidth : 0;
        }
        private void SetterOnProcessNameColumnVisibility(Visibility value)
        {
            ProcessNameColumnWidth = value == Visibility.Visible ? _ProcessNameColumnDefaultWidth : 0;
        }
        private void SetterOnProcessIdColumnVisibility(Visibility value)
        {
            ProcessIdColumnWidth = value == Visibility.Visible ? _ProcessIdColumnDefaultWidth : 0;
        }
        private void SetterOnDateTimeColumnVisibility(Visibility value)
        {
            DateTimeColumnWidth = value == Visibility.Visible ? _DateTimeColumnDefaultWidth : 0;
        }
        private void SetterOnPathColumnVisibility(Visibility value)
        {
            PathColumnWidth = value == Visibility.Visible ? _PathColumnDefaultWidth : 0;
        }
        private void SetterOnCategoryColumnVisibility(Visibility value)
        {
            CategoryColumnWidth = value == Visibility.Visible ? _CategoryColumnDefaultWidth : 0;
        }
        private void SetterOnSeverityColumnVisibility(Visibility value)
        {
            SeverityColumnWidth = value == Visibility.Visible ? _SeverityColumnDefaultWidth : 0;
        }
        private void SetterOnMessageColumnVisibility(Visibility value)
        {
            MessageColumnWidth = value == Visibility.Visible ? _MessageColumnDefaultWidth : 0;
        }

        #endregion


        #region ### コマンド ###

        public ICommand TabItemDeleteCommandRegister
        {
            // A new CommandHandler is created on each read of the property, and null is passed as
            // its second argument.
            get => new CommandHandler(TabItemDeleteCommandHandler, null);
        }
        private void TabItemDeleteCommandHandler(object parameter)
        {
            // The request carries this tab's PaneNo, so the searcher service can tell which pane
            // to remove. The view model does not remove itself.
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new AdvancedSearchDeletePaneParam(PaneNo));
        }

        public ICommand TabItemAdditionCommandRegister
        {
            get => new CommandHandler(TabItemAdditionCommandHandler, null);
        }
        private void TabItemAdditionCommandHandler(object parameter)
        {
            // Adding a pane needs no pane number; the parameter object is sent with no data from
            // this tab.
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new AdvancedSearchAdditionPaneParam());
        }

        #endregion


        #region ### 個別対応 ###

        // 各カラムの既定幅
        private readonly double _BookMarkColumnDefaultWidth = 36.0;
        /// <summary>
        /// These defaults are used both at construction and whenever a column is made visible
        /// again. With all nine columns visible, the widths add up to 36 + 128 + 128 + 48 + 168 +
        /// 128 + 92 + 92 + 384 = 1204 device-independent units.
        /// </summary>
        private readonly double _HostNameColumnDefaultWidth = 128.0;
        private readonly double _ProcessNameColumnDefaultWidth = 128.0;
        private readonly double _ProcessIdColumnDefaultWidth = 48.0;
        private readonly double _DateTimeColumnDefaultWidth = 168.0;
        private readonly double _PathColumnDefaultWidth = 128.0;
        private readonly double _CategoryColumnDefaultWidth = 92.0;
        private readonly double _SeverityColumnDefaultWidth = 92.0;
        private readonly double _MessageColumnDefaultWidth = 384.0;

        #endregion


        #region ### 初期化 ###

        /// <summary>
        /// The parameterless constructor leaves the view, list, columns and row collection unset,
        /// so members that dereference them cannot be used on such an instance.
        /// </summary>
        public VmSearchResultTabItem()
        {
        }

        public VmSearchResultTabItem(ResourceDictionary stylelist, EnumDefinitions.AdvancedSearchTabItemTypes type, int no, string name)
        {
            // PaneNo and TabItemType are set before the view is created, and the pane number is
            // also passed to the view constructor.
            PaneNo = no;
            TabItemType = type;
            SearchResultTabItemContent = new VwSearchResultTabItem(this, no);
            HeaderName = name;
            // _styleList must be assigned before _CreateResultListView, because building the
            // bookmark column looks up the BOOKMARK_BUTTON_STYLE entry in it.
            _styleList = stylelist;
            ResultViewList = _CreateResultListView();
            // Adding the list to the view's children is what puts the generated grid on screen.
            SearchResultTabItemContent.Children.Add(ResultViewList);
            // The row collection is created after the ItemsSource binding is registered. The
            // binding is path-based, so it picks up the collection once the property is set and
            // notifies.
            ResultViewListSource = new ObservableCollection<LoggingViewData>();
            // Widths can only be applied here, after the columns exist; earlier, the width setters
            // would find null columns and do nothing.
            BookMarkColumnWidth = _BookMarkColumnDefaultWidth;
            HostNameColumnWidth = _HostNameColumnDefaultWidth;
            ProcessNameColumnWidth = _ProcessNameColumnDefaultWidth;
            ProcessIdColumnWidth = _ProcessIdColumnDefaultWidth;
            DateTimeColumnWidth = _DateTimeColumnDefaultWidth;
            PathColumnWidth = _PathColumnDefaultWidth;
            CategoryColumnWidth = _CategoryColumnDefaultWidth;
            SeverityColumnWidth = _SeverityColumnDefaultWidth;
            MessageColumnWidth = _MessageColumnDefaultWidth;
        }

        #endregion


        #region ### 定義済み関数 ###

        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // Casting to dynamic makes overload resolution happen at run time on the accessor's
            // actual type. A column visibility accessor reaches the first _UpdateView and a
            // selected-color accessor reaches the second. Any accessor passed here must match one
            // of these two overloads for the call to bind.
            _UpdateView(dda as dynamic);
        }
        public override void UpdateUILanguage()
        {
            // These texts feed the header bindings that _CreateResultListView registers for each
            // column, so calling this again after a language change relabels the headers in place.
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
        private void _UpdateView(AdvancedSearchColumnVisibilityDataAccessor dda)
        {
            // The result holds one selection flag per column, and each flag decides both the
            // column's visibility and its width.
            var cv =  dda.GetData();
            // A false flag maps to Collapsed rather than Hidden. Through the setter callbacks this
            // also sets the column width to 0.
            BookMarkColumnVisibility = cv.BookMarkColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            HostNameColumnVisibility = cv.HostNameColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            ProcessNameColumnVisibility = cv.ProcessNameColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            ProcessIdColumnVisibility = cv.ProcessIdColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            DateTimeColumnVisibility = cv.DateTimeColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            PathColumnVisibility = cv.CallerPathColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            CategoryColumnVisibility = cv.CategoryColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            SeverityColumnVisibility = cv.SeverityColumnSelected ? Visibility.Visible : Visibility.Collapsed;
            MessageColumnVisibility = cv.MessageColumnSelected ? Visibility.Visible : Visibility.Collapsed;            
            // These lines apply the same default-or-zero widths that the visibility callbacks
            // compute, and they set them directly whatever the callbacks did. For example,
            // CallerPathColumnSelected false gives PathColumnWidth 0, and true gives 128.0.
            BookMarkColumnWidth = cv.BookMarkColumnSelected ? _BookMarkColumnDefaultWidth : 0;
            HostNameColumnWidth = cv.HostNameColumnSelected ? _HostNameColumnDefaultWidth : 0;
            ProcessNameColumnWidth = cv.ProcessNameColumnSelected ? _ProcessNameColumnDefaultWidth : 0;
            ProcessIdColumnWidth = cv.ProcessIdColumnSelected ? _ProcessIdColumnDefaultWidth : 0;
            DateTimeColumnWidth = cv.DateTimeColumnSelected ? _DateTimeColumnDefaultWidth : 0;
            PathColumnWidth = cv.CallerPathColumnSelected ? _PathColumnDefaultWidth : 0;
            CategoryColumnWidth = cv.CategoryColumnSelected ? _CategoryColumnDefaultWidth : 0;
            SeverityColumnWidth = cv.SeverityColumnSelected ? _SeverityColumnDefaultWidth : 0;
            MessageColumnWidth = cv.MessageColumnSelected ? _MessageColumnDefaultWidth : 0;
        }
        private void _UpdateView(LoggingViewSelectedColorDataAccessor dda)
        {
            var cs = dda.GetData();
            // The background and border colors from the accessor become a new Style. Assigning it
            // updates the ItemContainerStyle binding, so every row container picks up the new
            // selection colors.
            LoggingViewListStyle = ViewHelper.CreateLoggingListViewStyle(cs.BackgroundColor, cs.BorderColor);
        }

        #endregion


        #region ### ローカル処理 ###

        /// <summary>
        /// The grid is built in code and not in XAML, with nine columns added in display order:
        /// bookmark, host name, process name, process id, date/time, caller path, category,
        /// severity and message.
        /// </summary>
        private ListView _CreateResultListView()
        {
            // リストビュー
            var lv = new ListView()
            {
                View = new GridView()
            };

            // プロパティ名の文字列を直接定義しまくるのを避けたい
            var member = new LoggingViewData();
            // Each path below is key followed by a property name from _GetPropertyName over a
            // property expression, not a string literal. The member instance only supplies
            // LoggingViewData property expressions for the cell bindings. Since key is empty, each
            // path is the bare view model property name.
            var key = string.Empty;
            var gv = (GridView)lv.View;
            // Each column gets three paths: its header text on this view model, the cell value on
            // a LoggingViewData row, and its visibility on this view model. The bookmark column
            // uses its own factory so that it can also take the button style.
            _bookmarkColumn = ViewHelper.CreateBookMarkGridViewColumn(
                 key + BindingBase._GetPropertyName(() => BookMarkColumnName)
                ,BindingBase._GetPropertyName(() => member.BookMark)
                ,_styleList["BOOKMARK_BUTTON_STYLE"] as Style
                ,key + BindingBase._GetPropertyName(() => BookMarkColumnVisibility)
                );
            // The order of the Columns.Add calls fixes the left-to-right order of the columns on
            // screen.
            gv.Columns.Add(_bookmarkColumn);
            _hostnameColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => HostNameColumnName)
                ,BindingBase._GetPropertyName(() => member.HostName)
                ,key + BindingBase._GetPropertyName(() => HostNameColumnVisibility)
                );
            gv.Columns.Add(_hostnameColumn);
            _processnameColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => ProcessNameColumnName)
                ,BindingBase._GetPropertyName(() => member.ProcessName)
                ,key + BindingBase._GetPropertyName(() => ProcessNameColumnVisibility)
                );
            gv.Columns.Add(_processnameColumn);
            _processidColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => ProcessIdColumnName)
                ,BindingBase._GetPropertyName(() => member.ProcessId)
                ,key + BindingBase._GetPropertyName(() => ProcessIdColumnVisibility)
                );
            gv.Columns.Add(_processidColumn);
            _datetimeColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => DateTimeColumnName)
                ,BindingBase._GetPropertyName(() => member.LoggingDateTime)
                ,key + BindingBase._GetPropertyName(() => DateTimeColumnVisibility)
                );
            gv.Columns.Add(_datetimeColumn);
            _callerpathColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => PathColumnName)
                ,BindingBase._GetPropertyName(() => member.CallerPath)
                ,key + BindingBase._GetPropertyName(() => PathColumnVisibility)
                );
            gv.Columns.Add(_callerpathColumn);
            _categoryColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => CategoryColumnName)
                ,BindingBase._GetPropertyName(() => member.LoggingCategory)
                ,key + BindingBase._GetPropertyName(() => CategoryColumnVisibility)
                );
            gv.Columns.Add(_categoryColumn);
            _SeverityColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => SeverityColumnName)
                ,BindingBase._GetPropertyName(() => member.LoggingSeverity)
                ,key + BindingBase._GetPropertyName(() => SeverityColumnVisibility)
                );
            gv.Columns.Add(_SeverityColumn);
            _messageColumn = ViewHelper.CreateSimpleGridViewColumn(
                 key + BindingBase._GetPropertyName(() => MessageColumnName)
                ,BindingBase._GetPropertyName(() => member.LoggingMessage)
                ,key + BindingBase._GetPropertyName(() => MessageColumnVisibility)
                );
            gv.Columns.Add(_messageColumn);

            // リストビューにバインディング登録
            var itemsSourcePath = key + BindingBase._GetPropertyName(() => ResultViewListSource);
            // SetBinding with only a path names no source, so WPF resolves ResultViewListSource
            // against the ListView's DataContext.
            lv.SetBinding(ListView.ItemsSourceProperty, itemsSourcePath);

            // リストビューで選択された行にバインディング登録
            var selectedItemPath = key + BindingBase._GetPropertyName(() => ResultViewListSelectedItem);
            // This binding is what routes user selection into ResultViewListSelectedItem and its
            // setter callback.
            lv.SetBinding(ListView.SelectedItemProperty, selectedItemPath);

            // リストビューで個々の行が持つスタイルにバインディング登録
            var itemStylePath = key + BindingBase._GetPropertyName(() => LoggingViewListStyle);
            // Binding ItemContainerStyle lets a later LoggingViewListStyle assignment restyle all
            // rows without rebuilding the list.
            lv.SetBinding(ListView.ItemContainerStyleProperty, itemStylePath);

            return lv;
        }

        #endregion
    }
}
