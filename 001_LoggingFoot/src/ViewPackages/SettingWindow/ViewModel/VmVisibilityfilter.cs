/*
 * Runs the settings page where the user edits visibility filter rows, picks a matching condition
 * and sets the OR, AND and wildcard characters. Startup loads the page and builds a ListView whose
 * GridView columns bind by path to this view model. It then sets the column visibilities, whose
 * handlers size the columns. Domain results arrive through _UpdateDomainData and are routed by
 * runtime type to one _UpdateView overload, each refreshing one part of the bound state. Commands
 * go the other way: OK and export turn the rows and tokens into parameter objects for the domain
 * services, import passes a file name, and Cancel, Clear and Default send requests without row
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages.Base;
using Microsoft.Win32;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Param;
using LoggingFoot.ViewPackages.AppUtility;


namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel
{

    // vmbvt : view model
    public class VmVisibilityfilter : ViewModelBase , IFactoryViewModel
    {
        /// <summary>
        /// Relative XAML path under VmViewDefinitions.RootURI that Startup passes to CreateView to
        /// load the page.
        /// </summary>
        private readonly string _VIEW_URI                              = VmViewDefinitions.RootURI + "settingwindow/view/vwvisibilityfilter.xaml";
        /// <summary>
        /// Default column widths, applied by the visibility handlers when a column becomes Visible;
        /// any other visibility sets the width to 0 instead. The Category and Severity values also
        /// size their combo box rectangles at 80 percent, for example 128 * 0.8 = 102.4.
        /// </summary>
        private readonly double _ListNoColumnDefaultWidth              = 32;
        private readonly double _HostNameColumnDefaultWidth            = 128;
        private readonly double _ProcessNameColumnDefaultWidth         = 128;
        private readonly double _ProcessIdColumnDefaultWidth           = 64;
        /// <summary>
        /// Widest default because this column carries twelve bound parts: six for the from point
        /// and six for the to point.
        /// </summary>
        private readonly double _DateTimeColumnDefaultWidth            = 460;
        private readonly double _CallerPathColumnDefaultWidth          = 256;
        private readonly double _CategoryColumnDefaultWidth            = 128;
        private readonly double _SeverityColumnDefaultWidth            = 128;
        private readonly double _MessageColumnDefaultWidth             = 512;

        /// <summary>
        /// Page loaded from _VIEW_URI in Startup. Its DataContext is also the source of the binding
        /// root path, so the page must be set before the list view is built.
        /// </summary>
        public Page VisibilityfilterPage
        {
            get { return GetPropertyData( () => VisibilityfilterPage ); }
            set { SetPropertyData( value , () => VisibilityfilterPage ); }
        }
        // on window binder, used for ListView Column.
        private ColoringFilterConditionBindData   _binder             { get; set; }

        /// <summary>
        /// Column references are kept so the width properties can resize columns after
        /// construction. They stay null until _CreateFilterSettingListView runs, and every width
        /// setter skips the write while its column is null.
        /// </summary>
        private GridViewColumn _listnoColumn                          { get; set; }
        private GridViewColumn _hostnameColumn                        { get; set; }
        private GridViewColumn _processnameColumn                     { get; set; }
        private GridViewColumn _processidColumn                       { get; set; }
        private GridViewColumn _datetimeColumn                        { get; set; }
        private GridViewColumn _callerpathColumn                      { get; set; }
        private GridViewColumn _categoryColumn                        { get; set; }
        private GridViewColumn _severityColumn                        { get; set; }
        private GridViewColumn _messageColumn                         { get; set; }

        //
        public ObservableCollection<MatchingConditionData> 
                               FilteringConditionListSource
        {
            // Choices for the matching condition, replaced as a whole by the
            // MatchingConditionDataAccessor update. Every update that picks
            // FilterConditionSelectedItem searches this collection, so it has to be filled first.
            get { return GetPropertyData( () => this.FilteringConditionListSource ); }
            set { SetPropertyData( value , () => this.FilteringConditionListSource ); }
        }

        /// <summary>
        /// Current matching condition. Its Condition is read by the OK and export commands, so
        /// those commands rely on a selection made by an earlier update.
        /// </summary>
        public  MatchingConditionData          FilterConditionSelectedItem                     // filtering conditions SelectedItem Binding
        {
            get { return GetPropertyData( () => FilterConditionSelectedItem ); }
            set { SetPropertyData( value , () => FilterConditionSelectedItem ); }
        }

        /// <summary>
        /// The three token characters are taken from token data or file data, and are sent back out
        /// unchanged with OK and export.
        /// </summary>
        public char           OrSeparatorText       // OR separator 
        {
            get { return GetPropertyData( () => OrSeparatorText ); }
            set { SetPropertyData( value , () => OrSeparatorText ); }
        }

        public char           AndSeparatorText       // And separator 
        {
            get { return GetPropertyData( () => AndSeparatorText ); }
            set { SetPropertyData( value , () => AndSeparatorText ); }
        }

        public char           WildcardText       // Wild card  
        {
            get { return GetPropertyData( () => WildcardText ); }
            set { SetPropertyData( value , () => WildcardText ); }
        }

        //
        // ListView and Columns
        //
        public ListView       FilterSettingListView          // Filtering Setting[Condition] ListView
        {
            // ListView built in code by Startup and exposed here for the page to host.
            get { return GetPropertyData( () => FilterSettingListView ); }
            set { SetPropertyData( value , () => FilterSettingListView ); }
        }

        public ObservableCollection<VisibilityFilterConditionBindData> 
                              FilterSettingListViewSource    // Item(Condition) source for filtering Setting[Condition] ListView
        {
            // Rows edited in the list. The ListView's ItemsSource is bound to this property by
            // path, not assigned directly.
            get { return GetPropertyData( () => FilterSettingListViewSource ); }
            set { SetPropertyData( value , () => FilterSettingListViewSource ); }
        }
        public string         ListNoColumnName               // Display text for No Column
        {
            // Header captions like this one are bound by path from the GridView column headers and
            // filled by UpdateUILanguage.
            get { return GetPropertyData( () => ListNoColumnName ); }
            set { SetPropertyData( value , () => ListNoColumnName ); }
        }
        public Visibility     ListNoColumnVisibility         // No Column Visibility
        {
            get { return GetPropertyData( () => ListNoColumnVisibility ); }
            // The handler passed with the setter turns the new visibility into a column width. The
            // number column is created without a visibility binding, so this width is the only way
            // it is shown or hidden.
            set { SetPropertyData( value , () => ListNoColumnVisibility , _ListNoColumnVisibilityHandler ); }
        }
        public double         ListNoColumnWidth              // No Column Width
        {
            // The getter reports the rendered ActualWidth, while the setter writes the requested
            // Width. A read straight after a write can therefore still return the old rendered
            // size until layout runs.
            get { return _listnoColumn.ActualWidth; }
            set { if( _listnoColumn != null ) { _listnoColumn.Width = value; } }
        }
        public string         HideColumnName                // Display text for hide Column
        {
            get { return GetPropertyData( () => HideColumnName ); }
            set { SetPropertyData( value , () => HideColumnName ); }
        }
        // on window : also, by one Identity.
        public string         HostNameColumnName                // Display text for HostName Column
        {
            get { return GetPropertyData( () => HostNameColumnName ); }
            set { SetPropertyData( value , () => HostNameColumnName ); }
        }
        public Visibility     HostNameColumnVisibility          // HostName Column Visibility
        {
            get { return GetPropertyData( () => HostNameColumnVisibility ); }
            // Besides the header binding, this value feeds _HostNameColumnVisibilityHandler, which
            // gives width 128 for Visible and 0 otherwise.
            set { SetPropertyData( value , () => HostNameColumnVisibility , _HostNameColumnVisibilityHandler ); }
        }
        public double         HostNameColumnWidth               // HostName Column Width
        {
            get { return _hostnameColumn.ActualWidth; }
            set { if( _hostnameColumn != null ) { _hostnameColumn.Width = value; } }
        }
        public string         ProcessNameColumnName            // Display text for ProcessName Column
        {
            get { return GetPropertyData( () => ProcessNameColumnName ); }
            set { SetPropertyData( value , () => ProcessNameColumnName ); }
        }
        public Visibility     ProcessNameColumnVisibility      // ProcessName Column Visibility
        {
            get { return GetPropertyData( () => ProcessNameColumnVisibility ); }
            set { SetPropertyData( value , () => ProcessNameColumnVisibility, _ProcessNameColumnVisibilityHandler ); }
        }
        public double         ProcessNameColumnWidth           // ProcessName Column Width
        {
            get { return _processnameColumn.ActualWidth; }
            set { if( _processnameColumn != null ) { _processnameColumn.Width = value; } }
        }
        public string         ProcessIdColumnName              // Display text for ProcessId Column
        {
            get { return GetPropertyData( () => ProcessIdColumnName ); }
            set { SetPropertyData( value , () => ProcessIdColumnName ); }
        }
        public Visibility     ProcessIdColumnVisibility        // ProcessId Column Visibility
        {
            get { return GetPropertyData( () => ProcessIdColumnVisibility ); }
            set { SetPropertyData( value , () => ProcessIdColumnVisibility, _ProcessIdColumnVisibilityHandler ); }
        }
        public double         ProcessIdColumnWidth             // ProcessId Column Width
        {
            get { return _processidColumn.ActualWidth; }
            set { if( _processidColumn != null ) { _processidColumn.Width = value; } }
        }
        public string         DateTimeColumnName               // Display text for DateTime Column
        {
            get { return GetPropertyData( () => DateTimeColumnName ); }
            set { SetPropertyData( value , () => DateTimeColumnName ); }
        }
        public Visibility     DateTimeColumnVisibility         // DateTime Column Visibility
        {
            get { return GetPropertyData( () => DateTimeColumnVisibility ); }
            set { SetPropertyData( value , () => DateTimeColumnVisibility , _DateTimeColumnVisibilityHandler ); }
        }
        public double         DateTimeColumnWidth              // DateTime Column Width
        {
            get { return _datetimeColumn.ActualWidth; }
            set { if( _datetimeColumn != null ) { _datetimeColumn.Width = value; } }
        }
        public string         CallerPathColumnName             // Display text for CallerPath Column
        {
            get { return GetPropertyData( () => CallerPathColumnName ); }
            set { SetPropertyData( value , () => CallerPathColumnName ); }
        }
        public Visibility     CallerPathColumnVisibility       // CallerPath Column Visibility
        {
            get { return GetPropertyData( () => CallerPathColumnVisibility ); }
            set { SetPropertyData( value , () => CallerPathColumnVisibility , _CallerPathColumnVisibilityHandler ); }
        }
        public double         CallerPathColumnWidth            // CallerPath Column Width
        {
            get { return _callerpathColumn.ActualWidth; }
            set { if( _callerpathColumn != null ) { _callerpathColumn.Width = value; } }
        }
        public string         CategoryColumnName               // Display text for Category Column
        {
            get { return GetPropertyData( () => CategoryColumnName ); }
            set { SetPropertyData( value , () => CategoryColumnName ); }
        }
        public Visibility     CategoryColumnVisibility         // Category Column Visibility
        {
            get { return GetPropertyData( () => CategoryColumnVisibility ); }
            set { SetPropertyData( value , () => CategoryColumnVisibility , _CategoryColumnVisibilityHandler ); }
        }
        public double         CategoryColumnWidth              // Category Column Width
        {
            get { return _categoryColumn.ActualWidth; }
            set { if( _categoryColumn != null ) { _categoryColumn.Width = value; } }
        }
        /// <summary>
        /// Handed to the combo box column factory as a plain value, once, when the Category column
        /// is built. Later changes to this property are not seen by that already built column.
        /// </summary>
        public double         CategoryItemRectWidth            // Category Item : width for Rectangle
        {
            get { return GetPropertyData( () => CategoryItemRectWidth ); }
            set { SetPropertyData( value , () => CategoryItemRectWidth ); }
        }
        public string         SeverityColumnName               // Display text for Severity Column
        {
            get { return GetPropertyData( () => SeverityColumnName ); }
            set { SetPropertyData( value , () => SeverityColumnName ); }
        }
        public Visibility     SeverityColumnVisibility         // Severity Column Visibility
        {
            get { return GetPropertyData( () => SeverityColumnVisibility ); }
            set { SetPropertyData( value , () => SeverityColumnVisibility , _SeverityColumnVisibilityHandler ); }
        }
        public double         SeverityColumnWidth              // Severity Column Width
        {
            get { return _severityColumn.ActualWidth; }
            set { if( _severityColumn != null ) { _severityColumn.Width = value; } }
        }
        /// <summary>
        /// Same rule as CategoryItemRectWidth, for the Severity column: read once at column
        /// construction.
        /// </summary>
        public double         SeverityItemRectWidth            // Severity Item : width for Rectangle
        {
            get { return GetPropertyData( () => SeverityItemRectWidth ); }
            set { SetPropertyData( value , () => SeverityItemRectWidth ); }
        }
        public string         MessageColumnName                // Display text for Message Column
        {
            get { return GetPropertyData( () => MessageColumnName ); }
            set { SetPropertyData( value , () => MessageColumnName ); }
        }
        public Visibility     MessageColumnVisibility          // Message Column Visibility
        {
            get { return GetPropertyData( () => MessageColumnVisibility ); }
            set { SetPropertyData( value , () => MessageColumnVisibility , _MessageColumnVisibilityHandler ); }
        }
        public double         MessageColumnWidth               // Message Column Width
        {
            get { return _messageColumn.ActualWidth; }
            set { if( _messageColumn != null ) { _messageColumn.Width = value; } }
        }

        /// <summary>
        /// Each handler maps Visible to the column's default width and both Hidden and Collapsed to
        /// 0. For example, ListNo Visible gives 32 and Collapsed gives 0. The handlers write
        /// through the width setters, so they change nothing before the columns exist.
        /// </summary>
        private void _ListNoColumnVisibilityHandler( Visibility value )
        {
            ListNoColumnWidth =  ( value == Visibility.Visible ) ? _ListNoColumnDefaultWidth : 0;
        }

        private void _HostNameColumnVisibilityHandler( Visibility value )
        {
            HostNameColumnWidth = ( value == Visibility.Visible ) ? _HostNameColumnDefaultWidth : 0;
        }

        private void _ProcessNameColumnVisibilityHandler( Visibility value )
        {
            ProcessNameColumnWidth = ( value == Visibility.Visible ) ? _ProcessNameColumnDefaultWidth : 0;
        }

        private void _ProcessIdColumnVisibilityHandler( Visibility value )
        {
            ProcessIdColumnWidth = ( value == Visibility.Visible ) ? _ProcessIdColumnDefaultWidth : 0;
        }

        private void _DateTimeColumnVisibilityHandler( Visibility value )
        {
            // Example: Startup sets DateTime to Collapsed, so the column opens at width 0;
            // switching it to Visible widens it to 460.
            DateTimeColumnWidth = ( value == Visibility.Visible ) ? _DateTimeColumnDefaultWidth : 0;
        }

        private void _CallerPathColumnVisibilityHandler( Visibility value )
        {
            CallerPathColumnWidth = ( value == Visibility.Visible ) ? _CallerPathColumnDefaultWidth : 0;
        }

        private void _CategoryColumnVisibilityHandler( Visibility value )
        {
            CategoryColumnWidth = ( value == Visibility.Visible ) ? _CategoryColumnDefaultWidth : 0;
        }

        private void _SeverityColumnVisibilityHandler( Visibility value )
        {
            SeverityColumnWidth = ( value == Visibility.Visible ) ? _SeverityColumnDefaultWidth : 0;
        }

        private void _MessageColumnVisibilityHandler( Visibility value )
        {
            // The Message column is the widest of the defaults at 512. Startup makes it Visible,
            // so it opens at that width.
            MessageColumnWidth = ( value == Visibility.Visible ) ? _MessageColumnDefaultWidth : 0;
        }

        //
        //  Command Register
        //
        public ICommand ImportCommandRegister
        {
            // Each read builds a new CommandHandler around the private method. Every command
            // property in this class follows the same pattern.
            get
            {
                return new CommandHandler( _ImportCommandHandler, null );
            }
        }
        private void    _ImportCommandHandler( Object parameter )
        {
            OpenFileDialog dlg  = new OpenFileDialog();
            // The dialog title joins the product name and a localized caption.
            dlg.Title           = VmViewDefinitions.ProductName + " - " + Language.CAP_FILEDIALOG_TITLE_FILTER_COND_OPEN;
            dlg.Filter          = ConstDefinitions.VFCND_FILE_DIALOG_FILTER;
            // ShowDialog returns a nullable bool, and Value is true only when the user confirmed a
            // file. Cancelling the dialog therefore sends nothing.
            if( dlg.ShowDialog().Value )
            {
                // Only the chosen path goes to the data-file service. A file's content is applied
                // to the page by the FilterVisibilityConditionFileDataAccessor overload of
                // _UpdateView.
                DomainServiceFactory.Instance.LoggingDataFile.Execute( new FilterVisibilityConditionImportParam( dlg.FileName ) );
            }
        }
        //
        public ICommand ExportCommandRegister
        {
            get
            {
                return new CommandHandler(_ExportCommandHandler , null );
            }
        }
        private void    _ExportCommandHandler(Object parameter )
        {
            SaveFileDialog dlg  = new SaveFileDialog();
            dlg.Title           = VmViewDefinitions.ProductName + " - " + Language.CAP_FILEDIALOG_TITLE_FILTER_COND_SAVE;
            dlg.Filter          = ConstDefinitions.VFCND_FILE_DIALOG_FILTER;
            if( dlg.ShowDialog().Value )
            {
                // Rows are converted to domain objects before the export parameter is built. The
                // service receives FilterVisibilityConditionData items rather than the bound row
                // objects.
                ObservableCollection<FilterVisibilityConditionData>  conddats = _CreateConditionDataFromBindData( this.FilterSettingListViewSource );

                FilterVisibilityConditionExportParam param = new FilterVisibilityConditionExportParam( 
                    dlg.FileName , this.FilterConditionSelectedItem.Condition , conddats , 
                    this.OrSeparatorText , this.AndSeparatorText , this.WildcardText );
                // Export goes to the data-file service, while OK, Cancel, Clear and Default go to
                // the app-settings service.
                DomainServiceFactory.Instance.LoggingDataFile.Execute( param );
            }
        }
        //
        public ICommand ClearCommandRegister
        {
            get
            {
                return new CommandHandler( _ClearCommandHandler, null );
            }
        }
        private void    _ClearCommandHandler(Object parameter)
        {
            string                   title = VmViewDefinitions.ProductName + " - " + Language.CAP_SETTINGS_WINDOW_TITLE_VISIBILITY;
            MessageBoxResult         ret = MessageBox.Show( Language.QST_FILTER_CONDITION_ALL_CLEAR ,
                                                       title , MessageBoxButton.OKCancel , MessageBoxImage.Question );
            // Only OK clears. Cancel, or closing the box, leaves the settings as they are.
            if( ret == MessageBoxResult.OK )
            {
                DomainServiceFactory.Instance.LoggingAppSettings.Execute( new FilterVisibilityClearParam() );
            }
       }
        //
        public ICommand OkCloseCommandRegister
        {
            get
            {
                return new CommandHandler( _OkCloseCommandHandler, null );
            }
        }
        private void    _OkCloseCommandHandler(Object parameter)
        {
            // OK packs the selected condition, all rows in list order and the three tokens into
            // one parameter for the settings service.
            ObservableCollection<FilterVisibilityConditionData>  conddats = _CreateConditionDataFromBindData( this.FilterSettingListViewSource );

            FilterVisibilityConditionParam param = new FilterVisibilityConditionParam( 
                this.FilterConditionSelectedItem.Condition , conddats , this.OrSeparatorText , this.AndSeparatorText , this.WildcardText  );
            DomainServiceFactory.Instance.LoggingAppSettings.Execute( param );
        }
        //
        public ICommand CancelCloseCommandRegister
        {
            get
            {
                return new CommandHandler( _CancelCloseCommandHandler, null );
            }
        }
        private void    _CancelCloseCommandHandler(Object parameter)
        {
            // Cancel carries only the CANCEL command, with no condition, row or token data.
            FilterVisibilityConditionParam param = new FilterVisibilityConditionParam( EnumDefinitions.SettingCommand.CANCEL );
            DomainServiceFactory.Instance.LoggingAppSettings.Execute( param );
        }
        //
        public ICommand DefaultSetCommandRegister
        {
            get
            {
                return new CommandHandler( _DefaultSetCommandHandler, null );
            }
        }
        private void    _DefaultSetCommandHandler(Object parameter)
        {
            string                   title = VmViewDefinitions.ProductName + " - " + Language.CAP_SETTINGS_WINDOW_TITLE_VISIBILITY;
            // The question text is formatted with the captions of the matching and token sections,
            // so the user sees which settings a default reset affects.
            MessageBoxResult         ret = MessageBox.Show( string.Format( Language.QST_FILTER_OPTION_DEFAULT , 
                     Language.CAP_FILTER_OPTION_MATCHING_HEADER ,
                     Language.CAP_FILTER_OPTION_TOKEN_HEADER ) ,
                     title , MessageBoxButton.YesNo , MessageBoxImage.Question );
            if( ret == MessageBoxResult.Yes )
            {
                // Only Yes sends the default request. The Default accessor overloads of
                // _UpdateView are the ones that rebuild the rows and reset the condition and
                // tokens.
                DomainServiceFactory.Instance.LoggingAppSettings.Execute( new FilterVisibilitySetDetdefaultParam() );
            }
       }

        //
        // view startup process
        //
        public override void Startup( Object context )
        {
            //
            // View Page
            //
            Page newPage          = CreateView<Page>( _VIEW_URI );
            if( newPage != null )
            {
                // The context given here becomes the page's DataContext, which _GetBindingRootPath
                // later reads as a VmViewController.
                newPage.DataContext    = context;
                VisibilityfilterPage   = newPage;
            }

            // initial value for dynamic properties

            //
            CategoryItemRectWidth = _CategoryColumnDefaultWidth * 0.8;
            // Both rectangle widths are set before the list view is built, because the combo box
            // columns take them as plain values at construction: 128 * 0.8 = 102.4 for each.
            SeverityItemRectWidth = _SeverityColumnDefaultWidth * 0.8;

            //
            // Filter setting list view
            FilterSettingListView = _CreateFilterSettingListView();

            // 
            // Columns
            //
            // list no
            ListNoColumnVisibility    = Visibility.Visible;
            // on window : hidden identity
            HostNameColumnVisibility      = Visibility.Collapsed;
            // on window : hidden identity
            ProcessNameColumnVisibility   = Visibility.Collapsed;
            // on window : hidden identity
            ProcessIdColumnVisibility     = Visibility.Collapsed;
            // The visibility assignments here must come after the list view is built, because each
            // handler writes a width through a column reference that is null before then. At
            // startup the number, category, severity and message columns open at 32, 128, 128 and
            // 512; the others open at 0.
            DateTimeColumnVisibility      = Visibility.Collapsed;
            CallerPathColumnVisibility    = Visibility.Collapsed;
            CategoryColumnVisibility      = Visibility.Visible;
            SeverityColumnVisibility      = Visibility.Visible;
            // After the last visibility, the row collection starts empty. That empty collection is
            // what makes the first FilterVisibilityConditionDataAccessor update create rows rather
            // than look them up.
            MessageColumnVisibility       = Visibility.Visible;
            //
            FilterSettingListViewSource = new ObservableCollection<VisibilityFilterConditionBindData>();
        }

        //
        // UI model updating process
        //
        protected override void _UpdateDomainData( IDomainDataAccessor dda )
        {
            // The cast to dynamic resolves the overload at run time on the accessor's actual type,
            // so each accessor class reaches its own _UpdateView. An accessor type with no
            // matching overload makes the runtime binder throw.
            this._UpdateView( (dynamic)dda );
        }

        //
        // binding root path
        //
        protected override String _GetBindingRootPath()
        {
            // The page's DataContext is read as a VmViewController, and the path derived from its
            // VisibilityFilter property becomes the root of every header, visibility and
            // ItemsSource binding. The page must therefore exist before this runs.
            VmViewController context = VisibilityfilterPage.DataContext as VmViewController;
            return BindingBase._GetPropertyName<ViewModelBase>( () => context.VisibilityFilter );
        }

        //
        //  Only update because modeless window . modeless page. 
        //   ( usually UI Control has notified )
        //
        public override void UpdateUILanguage()
        {
            // Captions are pushed into the bound header properties here, so an open page is
            // retitled when the language changes.
            ListNoColumnName                   = Language.CAP_LISTVIEW_COLUMN_NUMBER;
            HideColumnName                     = Language.CAP_LISTVIEW_COLUMN_HIDE;
            HostNameColumnName                 = Language.CAP_LISTVIEW_COLUMN_HOSTNAME;
            ProcessNameColumnName              = Language.CAP_LISTVIEW_COLUMN_PROCESSNAME;
            ProcessIdColumnName                = Language.CAP_LISTVIEW_COLUMN_PROCESSID;
            DateTimeColumnName                 = Language.CAP_LISTVIEW_COLUMN_DATETIME_FORMAT;
            CallerPathColumnName               = Language.CAP_LISTVIEW_COLUMN_CALLERPATH;
            CategoryColumnName                 = Language.CAP_LISTVIEW_COLUMN_CATEGORY;
            SeverityColumnName                 = Language.CAP_LISTVIEW_COLUMN_SEVERITY;
            MessageColumnName                  = Language.CAP_LISTVIEW_COLUMN_MESSAGE;
        }

         
        //
        //
        // update view
        //
        private void _UpdateView( MatchingConditionDataAccessor dda )
        {
            List<MatchingConditionData>  dats = dda.GetAll();
            // A fresh collection is assigned, then filled in accessor order. Entries from any
            // earlier update are not kept.
            this.FilteringConditionListSource = new ObservableCollection<MatchingConditionData>();
            dats.ForEach( (item) =>
            {
                this.FilteringConditionListSource.Add( item );
            });
        }
        //
        private void _UpdateView( FilterVisibilityMatchingDataAccessor dda )
        {
            FilterMatchingData       domaindata = dda.GetData();
            // First throws if no entry has the stored condition, so the condition list must
            // already hold it. The selection is matched by Condition value, not by reference.
            this.FilterConditionSelectedItem = FilteringConditionListSource.First( f => f.Condition == domaindata.MatchingCondition );
        }
        //
        private void _UpdateView( FilterVisibilityConditionDataAccessor dda )
        {
            List<FilterVisibilityConditionData>    domaindatas = dda.GetAll();
            // initial setting : for create 
            if( this.FilterSettingListViewSource.Count == 0 )
            {
                // First update after Startup: one row is created per domain item, in domain order.
                domaindatas.ForEach( ( src ) => this.FilterSettingListViewSource.Add( new VisibilityFilterConditionBindData( src ) ) );
            }
            else
            {
                domaindatas.ForEach( ( src ) =>
                {
                    // Later updates match rows by ListNo rather than by position and overwrite
                    // them in place through SetData, so the same row objects stay bound to the
                    // view. An item whose ListNo has no row makes First throw. Example: items with
                    // ListNo 1 and 3 refresh only rows 1 and 3.
                    VisibilityFilterConditionBindData dest = this.FilterSettingListViewSource.First( f => f.ListNo == src.ListNo );
                    dest.SetData( src );
                });
            }
        }
        //
        private void _UpdateView( FilterVisibilityTokenDataAccessor dda )
        {
            FilterTokenData             domaindata = dda.GetData();
            // The tokens are copied one by one into the bound character properties.
            this.OrSeparatorText           = domaindata.OrSeparator;
            this.AndSeparatorText          = domaindata.AndSeparator;
            this.WildcardText              = domaindata.WildCard;
        }
        //
        private void _UpdateView( FilterVisibilityDefaultMatchingDataAccessor dda )
        {
            FilterMatchingData       domaindata = dda.GetData();
            // Same lookup as the stored-condition update. A default condition missing from
            // FilteringConditionListSource makes First throw.
            this.FilterConditionSelectedItem = FilteringConditionListSource.First( f => f.Condition == domaindata.MatchingCondition );
        }
        //
        private void _UpdateView( FilterVisibilityDefaultConditionDataAccessor dda )
        {
            List<FilterVisibilityConditionData>    domaindatas = dda.GetAll();
            // Defaults replace the rows outright: the collection is cleared and refilled, so row
            // count and order follow the default data.
            this.FilterSettingListViewSource.Clear();
            domaindatas.ForEach( ( src ) =>
            {
                this.FilterSettingListViewSource.Add( new VisibilityFilterConditionBindData( src ) );
            });
        }
        //
        private void _UpdateView( FilterVisibilityDefaultTokenDataAccessor dda )
        {
            FilterTokenData             domaindata = dda.GetData();
            this.OrSeparatorText           = domaindata.OrSeparator;
            this.AndSeparatorText          = domaindata.AndSeparator;
            this.WildcardText              = domaindata.WildCard;
        }
        //
        private void _UpdateView( FilterVisibilityConditionFileDataAccessor dda )
        {
            FilterVisibilityConditionFileData    domaindata = dda.GetData();
            // A loaded file sets the condition, tokens and rows together. Rows are matched by
            // ListNo as in a normal update, so every row in the file must already exist in the
            // list. Rows absent from the file keep their current values.
            this.FilterConditionSelectedItem       = FilteringConditionListSource.First( f => f.Condition == domaindata.FilterMatchingData.MatchingCondition );
            this.OrSeparatorText                   = domaindata.FilterTokenData.OrSeparator;
            this.AndSeparatorText                  = domaindata.FilterTokenData.AndSeparator;
            this.WildcardText                      = domaindata.FilterTokenData.WildCard;
            domaindata.FilterConditionDataList.ForEach( ( src ) =>
            {
                VisibilityFilterConditionBindData dest = this.FilterSettingListViewSource.First( f => f.ListNo == src.ListNo );
                dest.SetData( src );
            });
        }
        //
        private void _UpdateView( LoggingCategoryDataAccessor dda )
        {
            List<LoggingCategoryData>  dats = dda.GetAll();

            // A new list replaces the binder's categories each time, so categories from earlier
            // updates are dropped. For example, two categories in the data give a list of exactly
            // those two, in data order.
            _binder.FilterCategories = new List<String>();
            dats.ForEach( ( f ) =>
            {
                _binder.FilterCategories.Add( f.Category );
            } );
        }
 
        //
        // Construct Domain Data from BindData
        //
        ObservableCollection<FilterVisibilityConditionData> _CreateConditionDataFromBindData( ObservableCollection<VisibilityFilterConditionBindData> listviewsource )
        {
            // Builds a new collection on every call, in the same order as the list view source.
            ObservableCollection<FilterVisibilityConditionData> dats = new ObservableCollection<FilterVisibilityConditionData>();
            // The foreach casts each row to IFilterConditionData, so SetData fills the new item
            // through the interface that both the row type and FilterVisibilityConditionData
            // share.
            foreach( IFilterConditionData f in listviewsource  )
            {
                IFilterConditionData item   = new FilterVisibilityConditionData();
                item.SetData( f );
                // This as cast cannot yield null, because the item was created as
                // FilterVisibilityConditionData.
                dats.Add( item as FilterVisibilityConditionData );
            }
            return dats;
        }

        //
        //
        private ObservableCollection<EnumDefinitions.FilterMatchingCondition>  _CreateFilteringConditionListSource()
        {
            ObservableCollection<EnumDefinitions.FilterMatchingCondition>   list = new ObservableCollection<EnumDefinitions.FilterMatchingCondition>();
            // Enum.GetValues returns an array typed to the enum, so this as cast yields every
            // declared FilterMatchingCondition value. The null check only guards that cast.
            EnumDefinitions.FilterMatchingCondition[]  values = Enum.GetValues( typeof( EnumDefinitions.FilterMatchingCondition ) ) as EnumDefinitions.FilterMatchingCondition[];
            if( values != null )
            {
                Array.ForEach( values , ( value ) =>
                {
                    list.Add( value );
                } );
            }
            return list;
        }

        private ListView _CreateFilterSettingListView()
        {
            ListView            view        = new ListView();
            view.View                       = new GridView();
            // A new binder object is created with each view. It is the target of the property-name
            // expressions for the cell bindings, and it also holds the category list that the
            // category update fills.
            _binder                         = new ColoringFilterConditionBindData();
            //
            // create  ( this abowe these code can copy and paste other page / view model )
            //
            string                       rootpath  = _GetBindingRootPath() + ".";
            // Header and visibility paths get this prefix so they resolve from the page's data
            // context. The cell paths below use bare row property names, which resolve against
            // each row item.
            GridView                     gridview  = view.View as GridView;
            //
            // list no
            _listnoColumn = ViewHelper.CreateSimpleGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => ListNoColumnName ) ,
                                                                     BindingBase._GetPropertyName<int>( () => _binder.ListNo ) ,
                                                                     null );
                // The number column gets no visibility path, so only ListNoColumnWidth shows or
                // hides it. The check box column added next is not kept in a field and has no
                // width property.
                gridview.Columns.Add( _listnoColumn );
            //
            // visibility flag
            gridview.Columns.Add( ViewHelper.CreateCheckBoxGridViewColumn( 
                                                      rootpath + BindingBase._GetPropertyName<String>( ()=> HideColumnName ) , null ,
                BindingBase._GetPropertyName<bool>( () => _binder.FilterEnable ) ) ); 
            //
            // host name
            _hostnameColumn = ViewHelper.CreateTextBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => HostNameColumnName ) ,
                                                                      rootpath + BindingBase._GetPropertyName<Visibility>( () => HostNameColumnVisibility ) ,
                                                                      BindingBase._GetPropertyName<string>( () => _binder.FilterHostName ) ,
                                                                      24 );
                // Each text column follows the same pattern: header path, visibility path, row
                // property name and the same final argument.
                gridview.Columns.Add( _hostnameColumn);
            //
            // process name
            _processnameColumn = ViewHelper.CreateTextBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => ProcessNameColumnName ) ,
                                                                         rootpath + BindingBase._GetPropertyName<Visibility>( () => ProcessNameColumnVisibility ) ,
                                                                         BindingBase._GetPropertyName<string>( () => _binder.FilterProcessName ) ,
                                                                         24 );
                gridview.Columns.Add( _processnameColumn );
            //
            // process id
            _processidColumn = ViewHelper.CreateTextBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => ProcessIdColumnName ) ,
                                                                       rootpath + BindingBase._GetPropertyName<Visibility>( () => ProcessIdColumnVisibility ) ,
                                                                       BindingBase._GetPropertyName<string>( () => _binder.FilterProcessId ) ,
                                                                       24 );
                gridview.Columns.Add( _processidColumn );
            //
            // date time
            _datetimeColumn = ViewHelper.CreateDateTimeGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => DateTimeColumnName ) ,
                                                                       rootpath + BindingBase._GetPropertyName<Visibility>( () => DateTimeColumnVisibility ) ,
                                                                       new String[] { 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterFromYear ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterFromMonth ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterFromDay ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterFromHour ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterFromMinutes ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterFromSecond ) } ,
                                                                       new String[] { 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterToYear ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterToMonth ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterToDay ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterToHour ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterToMinutes ) , 
                                                                           BindingBase._GetPropertyName<string>( () => _binder.FilterToSecond ) } );
                // The date and time column binds two arrays of six row properties: year, month,
                // day, hour, minutes and second for the from side, then the same order for the to
                // side.
                gridview.Columns.Add( _datetimeColumn );
            //
            // path
            _callerpathColumn = ViewHelper.CreateTextBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => CallerPathColumnName ) ,
                                                                        rootpath + BindingBase._GetPropertyName<Visibility>( () => CallerPathColumnVisibility ) ,
                                                                        BindingBase._GetPropertyName<string>( () => _binder.FilterPath ) ,
                                                                        24 );
                gridview.Columns.Add( _callerpathColumn );
            //
            // category : using items source was notify property
            _categoryColumn = ViewHelper.CreateComboBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => CategoryColumnName ) ,
                                                                       rootpath + BindingBase._GetPropertyName<Visibility>( () => CategoryColumnVisibility ) ,
                                                                       BindingBase._GetPropertyName<List<string>>( () => _binder.FilterCategories ) ,
                                                                       BindingBase._GetPropertyName<string>( () => _binder.FilterCategory ) ,
                                                                       CategoryItemRectWidth );
                // The Category and Severity columns take their choice lists from row properties,
                // and their rectangle widths from the values Startup set before this method ran.
                gridview.Columns.Add( _categoryColumn );
            //
            // severity
            _severityColumn = ViewHelper.CreateComboBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => SeverityColumnName ) ,
                                                                       rootpath + BindingBase._GetPropertyName<Visibility>( () => SeverityColumnVisibility ) ,
                                                                       BindingBase._GetPropertyName<List<string>>( () => _binder.FilterSeverities ) ,
                                                                       BindingBase._GetPropertyName<string>( () => _binder.FilterSeverity ) , 
                                                                       SeverityItemRectWidth );
               gridview.Columns.Add( _severityColumn );
            //
            // message
            _messageColumn = ViewHelper.CreateTextBoxGridViewColumn( rootpath + BindingBase._GetPropertyName<String>( () => MessageColumnName ) ,
                                                                     rootpath + BindingBase._GetPropertyName<Visibility>( () => MessageColumnVisibility ) ,
                                                                     BindingBase._GetPropertyName<string>( () => _binder.FilterMessage ) ,
                                                                     24 );
               // This is the last column, so the GridView's column order matches the order of the
               // Add calls above.
               gridview.Columns.Add( _messageColumn );

            //
            // items source : create one time only
            //
            String                       m_bindname = rootpath + BindingBase._GetPropertyName<ObservableCollection<VisibilityFilterConditionBindData>>( () => FilterSettingListViewSource );
            // ItemsSource is bound once, here, by path. A collection later assigned to
            // FilterSettingListViewSource reaches the view through this binding rather than by
            // direct assignment.
            view.SetBinding( ListView.ItemsSourceProperty, m_bindname );

            // The caller stores the view in FilterSettingListView. All column fields are set by
            // now, so width writes take effect from this point on.
            return view;
        }

    }
}
