/*
 * Drives a settings page for coloring filter rows, where each row has an enable flag, back and
 * fore colors, and match fields for host, process, time range, caller path, category, severity and
 * message. The page also holds a matching-condition choice and OR, AND and wildcard characters.
 * Startup loads the page, builds the ListView and its columns in code, and only then sets column
 * visibilities, whose handlers resize those columns. Domain data comes in through
 * _UpdateDomainData, which dispatches on the accessor's runtime type to one of the _UpdateView
 * overloads. The matching-condition list must arrive before any accessor that selects from it.
 * User actions leave as parameter objects: OK, cancel, clear and defaults go to the app settings
 * service, and import and export go to the data file service, with row data rebuilt from the bind
 * rows by _CreateConditionDataFromBindData.
 */
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Param;
using LoggingFoot.ViewPackages.Base;
using LoggingFoot.ViewPackages.AppUtility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel
{
    /// <summary>
    /// カラーリングフィルターの設定ビュー用のビューモデルクラスです。ダイアログの
    /// ビューロジックを実装します。
    /// </summary>
    public class VmColoringFilter : ViewModelBase, IFactoryViewModel
    {
        #region Class-private field.

        /// <summary>ビューのパス名をあらわす定数です。</summary>
        private string _VIEW_URI                = VmViewDefinitions.RootURI + 
                                                  $"settingwindow/view/vwcoloringfilter.xaml";

        /// <summary>リストビュー列挙子の列の初期値をあらわす定数です。</summary>
        private readonly double _ListNoColumnDefaultWidth          = 36.0d;

        /// <summary>リストビュー背景色、前景色の初期値をあらわす定数です。</summary>
        private readonly double _ColorColumnDefaultWidth           = 96.0d;

        /// <summary>リストビューホスト名の列の初期値をあらわす定数です。</summary>
        private readonly double _HostNameColumnDefaultWidth        = 128.0d;

        /// <summary>リストビュープロセス名の列の初期値をあらわす定数です。</summary>
        private readonly double _ProcessNameColumnDefaultWidth     = 128.0d;

        /// <summary>リストビュープロセスIDの列の初期値をあらわす定数です。</summary>
        private readonly double _ProcessIdColumnDefaultWidth       = 64.0d;

        /// <summary>リストビュー日時の列の初期値をあらわす定数です。</summary>
        private readonly double _DateTimeColumnDefaultWidth        = 460.0d;

        /// <summary>リストビュー呼出し元パスの列の初期値をあらわす定数です。</summary>
        private readonly double _CallerPathColumnDefaultWidth      = 256.0d;

        /// <summary>リストビューカテゴリの列の初期値をあらわす定数です。</summary>
        private readonly double _CategoryColumnDefaultWidth        = 96.0d;

        /// <summary>リストビュー重要度の列の初期値をあらわす定数です。</summary>
        private readonly double _SeverityColumnDefaultWidth        = 108.0d;

        /// <summary>リストビューメッセージの列の初期値をあらわす定数です。</summary>
        private readonly double _MessageColumnDefaultWidth         = 512.0d;

        #endregion


        #region Public properties.

        /// <summary>
        /// ビューのPageインスタンスのプロパティです。
        /// </summary>
        public Page                                             ColoringFilterPage                                { get => GetPropertyData(() => ColoringFilterPage);            set => SetPropertyData(value, () => ColoringFilterPage);}

        /// <summary>
        /// リストビュー変換用インスタンスのプロパティです。
        /// </summary>
        private ColoringFilterConditionBindData                 _binder                                           { get; set; }

        /// <summary>
        /// リストビューの列番の列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _listnoColumn                                     { get; set; }

        /// <summary>
        /// リストビューのホスト名の列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _hostnameColumn                                   { get; set; }

        /// <summary>
        /// リストビューのプロセス名の列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _processnameColumn                                { get; set; }

        /// <summary>
        /// リストビューのプロセスIDの列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _processidColumn                                  { get; set; }

        /// <summary>
        /// リストビューの日時の列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _datetimeColumn                                   { get; set; }

        /// <summary>
        /// リストビューの呼出し元パスの列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _callerpathColumn                                 { get; set; }

        /// <summary>
        /// リストビューのカテゴリの列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _categoryColumn                                   { get; set; }

        /// <summary>
        /// リストビューの重要度の列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _SeverityColumn                                   { get; set; }

        /// <summary>
        /// リストビューのメッセージの列のプロパティです。
        /// </summary>
        private GridViewColumn                                  _messageColumn                                    { get; set; }

        /// <summary>
        /// フィルター条件の一致条件コンボボックスの項目一覧のプロパティです。
        /// </summary>
        public ObservableCollection<MatchingConditionData>      FilteringConditionListSource                      { get => GetPropertyData(() => FilteringConditionListSource);  set => SetPropertyData(value, () => FilteringConditionListSource); }

        /// <summary>
        /// フィルター条件の一致条件コンボボックスの選択項目のプロパティです。
        /// </summary>
        public MatchingConditionData                            FilterConditionSelectedItem                       { get => GetPropertyData(() => FilterConditionSelectedItem);   set => SetPropertyData(value, () => FilterConditionSelectedItem); }

        /// <summary>
        /// フィルター条件のOR区切り文字テキストボックス文字列のプロパティです。
        /// </summary>
        public char                                             OrSeparatorText                                   { get => GetPropertyData(() => OrSeparatorText);               set => SetPropertyData(value, () => OrSeparatorText); }

        /// <summary>
        /// フィルター条件のAND区切り文字テキストボックス文字列のプロパティです。
        /// </summary>
        public char                                             AndSeparatorText                                  { get => GetPropertyData(() => AndSeparatorText);              set => SetPropertyData(value, () => AndSeparatorText); }

        /// <summary>
        /// フィルター条件のワイルドカードテキストボックス文字列のプロパティです。
        /// </summary>
        public char                                             WildcardText                                      { get => GetPropertyData(() => WildcardText);                  set => SetPropertyData(value, () => WildcardText); }

        /// <summary>
        /// フィルター条件を編集するリストビューのプロパティです。
        /// </summary>
        public ListView                                         FilterSettingListView                             { get => GetPropertyData(() => FilterSettingListView);         set => SetPropertyData(value, () => FilterSettingListView); }

        /// <summary>
        /// フィルター条件を編集するリストビューのバインディングソースプロパティです。
        /// </summary>
        public Customs.ObservableCollection<ColoringFilterConditionBindData>FilterSettingListViewSource      { get => GetPropertyData(() => FilterSettingListViewSource);  set => SetPropertyData(value, () => FilterSettingListViewSource); }

        /// <summary>
        /// リストビュー列番の列名のプロパティです。
        /// </summary>
        public string                                           ListNoColumnName                                  { get => GetPropertyData(() => ListNoColumnName);             set => SetPropertyData(value, () => ListNoColumnName); }

        /// <summary>
        /// リストビュー列番の列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       ListNoColumnVisibility                            { get => GetPropertyData(() => ListNoColumnVisibility);       set => SetPropertyData(value, () => ListNoColumnVisibility,_ListNoColumnVisibilityHandler); }

        /// <summary>
        /// リストビュー列番の列のプロパティです。
        /// </summary>
        public double                                           ListNoColumnWidth                                 { get => _listnoColumn.ActualWidth;                           set {if (_listnoColumn != null) _listnoColumn.Width = value;} }

        /// <summary>
        /// リストビューの列名のプロパティです。
        /// </summary>
        public string                                           EnableColumnName                                  { get => GetPropertyData(() => EnableColumnName);             set => SetPropertyData(value, () => EnableColumnName); }

        /// <summary>
        /// リストビューの背景色の列名のプロパティです。
        /// </summary>
        public string                                           BackColorColumnName                               { get => GetPropertyData(() => BackColorColumnName);          set => SetPropertyData(value, () => BackColorColumnName); }

        /// <summary>
        /// リストビューの文字色の列名のプロパティです。
        /// </summary>
        public string                                           ForeColorColumnName                               { get => GetPropertyData(() => ForeColorColumnName);          set => SetPropertyData(value, () => ForeColorColumnName); }

        /// <summary>
        /// リストビューの背景色、文字色の列の幅のプロパティです。
        /// </summary>
        public double                                           ColorColumnWidth                                  { get => GetPropertyData(() => ColorColumnWidth);             set => SetPropertyData(value, () => ColorColumnWidth); }

        /// <summary>
        /// リストビューの背景色、文字色アイテムrectangleの幅のプロパティです。
        /// </summary>
        public double                                           ColorItemRectWidth                                { get => GetPropertyData(() => ColorItemRectWidth);           set => SetPropertyData(value, () => ColorItemRectWidth); }

        /// <summary>
        /// リストビューの背景色、文字色アイテムrectangleの高さのプロパティです。
        /// </summary>
        public double                                           ColorItemRectHeight                               { get => GetPropertyData(() => ColorItemRectHeight);          set => SetPropertyData(value, () => ColorItemRectHeight); }

        /// <summary>
        /// リストビューホスト名の列名のプロパティです。
        /// </summary>
        public string                                           HostNameColumnName                                { get => GetPropertyData(() => HostNameColumnName);           set => SetPropertyData(value, () => HostNameColumnName); }

        /// <summary>
        /// リストビューホスト名の列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       HostNameColumnVisibility                          { get => GetPropertyData(() => HostNameColumnVisibility);     set => SetPropertyData(value, () => HostNameColumnVisibility,_HostNameColumnVisibilityHandler); }

        /// <summary>
        /// リストビューホスト名の列のプロパティです。
        /// </summary>
        public double                                           HostNameColumnWidth                               { get => _hostnameColumn.ActualWidth;                         set {if (_hostnameColumn != null) _hostnameColumn.Width = value;} }

        /// <summary>
        /// リストビュープロセス名の列名のプロパティです。
        /// </summary>
        public string                                           ProcessNameColumnName                             { get => GetPropertyData(() => ProcessNameColumnName);        set => SetPropertyData(value, () => ProcessNameColumnName); }

        /// <summary>
        /// リストビュープロセス名の列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       ProcessNameColumnVisibility                       { get => GetPropertyData(() => ProcessNameColumnVisibility);  set => SetPropertyData(value, () => ProcessNameColumnVisibility,_ProcessNameColumnVisibilityHandler); }

        /// <summary>
        /// リストビュープロセス名の列のプロパティです。
        /// </summary>
        public double                                           ProcessNameColumnWidth                            { get => _processnameColumn.ActualWidth;                      set {if (_processnameColumn != null) _processnameColumn.Width = value;} }

        /// <summary>
        /// リストビュープロセスIDの列名のプロパティです。
        /// </summary>
        public string                                           ProcessIdColumnName                               { get => GetPropertyData(() => ProcessIdColumnName);          set => SetPropertyData(value, () => ProcessIdColumnName); }

        /// <summary>
        /// リストビュープロセスIDの列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       ProcessIdColumnVisibility                         { get => GetPropertyData(() => ProcessIdColumnVisibility);    set => SetPropertyData(value, () => ProcessIdColumnVisibility,_ProcessIdColumnVisibilityHandler); }

        /// <summary>
        /// リストビュープロセスIDの列のプロパティです。
        /// </summary>
        public double                                           ProcessIdColumnWidth                              { get => _processidColumn.ActualWidth;                        set {if (_processidColumn != null) _processidColumn.Width = value;} }

        /// <summary>
        /// リストビュー日時の列名のプロパティです。
        /// </summary>
        public string                                           DateTimeColumnName                                { get => GetPropertyData(() => DateTimeColumnName);           set => SetPropertyData(value, () => DateTimeColumnName); }

        /// <summary>
        /// リストビュー日時の列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       DateTimeColumnVisibility                          { get => GetPropertyData(() => DateTimeColumnVisibility);     set => SetPropertyData(value, () => DateTimeColumnVisibility,_DateTimeColumnVisibilityHandler); }

        /// <summary>
        /// リストビュー日時の列のプロパティです。
        /// </summary>
        public double                                           DateTimeColumnWidth                               { get => _datetimeColumn.ActualWidth;                        set {if (_datetimeColumn != null) _datetimeColumn.Width = value;} }

        /// <summary>
        /// リストビュー呼出し元パスの列名のプロパティです。
        /// </summary>
        public string                                           CallerPathColumnName                              { get => GetPropertyData(() => CallerPathColumnName);        set => SetPropertyData(value, () => CallerPathColumnName); }

        /// <summary>
        /// リストビュー呼出し元パスの列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       CallerPathColumnVisibility                        { get => GetPropertyData(() => CallerPathColumnVisibility);   set => SetPropertyData(value, () => CallerPathColumnVisibility,_CallerPathColumnVisibilityHandler); }

        /// <summary>
        /// リストビュー呼出し元パスの列のプロパティです。
        /// </summary>
        public double                                           CallerPathColumnWidth                             { get => _callerpathColumn.ActualWidth;                      set {if (_callerpathColumn != null) _callerpathColumn.Width = value;} }

        /// <summary>
        /// リストビューカテゴリ名の列名のプロパティです。
        /// </summary>
        public string                                           CategoryColumnName                                { get => GetPropertyData(() => CategoryColumnName);           set => SetPropertyData(value, () => CategoryColumnName); }

        /// <summary>
        /// リストビューカテゴリの列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       CategoryColumnVisibility                          { get => GetPropertyData(() => CategoryColumnVisibility);     set => SetPropertyData(value, () => CategoryColumnVisibility,_CategoryColumnVisibilityHandler); }

        /// <summary>
        /// リストビューカテゴリ名の列のプロパティです。
        /// </summary>
        public double                                           CategoryColumnWidth                               { get => _categoryColumn.ActualWidth;                         set {if (_categoryColumn != null) _categoryColumn.Width = value;} }

        /// <summary>
        /// リストビューカテゴリ名アイテムcomboboxの幅のプロパティです。
        /// </summary>
        public double                                           CategoryItemRectWidth                             { get => GetPropertyData(() => CategoryItemRectWidth);        set => SetPropertyData(value, () => CategoryItemRectWidth); }

        /// <summary>
        /// リストビュー重要度の列名のプロパティです。
        /// </summary>
        public string                                           SeverityColumnName                                { get => GetPropertyData(() => SeverityColumnName);           set => SetPropertyData(value, () => SeverityColumnName); }

        /// <summary>
        /// リストビュー重要度の列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       SeverityColumnVisibility                          { get => GetPropertyData(() => SeverityColumnVisibility);     set => SetPropertyData(value, () => SeverityColumnVisibility,_SeverityColumnVisibilityHandler); }

        /// <summary>
        /// リストビュー重要度の列のプロパティです。
        /// </summary>
        public double                                           SeverityColumnWidth                               { get => _SeverityColumn.ActualWidth;                         set {if (_SeverityColumn != null) _SeverityColumn.Width = value;} }

        /// <summary>
        /// リストビュー重要度アイテムcomboboxの幅のプロパティです。
        /// </summary>
        public double                                           SeverityItemRectWidth                             { get => GetPropertyData(() => SeverityItemRectWidth);        set => SetPropertyData(value, () => SeverityItemRectWidth); }

        /// <summary>
        /// リストビューメッセージ名の列名のプロパティです。
        /// </summary>
        public string                                           MessageColumnName                                 { get => GetPropertyData(() => MessageColumnName);            set => SetPropertyData(value, () => MessageColumnName); }

        /// <summary>
        /// リストビューメッセージの列の表示属性のプロパティです。
        /// </summary>
        public Visibility                                       MessageColumnVisibility                           { get => GetPropertyData(() => MessageColumnVisibility);      set => SetPropertyData(value, () => MessageColumnVisibility,_MessageColumnVisibilityHandler); }

        /// <summary>
        /// リストビューメッセージの列のプロパティです。
        /// </summary>
        public double                                           MessageColumnWidth                                { get => _messageColumn.ActualWidth;                          set {if (_messageColumn != null) _messageColumn.Width = value;} }

        /// <summary>
        /// リストビュー列番の列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">列番列の表示属性をあらわす引数です。</param>
        private void _ListNoColumnVisibilityHandler(Visibility value)
        {
            // Only Visible restores the stored default width; Collapsed and Hidden both give 0, so
            // a non-visible column takes no space. For example, Visible yields 36 for the number
            // column and Collapsed yields 0. The width goes through ListNoColumnWidth, whose
            // setter does nothing while _listnoColumn is still null, which is why Startup sets
            // visibilities only after the list view is built.
            ListNoColumnWidth = ((value == Visibility.Visible ) ? _ListNoColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビューホスト名の列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">ホスト名列の表示属性をあらわす引数です。</param>
        private void _HostNameColumnVisibilityHandler(Visibility value)
        {
            // Same rule as the number column: Visible sets 128 and any other value sets 0. Startup
            // starts this column Collapsed, so it opens at width 0.
            HostNameColumnWidth = ((value == Visibility.Visible ) ? _HostNameColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビュープロセス名の列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">プロセス名列の表示属性をあらわす引数です。</param>
        private void _ProcessNameColumnVisibilityHandler(Visibility value)
        {
            // Visible gives 128 and anything else 0; like host name, this column starts Collapsed
            // in Startup.
            ProcessNameColumnWidth = ((value == Visibility.Visible ) ? _ProcessNameColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビュープロセスIDの列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">プロセスID列の表示属性をあらわす引数です。</param>
        private void _ProcessIdColumnVisibilityHandler(Visibility value)
        {
            // Visible gives 64 and anything else 0; the column starts Collapsed.
            ProcessIdColumnWidth = ((value == Visibility.Visible ) ? _ProcessIdColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビュー日時の列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">日時列の表示属性をあらわす引数です。</param>
        private void _DateTimeColumnVisibilityHandler(Visibility value)
        {
            // This column carries both a from group and a to group of six date parts, and Visible
            // restores its 460 default; it starts Collapsed, so its width stays 0 until it is
            // shown.
            DateTimeColumnWidth = ((value == Visibility.Visible ) ? _DateTimeColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビュー呼出し元パスの列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">呼出し元パス列の表示属性をあらわす引数です。</param>
        private void _CallerPathColumnVisibilityHandler(Visibility value)
        {
            // Visible gives 256 and anything else 0; the caller path column also starts Collapsed.
            CallerPathColumnWidth = ((value == Visibility.Visible ) ? _CallerPathColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビューカテゴリの列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">カテゴリ列の表示属性をあらわす引数です。</param>
        private void _CategoryColumnVisibilityHandler(Visibility value)
        {
            // Visible gives 96. Startup shows this column, so it opens at 96, with its combo box
            // built 76.8 wide (96 × 0.8).
            CategoryColumnWidth = ((value == Visibility.Visible ) ? _CategoryColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビュー重要度の列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">重要度列の表示属性をあらわす引数です。</param>
        private void _SeverityColumnVisibilityHandler(Visibility value)
        {
            // Visible gives 108, and the severity combo box inside is 86.4 wide (108 × 0.8). This
            // column starts Visible.
            SeverityColumnWidth = ((value == Visibility.Visible ) ? _SeverityColumnDefaultWidth : 0d);
        }

        /// <summary>
        /// リストビューメッセージの列の表示属性のプロパティハンドラーです。
        /// </summary>
        /// <param name="value">メッセージ列の表示属性をあらわす引数です。</param>
        private void _MessageColumnVisibilityHandler(Visibility value)
        {
            // Visible gives 512, the largest default. Message is one of the four columns Startup
            // shows, together with number, category and severity.
            MessageColumnWidth = ((value == Visibility.Visible ) ? _MessageColumnDefaultWidth : 0d);
        }

        #endregion


        #region Commands.

        /// <summary>
        /// インポートボタンのコマンドレジスタのプロパティです。
        /// </summary>
        public ICommand ImportCommandRegister
        {
            // A new CommandHandler wrapping the private handler is built on every read of this
            // property, and null is passed as its second argument, as for every command in this
            // class.
            get { return new CommandHandler(_ImportCommandHandler, null); }
        }

        /// <summary>
        /// エクスポートボタンのコマンドレジスタのプロパティです。
        /// </summary>
        public ICommand ExportCommandRegister
        {
            get { return new CommandHandler(_ExportCommandHandler, null); }
        }

        /// <summary>
        /// 条件クリアボタンのコマンドレジスタのプロパティです。
        /// </summary>
        public ICommand ClearCommandRegister
        {
            get { return new CommandHandler(_ClearCommandHandler, null); }
        }

        /// <summary>
        /// Okボタンのコマンドレジスタのプロパティです。
        /// </summary>
        public ICommand OkCloseCommandRegister
        {
            // OK sends the grid as it currently stands; nothing is sent while the user edits rows,
            // only when this command runs.
            get { return new CommandHandler(_OkCloseCommandHandler, null); }
        }

        /// <summary>
        /// キャンセルボタンのコマンドレジスタのプロパティです。
        /// </summary>
        public ICommand CancelCloseCommandRegister
        {
            // Cancel is the only close command that sends no row or token data.
            get { return new CommandHandler(_CancelCloseCommandHandler, null); }
        }

        /// <summary>
        /// 既定の設定ボタンのコマンドレジスタのプロパティです。
        /// </summary>
        public ICommand DefaultSetCommandRegister
        {
            get { return new CommandHandler(_DefaultSetCommandHandler, null); }
        }

        /// <summary>
        /// インポートボタンのコマンドハンドラです。
        /// </summary>
        /// <param name="parameter">コマンドボタンのパラメータをあらわす引数です。</param>
        private void _ImportCommandHandler(object parameter)
        {
            // The title joins the product name and a localized caption. The filter string comes
            // from ConstDefinitions and is the same one the export dialog uses, so both offer the
            // same file types.
            OpenFileDialog dialog = new OpenFileDialog() {
                Title = $@"{VmViewDefinitions.ProductName} - {Language.CAP_FILEDIALOG_TITLE_FILTER_COND_OPEN}",
                Filter = ConstDefinitions.CFCND_FILE_DIALOG_FILTER,
            };

            // ShowDialog returns a nullable bool, and only true, meaning the user confirmed a
            // file, leads on; cancelling leaves everything as it was.
            var result = dialog.ShowDialog();
            if ((bool)result) {

                // Import only passes the chosen path to the data file service. This handler reads
                // no file and changes no view state itself.
                DomainServiceFactory.Instance.LoggingDataFile.Execute(new FilterColoringConditionImportParam(
                    dialog.FileName));
            }
        }

        /// <summary>
        /// エクスポートボタンのコマンドハンドラです。
        /// </summary>
        /// <param name="parameter">コマンドボタンのパラメータをあらわす引数です。</param>
        private void _ExportCommandHandler(object parameter)
        {
            // The save dialog uses the same filter list as import, so an exported file can be
            // picked again when importing.
            var dialog = new SaveFileDialog()
            {
                Title = $@"{VmViewDefinitions.ProductName} - {Language.CAP_FILEDIALOG_TITLE_FILTER_COND_SAVE}",
                Filter = ConstDefinitions.CFCND_FILE_DIALOG_FILTER,
            };

            var result = dialog.ShowDialog();
            // As with import, only a true dialog result continues; a cancelled save writes
            // nothing.
            if ((bool)result) {

                // リストビューからドメインデータを作成する。
                var conditionDataList = _CreateConditionDataFromBindData(FilterSettingListViewSource);

                // The export parameter holds the same parts as the OK parameter (chosen matching
                // condition, rebuilt row list, and the three token characters) plus the target
                // path. FilterConditionSelectedItem must be set, because its Condition is read
                // directly.
                var param = new FilterColoringConditionExportParam(dialog.FileName,
                    FilterConditionSelectedItem.Condition, conditionDataList, OrSeparatorText, AndSeparatorText, WildcardText);

                // Export goes to the data file service, while OK, cancel, clear and defaults go to
                // the app settings service.
                DomainServiceFactory.Instance.LoggingDataFile.Execute(param);
            }
        }

        /// <summary>
        /// 条件クリアボタンのコマンドハンドラです。
        /// </summary>
        /// <param name="parameter">コマンドボタンのパラメータをあらわす引数です。</param>
        private void _ClearCommandHandler(object parameter)
        {
            // The clear and default commands share this caption, built from the product name and
            // the coloring settings title.
            var caption = $@"{VmViewDefinitions.ProductName} - {Language.CAP_SETTINGS_WINDOW_TITLE_COLORING}";
            // Only OK proceeds; Cancel, or closing the box, which returns Cancel for an OKCancel
            // box, leaves the conditions untouched.
            if (MessageBox.Show(Language.QST_FILTER_CONDITION_ALL_CLEAR, caption,
                MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK) {
                
                // The clear request carries no data, and this handler does not touch
                // FilterSettingListViewSource itself.
                DomainServiceFactory.Instance.LoggingAppSettings.Execute(
                    new FilterColoringClearParam());
            }
        }

        /// <summary>
        /// Okボタンのコマンドハンドラです。
        /// </summary>
        /// <param name="parameter">コマンドボタンのパラメータをあらわす引数です。</param>
        private void _OkCloseCommandHandler(object parameter)
        {
            // リストビューからドメインデータを作成する。
            var conditionDataList = _CreateConditionDataFromBindData(FilterSettingListViewSource);

            // The selected matching condition, a list rebuilt from the bind rows, and the OR, AND
            // and wildcard characters are taken as they stand in the view at the moment OK is
            // pressed. FilterConditionSelectedItem must not be null, because its Condition is read
            // directly.
            var param = new FilterColoringConditionParam(
                FilterConditionSelectedItem.Condition, conditionDataList,
                OrSeparatorText, AndSeparatorText, WildcardText);

            // This handler neither closes the page nor validates the rows itself; it only hands
            // the parameter to the app settings service.
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// キャンセルボタンのコマンドハンドラです。
        /// </summary>
        /// <param name="parameter">コマンドボタンのパラメータをあらわす引数です。</param>
        private void _CancelCloseCommandHandler(object parameter)
        {
            // The parameter is built from SettingCommand.CANCEL alone, with no rows or tokens, so
            // nothing edited in the grid is sent.
            var param = new FilterColoringConditionParam(SettingCommand.CANCEL);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// 既定の設定ボタンのコマンドハンドラです。
        /// </summary>
        /// <param name="parameter">コマンドボタンのパラメータをあらわす引数です。</param>
        private void _DefaultSetCommandHandler(object parameter)
        {
            var caption = $@"{VmViewDefinitions.ProductName} - {Language.CAP_SETTINGS_WINDOW_TITLE_COLORING}";
            // The question text is QST_FILTER_OPTION_DEFAULT with the matching-header and
            // token-header captions placed into its format slots. Only Yes proceeds; No leaves the
            // settings as they are.
            if (MessageBox.Show(string.Format(Language.QST_FILTER_OPTION_DEFAULT, 
                    Language.CAP_FILTER_OPTION_MATCHING_HEADER, 
                    Language.CAP_FILTER_OPTION_TOKEN_HEADER), caption,
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {

                // The request carries no data. The FilterColoringDefault overloads of _UpdateView
                // below are the ones that replace the selected condition, the tokens and all rows
                // when their accessors are passed in.
                DomainServiceFactory.Instance.LoggingAppSettings.Execute(
                    new FilterColoringSetDetdefaultParam());
            }
        }

        #endregion


        #region ViewModelBase abstract members.

        /// <summary>
        /// ビューモデルの初期化を実装します。
        /// </summary>
        /// <param name="context">ビューのDataContextプロパティをあらわす引数です。</param>
        public override void Startup(object context)
        {
            // CreateView loads the page from _VIEW_URI. When it returns null, the page, its data
            // context and ColoringFilterPage are all left unset.
            var page = CreateView<Page>(_VIEW_URI);
            if (page != null) {
                // _GetBindingRootPath later reads this same DataContext as a VmViewController to
                // form binding paths, so this assignment must come before
                // _CreateFilterSettingListView runs.
                page.DataContext = context;
                ColoringFilterPage = page;
            }

            // These sizes must be set before the list view is built, because the color and combo
            // columns receive them as plain double values when they are created, and later changes
            // to these properties do not reach the built columns. The color rectangle comes out
            // 53.76 wide (96 × 0.56) by 16 high.
            ColorColumnWidth            = _ColorColumnDefaultWidth;
            ColorItemRectWidth          = _ColorColumnDefaultWidth * 0.56d;
            ColorItemRectHeight         = 16d;

            // The category combo width is 96 × 0.8 = 76.8.
            CategoryItemRectWidth       = _CategoryColumnDefaultWidth * 0.8d;

            // The severity combo width is 108 × 0.8 = 86.4.
            SeverityItemRectWidth       = _SeverityColumnDefaultWidth * 0.8d;

            // This call fills the nine column fields and _binder; the visibility lines that follow
            // and the category update depend on those fields.
            FilterSettingListView       = _CreateFilterSettingListView();

            // Visibility is set only after the columns exist, so each handler can push its width
            // into a real column; set earlier, the width setters would find null columns and do
            // nothing. Here number, category, severity and message are shown at 36, 96, 108 and
            // 512, and the other five columns get 0.
            ListNoColumnVisibility      = Visibility.Visible;
            HostNameColumnVisibility    = Visibility.Collapsed;
            ProcessNameColumnVisibility = Visibility.Collapsed;
            ProcessIdColumnVisibility   = Visibility.Collapsed;
            DateTimeColumnVisibility    = Visibility.Collapsed;
            CallerPathColumnVisibility  = Visibility.Collapsed;
            CategoryColumnVisibility    = Visibility.Visible;
            SeverityColumnVisibility    = Visibility.Visible;
            MessageColumnVisibility     = Visibility.Visible;

            // The grid starts empty. _UpdateView for FilterColoringConditionDataAccessor treats
            // Count == 0 as a first load and fills it, instead of matching rows by ListNo, so
            // running Startup again drops all rows.
            FilterSettingListViewSource = new Customs.ObservableCollection<ColoringFilterConditionBindData>();
        }

        /// <summary>
        /// ビューモデルにドメインデータを実装します。
        /// </summary>
        /// <param name="dda">ドメインデータアクセサをあらわす引数です。</param>
        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // Casting to dynamic makes overload resolution happen at run time on the accessor's
            // actual type, so each accessor type lands in its own _UpdateView. An accessor type
            // with no matching overload raises a runtime binder exception instead of being
            // ignored.
            _UpdateView(dda as dynamic);
        }

        /// <summary>
        /// ビューのデータコンテキストが指定されたパスを実装します。
        /// </summary>
        /// <returns>パス文字列を返します。</returns>
        protected override string _GetBindingRootPath()
        {
            // The DataContext set in Startup is read as VmViewController, and the name taken from
            // its ColoringFilter member becomes the prefix of every header, visibility and
            // items-source path. ColoringFilterPage must already be set.
            var context = ColoringFilterPage.DataContext as VmViewController;
            return _GetPropertyName<ViewModelBase>((() => context.ColoringFilter));
        }

        /// <summary>
        /// 表示する言語を更新する処理を実装します。
        /// </summary>
        public override void UpdateUILanguage()
        {
            // Each caption property here is bound as a column header, so reassigning them relabels
            // the columns in place when the language changes.
            ListNoColumnName    = Language.CAP_LISTVIEW_COLUMN_NUMBER;
            EnableColumnName    = Language.CAP_LISTVIEW_COLUMN_ENABLE;
            BackColorColumnName = Language.CAP_LISTVIEW_COLUMN_BACKCOLOR;
            ForeColorColumnName = Language.CAP_LISTVIEW_COLUMN_FORECOLOR;

            HostNameColumnName  = Language.CAP_LISTVIEW_COLUMN_HOSTNAME;
            ProcessNameColumnName = Language.CAP_LISTVIEW_COLUMN_PROCESSNAME;
            ProcessIdColumnName = Language.CAP_LISTVIEW_COLUMN_PROCESSID;
            // The date-time header takes the _FORMAT caption, unlike the other headers.
            DateTimeColumnName  = Language.CAP_LISTVIEW_COLUMN_DATETIME_FORMAT;
            CallerPathColumnName = Language.CAP_LISTVIEW_COLUMN_CALLERPATH;
            CategoryColumnName  = Language.CAP_LISTVIEW_COLUMN_CATEGORY;
            SeverityColumnName  = Language.CAP_LISTVIEW_COLUMN_SEVERITY;
            MessageColumnName   = Language.CAP_LISTVIEW_COLUMN_MESSAGE;
        }

        /// <summary>
        /// フィルター一致条件アクセサからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">フィルター一致条件アクセサをあらわす引数です。</param>
        private void _UpdateView(MatchingConditionDataAccessor dda)
        {
            // The combo list is replaced by a new collection rather than cleared, then filled in
            // the accessor's order.
            var conditionList = dda.GetAll();
            FilteringConditionListSource = new ObservableCollection<MatchingConditionData>();
            // This list must be loaded before any overload that picks FilterConditionSelectedItem
            // from it, because those overloads use First, which throws when nothing matches.
            conditionList.ForEach(item => FilteringConditionListSource.Add (item));
        }

        /// <summary>
        /// フィルター一致条件データからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">フィルター一致条件データアクセサをあらわす引数です。</param>
        private void _UpdateView(FilterColoringMatchingDataAccessor dda)
        {
            var domaindata = dda.GetData();

            // First throws InvalidOperationException when no entry has the stored
            // MatchingCondition, and also when the list is still empty.
            FilterConditionSelectedItem = ((FilteringConditionListSource).First(f => { return (f.Condition == domaindata.MatchingCondition); }));
        }
        
        /// <summary>
        /// カラーリングフィルター条件データリストからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">カラーリングフィルター条件データリストをあらわす引数です。</param>
        private void _UpdateView(FilterColoringConditionDataAccessor dda)
        {
            var conditionList = dda.GetAll();
            // An empty grid means a first load: one new bind row is added per domain item, in
            // order, and the method returns. Otherwise rows are updated in place, so the existing
            // bind objects and the list view items bound to them are kept.
            if (FilterSettingListViewSource.Count == 0) {
                conditionList.ForEach(src => FilterSettingListViewSource.Add (new ColoringFilterConditionBindData(src)));
                return;
            }

            // Each incoming item must find a row with the same ListNo, or First throws; rows with
            // no incoming item keep their values. For example, with grid rows 1 to 3 and incoming
            // items 1 and 3, rows 1 and 3 are updated and row 2 is unchanged, while an incoming 4
            // would throw.
            conditionList.ForEach(src => 
                (FilterSettingListViewSource).First(f => { return (f.ListNo == src.ListNo); }).SetData(src));
        }

        /// <summary>
        /// カラーリングフィルタートークンデータからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">カラーリングフィルタートークンデータアクセサをあらわす引数です。</param>
        private void _UpdateView(FilterColoringTokenDataAccessor dda)
        {
            var tokenData = dda.GetData();

            // The three token characters go straight into the char properties bound to the text
            // boxes.
            OrSeparatorText = tokenData.OrSeparator;
            AndSeparatorText = tokenData.AndSeparator;
            WildcardText = tokenData.WildCard;
        }


        /// <summary>
        /// カラーリング既定フィルター条件データからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">カラーリング既定フィルター条件データアクセサをあらわす引数です。</param>
        private void _UpdateView(FilterColoringDefaultMatchingDataAccessor dda)
        {
            var domaindata = dda.GetData();

            // This uses the same lookup and the same First rule as the saved matching data, but
            // against the default value.
            FilterConditionSelectedItem = ((FilteringConditionListSource).First(f => { return (f.Condition == domaindata.MatchingCondition); }));
        }

        /// <summary>
        /// カラーリング既定カラーフィルターリストからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">カラーリング既定カラーフィルターリストをあらわす引数です。</param>
        private void _UpdateView(FilterColoringDefaultConditionDataAccessor dda)
        {
            var conditionList = dda.GetAll();
            // Defaults replace the grid entirely with Clear and then Add, so the row count follows
            // the default list. Saved and imported data instead match existing rows by ListNo.
            FilterSettingListViewSource.Clear();
            conditionList.ForEach(src => FilterSettingListViewSource.Add (new ColoringFilterConditionBindData(src)));
        }

        /// <summary>
        /// カラーリング既定フィルタートークンデータからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">カラーリング既定フィルタートークンデータアクセサをあらわす引数です。</param>
        private void _UpdateView(FilterColoringDefaultTokenDataAccessor dda)
        {
            var tokenData = dda.GetData();

            // The tokens are copied as in the saved-token overload, but from the default token
            // data.
            OrSeparatorText = tokenData.OrSeparator;
            AndSeparatorText = tokenData.AndSeparator;
            WildcardText = tokenData.WildCard;
        }
        /// <summary>
        /// カラーリングフィルター条件ファイルデータからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">カラーリングフィルター条件ファイルデータアクセサをあらわす引数です。</param>
        private void _UpdateView(FilterColoringConditionFileDataAccessor dda)
        {
            var domaindata = dda.GetData();

            // Imported data sets all three parts in one pass: matching condition first, then
            // tokens, then rows. A condition missing from FilteringConditionListSource throws
            // before the tokens are touched.
            FilterConditionSelectedItem = ((FilteringConditionListSource).First(f => { return (f.Condition == domaindata.FilterMatchingData.MatchingCondition); }));

            OrSeparatorText = domaindata.FilterTokenData.OrSeparator;
            AndSeparatorText = domaindata.FilterTokenData.AndSeparator;
            WildcardText = domaindata.FilterTokenData.WildCard;

            // Imported rows are matched by ListNo against the existing grid instead of replacing
            // it, so every ListNo in the file must already exist as a row, or First throws. Rows
            // absent from the file keep their current values.
            domaindata.FilterConditionDataList.ForEach(src => 
                (FilterSettingListViewSource).First(f => { return (f.ListNo == src.ListNo); }).SetData(src));
        }

        /// <summary>
        /// ロギングカテゴリーデータからビューの表示を更新します。
        /// </summary>
        /// <param name="dda">ロギングカテゴリーデータアクセサをあらわす引数です。</param>
        private void _UpdateView(LoggingCategoryDataAccessor dda)
        {
            // A fresh list of category names, one per accessor entry in order, is assigned to
            // _binder's FilterCategories, the property the category column names as its item list.
            var categoryList = dda.GetAll();
            // _binder is null until _CreateFilterSettingListView has run, so this overload needs
            // Startup to have run first.
            _binder.FilterCategories = new List<string>();
            categoryList.ForEach(f => _binder.FilterCategories.Add (f.Category));
        }

        /// <summary>
        /// バインドデータからドメインデータを作成します。
        /// </summary>
        /// <param name="listviewsource">リストビューのバインディングソースをあらわす引数です。</param>
        /// <returns>フィルター条件データのオブジェクトを返します。</returns>
        private ObservableCollection<FilterColoringConditionData> _CreateConditionDataFromBindData(
            ObservableCollection<ColoringFilterConditionBindData> listviewsource)
        {
            // A separate domain list is built in grid order, and an empty grid gives an empty
            // list, not null.
            var conditionDataList = new ObservableCollection<FilterColoringConditionData>();
            // Each row is read through IFilterConditionData, so the explicit foreach cast requires
            // every row to implement that interface.
            foreach (IFilterConditionData item in listviewsource) {

                IFilterConditionData conditionData = new FilterColoringConditionData();
                // SetData fills the new domain object from the bind row. The as cast below never
                // yields null, because the object was created as FilterColoringConditionData.
                conditionData.SetData(item);

                conditionDataList.Add (conditionData as FilterColoringConditionData);
            }

            return conditionDataList;
        }

        #endregion

        /// <summary>
        /// フィルタリング一致条件リストの初期化を作成します。
        /// </summary>
        /// <return>フィルタリング一致条件リストオブジェクトをを返します。</return>
        private ObservableCollection<FilterMatchingCondition> _CreateFilteringConditionListSource()
        {
            var list = new ObservableCollection<FilterMatchingCondition>();

            // Every FilterMatchingCondition value is listed, in the order Enum.GetValues returns
            // them. If the as cast gives null, the list is returned empty.
            var conditions = Enum.GetValues(typeof(FilterMatchingCondition)) as FilterMatchingCondition[];
            if (conditions != null) {
                Array.ForEach(conditions, condition => list.Add (condition));
            }

            return list;
        }

        /// <summary>
        /// フィルター条件の設定を編集するリストビューを作成します。
        /// </summary>
        /// <returns>リストビューオブジェクトを返します。</returns>
        private ListView _CreateFilterSettingListView()
        {
            // The ListView and its GridView are built in code, which lets each column be stored in
            // a field so its width can be driven from the visibility handlers.
            var listview = new ListView();
            listview.View = new GridView();

            // _binder serves as the expression target for _GetPropertyName, so the cell binding
            // paths follow the property names of ColoringFilterConditionBindData, the type of the
            // rows in FilterSettingListViewSource. It later also receives the category list.
            _binder = new ColoringFilterConditionBindData();
            // Header, visibility and items-source paths get this prefix so they resolve through
            // the root path into this view model. Cell paths below get no prefix, because they
            // refer to properties of each row item.
            string rootpath = _GetBindingRootPath() + ".";

            var gridview = listview.View as GridView;

            // The number column is stored for width control but gets null in the slot where the
            // text columns get a visibility path, so ListNoColumnVisibility affects it only
            // through the width its handler sets.
            _listnoColumn       = ViewHelper.CreateSimpleGridViewColumn(rootpath + _GetPropertyName(() => ListNoColumnName), 
                _GetPropertyName(() => _binder.ListNo), null);

            gridview.Columns.Add(_listnoColumn);
            // The enable column is neither stored in a field nor tied to a visibility property,
            // and it gets null in the same slot as the number column.
            gridview.Columns.Add(ViewHelper.CreateCheckBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => EnableColumnName), null , 
                                _GetPropertyName(() => _binder.FilterEnable)
                            ));

            // Both color columns take their choices from GetColors and differ only in header and
            // in the selected-value property, FilterBackColor here and FilterForeColor next.
            // Rectangle size comes from Startup, 53.76 by 16.
            gridview.Columns.Add(ViewHelper.CreateColorListGridViewColumn(
                                rootpath + _GetPropertyName(() => BackColorColumnName), null,
                                _GetPropertyName(() => _binder.GetColors),
                                _GetPropertyName(() => _binder.FilterBackColor),
                                ColorItemRectWidth, ColorItemRectHeight
                            ));

            gridview.Columns.Add(ViewHelper.CreateColorListGridViewColumn(
                                rootpath + _GetPropertyName(() => ForeColorColumnName), null,
                                _GetPropertyName(() => _binder.GetColors),
                                _GetPropertyName(() => _binder.FilterForeColor),
                                ColorItemRectWidth, ColorItemRectHeight
                            ));

            // Each text column takes a header path, a visibility path into this view model, the
            // row property it edits, and 24.0, in that order.
            _hostnameColumn     = ViewHelper.CreateTextBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => HostNameColumnName),
                                    rootpath + _GetPropertyName(() => HostNameColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterHostName), 24.0d);

            gridview.Columns.Add(_hostnameColumn);

            _processnameColumn  = ViewHelper.CreateTextBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => ProcessNameColumnName),
                                    rootpath + _GetPropertyName(() => ProcessNameColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterProcessName), 24.0d);

            gridview.Columns.Add(_processnameColumn);

            _processidColumn    = ViewHelper.CreateTextBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => ProcessIdColumnName),
                                    rootpath + _GetPropertyName(() => ProcessIdColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterProcessId), 24.0d);

            gridview.Columns.Add(_processidColumn);

            // The date-time column receives two arrays of six row property names, one for the from
            // bound and one for the to bound, each ordered year, month, day, hour, minutes,
            // second.
            _datetimeColumn     = ViewHelper.CreateDateTimeGridViewColumn(
                                rootpath + _GetPropertyName(() => DateTimeColumnName),
                                    rootpath + _GetPropertyName(() => DateTimeColumnVisibility), 
                                new string[] {
                                    _GetPropertyName(() => _binder.FilterFromYear), 
                                    _GetPropertyName(() => _binder.FilterFromMonth), 
                                    _GetPropertyName(() => _binder.FilterFromDay), 
                                    _GetPropertyName(() => _binder.FilterFromHour), 
                                    _GetPropertyName(() => _binder.FilterFromMinutes), 
                                    _GetPropertyName(() => _binder.FilterFromSecond)}, 
                                new string[] {
                                    _GetPropertyName(() => _binder.FilterToYear), 
                                    _GetPropertyName(() => _binder.FilterToMonth), 
                                    _GetPropertyName(() => _binder.FilterToDay), 
                                    _GetPropertyName(() => _binder.FilterToHour), 
                                    _GetPropertyName(() => _binder.FilterToMinutes), 
                                    _GetPropertyName(() => _binder.FilterToSecond)});

            gridview.Columns.Add(_datetimeColumn);

            _callerpathColumn   = ViewHelper.CreateTextBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => CallerPathColumnName),
                                    rootpath + _GetPropertyName(() => CallerPathColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterPath), 24.0d);

            gridview.Columns.Add(_callerpathColumn);

            // Each combo column takes the row property that holds its item list, the property that
            // holds the selection, and the width computed in Startup. For category, the item list
            // is the FilterCategories that the category overload of _UpdateView fills on _binder.
            _categoryColumn     = ViewHelper.CreateComboBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => CategoryColumnName),
                                    rootpath + _GetPropertyName(() => CategoryColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterCategories), 
                                _GetPropertyName(() => _binder.FilterCategory), 
                                CategoryItemRectWidth);
            
            gridview.Columns.Add(_categoryColumn);

            // Severity follows the same pattern, with FilterSeverities as its item list and
            // FilterSeverity as its selection.
            _SeverityColumn     = ViewHelper.CreateComboBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => SeverityColumnName),
                                    rootpath + _GetPropertyName(() => SeverityColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterSeverities), 
                                _GetPropertyName(() => _binder.FilterSeverity), 
                                SeverityItemRectWidth);

            gridview.Columns.Add(_SeverityColumn);

            _messageColumn      = ViewHelper.CreateTextBoxGridViewColumn(
                                rootpath + _GetPropertyName(() => MessageColumnName),
                                    rootpath + _GetPropertyName(() => MessageColumnVisibility), 
                                _GetPropertyName(() => _binder.FilterMessage), 24.0d);
            
            gridview.Columns.Add(_messageColumn);

            // The items-source path carries the root prefix because FilterSettingListViewSource
            // belongs to this view model, not to a row.
            var bindPath = rootpath + _GetPropertyName(() => FilterSettingListViewSource);

            // SetBinding with a path string binds through the element's data context instead of
            // holding a collection reference. That is how the grid can reach the collection
            // Startup assigns after this method returns.
            listview.SetBinding(ListView.ItemsSourceProperty, bindPath);

            // Columns appear in the order they were added: number, enable, back color, fore color,
            // host, process name, process ID, date-time, caller path, category, severity, message.
            return listview;
        }
    }
}
