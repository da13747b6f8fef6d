/*
 * View model for a search window over logged entries. Prev, next and advanced commands pack the
 * bound search text, separator characters and column flags into parameter objects and pass them to
 * DomainServiceFactory.Instance.LoggingDataSearcher.Execute. Domain updates come back through
 * _UpdateDomainData and are routed by runtime type to the _UpdateView overloads, which keep
 * _CurrentMatchedViewListId as the start point for the next search. Startup must run first,
 * because it creates _window and the history list that later calls rely on. While a main window
 * exists, closing the window only hides it.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Linq;
using System.Windows.Media.Imaging;

using LoggingFoot.ViewPackages.Base;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Param;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.ViewPackages.SearchWindow.ViewModel
{
    public class VmSearchWindow : ViewModelBase, IFactoryViewModel
    {
        /// <summary>
        /// Heights applied by _IsOptionSettingShowStateHandler; they reach the window through the
        /// two-way Height binding set up in Startup.
        /// </summary>
        private const double _OPTION_SETTINGS_SHOW_HEIGHT = 420d;
        private const double _OPTION_SETTINGS_CLOSE_HEIGHT = 280d;

        /// <summary>
        /// Upper bound on SearchStringHistorySource; once it is reached, adding a new string drops
        /// the last entry.
        /// </summary>
        private const int _MAX_SEARCH_HISTORY_NUM = 20;

        #region "private variable"

        private Window _window { get; set; }
        /// <summary>
        /// Start point sent with each prev/next search. MATCHED, NEXTLIMIT and PREVLIMIT results
        /// update it, as does a row selection in the log view. NOTFOUND leaves it unchanged.
        /// </summary>
        private ulong _CurrentMatchedViewListId { get; set; }
        private string _VIEW_URI = string.Concat(VmViewDefinitions.RootURI, "searchwindow/view/vwsearchwindow.xaml");

        #endregion

        #region "data property"
        public string WindowTitle { get { return GetPropertyData<string>(() => WindowTitle); } set { SetPropertyData<string>(value, () => WindowTitle); } }
        public BitmapSource WindowIcon { get { return GetPropertyData<BitmapSource>(() => WindowIcon); } set { SetPropertyData<BitmapSource>(value, () => WindowIcon); } }
        public double WindowHeight { get { return GetPropertyData<double>(() => WindowHeight); } set { SetPropertyData<double>(value, () => WindowHeight); } }

        /// <summary>
        /// Setting this also runs _IsOptionSettingShowStateHandler, which resizes the window.
        /// </summary>
        public bool IsOptionSettingShowState { get { return GetPropertyData<bool>(() => IsOptionSettingShowState); } set { SetPropertyData(value, () => IsOptionSettingShowState, _IsOptionSettingShowStateHandler); } }
        public char OrSeparatorText { get { return GetPropertyData<char>(() => OrSeparatorText); } set { SetPropertyData<char>(value, () => OrSeparatorText); } }
        public char AndSeparatorText { get { return GetPropertyData<char>(() => AndSeparatorText); } set { SetPropertyData<char>(value, () => AndSeparatorText); } }
        public char WildcardText { get { return GetPropertyData<char>(() => WildcardText); } set { SetPropertyData<char>(value, () => WildcardText); } }

        public bool HostNameColumnInclude { get { return GetPropertyData<bool>(() => HostNameColumnInclude); } set { SetPropertyData<bool>(value, () => HostNameColumnInclude); } }
        public bool ProcessNameColumnInclude { get { return GetPropertyData<bool>(() => ProcessNameColumnInclude); } set { SetPropertyData<bool>(value, () => ProcessNameColumnInclude); } }
        public bool ProcessIdColumnInclude { get { return GetPropertyData<bool>(() => ProcessIdColumnInclude); } set { SetPropertyData<bool>(value, () => ProcessIdColumnInclude); } }
        public bool DateTimeColumnInclude { get { return GetPropertyData<bool>(() => DateTimeColumnInclude); } set { SetPropertyData<bool>(value, () => DateTimeColumnInclude); } }
        public bool CallerPathColumnInclude { get { return GetPropertyData<bool>(() => CallerPathColumnInclude); } set { SetPropertyData<bool>(value, () => CallerPathColumnInclude); } }
        public bool CategoryColumnInclude { get { return GetPropertyData<bool>(() => CategoryColumnInclude); } set { SetPropertyData<bool>(value, () => CategoryColumnInclude); } }
        public bool SeverityColumnInclude { get { return GetPropertyData<bool>(() => SeverityColumnInclude); } set { SetPropertyData<bool>(value, () => SeverityColumnInclude); } }
        public bool MessageColumnInclude { get { return GetPropertyData<bool>(() => MessageColumnInclude); } set { SetPropertyData<bool>(value, () => MessageColumnInclude); } }

        /// <summary>
        /// Setting this runs _SearchStringHandler, which also runs for the empty string assigned in
        /// Startup.
        /// </summary>
        public string SearchString { get { return GetPropertyData<string>(() => SearchString); } set { SetPropertyData<string>(value, () => SearchString, _SearchStringHandler); } }
        public ObservableCollection<string> SearchStringHistorySource { get { return GetPropertyData<ObservableCollection<string>>(() => SearchStringHistorySource); } set { SetPropertyData<ObservableCollection<string>>(value, () => SearchStringHistorySource); } }

        public bool SearchPrevCommandEnable { get { return GetPropertyData<bool>(() => SearchPrevCommandEnable); } set { SetPropertyData<bool>(value, () => SearchPrevCommandEnable); } }
        public bool SearchNextCommandEnable { get { return GetPropertyData<bool>(() => SearchNextCommandEnable); } set { SetPropertyData<bool>(value, () => SearchNextCommandEnable); } }

        #endregion

        #region "property handler"

        private void _IsOptionSettingShowStateHandler(bool value)
        {
            WindowHeight = (value == true) ? _OPTION_SETTINGS_SHOW_HEIGHT : _OPTION_SETTINGS_CLOSE_HEIGHT;
        }

        private void _SearchStringHandler(string value)
        {
            // A null or empty text disables both search directions. Any non-empty text enables
            // both.
            SearchNextCommandEnable = (string.IsNullOrEmpty(value) == false);
            SearchPrevCommandEnable = (string.IsNullOrEmpty(value) == false);
            // Every edit of the text sends a SearchFirstFlagResetParam to the searcher before any
            // search is run with the new text.
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(new SearchFirstFlagResetParam());
        }

        #endregion

        #region "view command"

        /// <summary>
        /// Each read of these properties builds a new CommandHandler around the matching private
        /// handler.
        /// </summary>
        public ICommand WindowOpenCommandRegister { get { return new CommandHandler(_WindowOpenCommandHandler, null); } }
        public ICommand WindowCloseCommandRegister { get { return new CommandHandler(_WindowCloseCommandHandler, null); } }
        public ICommand SearchPrevCommandRegister { get { return new CommandHandler(_SearchPrevCommandHandler, null); } }
        public ICommand SearchNextCommandRegister { get { return new CommandHandler(_SearchNextCommandHandler, null); } }
        public ICommand AdvancedSearchCommandRegister { get { return new CommandHandler(_AdvancedSearchCommandHandler, null); } }

        /// <summary>
        /// The closing handler is attached on open, so later close requests are turned into a hide
        /// while the main window exists.
        /// </summary>
        private void _WindowOpenCommandHandler(object parameter)
        {
            _window.Closing += _OnWindowClosing;
            _window.Topmost = true;
            _window.Show();
        }

        private void _WindowCloseCommandHandler(object parameter)
        {
            // Close raises Closing while the handler is still attached, so with a main window
            // present this only hides the window. The handler is detached afterwards and added
            // again on the next open.
            _window.Close();
            _window.Closing -= _OnWindowClosing;
        }

        private void _SearchPrevCommandHandler(object parameter)
        {
            // The PREV direction and the current matched id tell the searcher where to start. The
            // remaining arguments are the search text, the three token characters and the eight
            // column-include flags.
            var param = new SearchSettingParam(EnumDefinitions.SearchDir.PREV, _CurrentMatchedViewListId, this.SearchString,
                                               this.OrSeparatorText, this.AndSeparatorText, this.WildcardText,
                                               this.HostNameColumnInclude, this.ProcessNameColumnInclude, this.ProcessIdColumnInclude,
                                               this.DateTimeColumnInclude, this.CallerPathColumnInclude, this.CategoryColumnInclude,
                                               this.SeverityColumnInclude, this.MessageColumnInclude);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);

            // The string is recorded only after the search request has been sent.
            _AddSearchStringHistoryList(this.SearchString, this.SearchStringHistorySource);
        }

        private void _SearchNextCommandHandler(object parameter)
        {
            // Same parameter set as the previous-search handler, but with the NEXT direction.
            var param = new SearchSettingParam(EnumDefinitions.SearchDir.NEXT, _CurrentMatchedViewListId, this.SearchString,
                                               this.OrSeparatorText, this.AndSeparatorText, this.WildcardText,
                                               this.HostNameColumnInclude, this.ProcessNameColumnInclude, this.ProcessIdColumnInclude,
                                               this.DateTimeColumnInclude, this.CallerPathColumnInclude, this.CategoryColumnInclude,
                                               this.SeverityColumnInclude, this.MessageColumnInclude);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);

            _AddSearchStringHistoryList(this.SearchString, this.SearchStringHistorySource);
        }

        private void _AdvancedSearchCommandHandler(object parameter)
        {
            // The advanced launch carries no direction and no start id, only the text, token
            // characters and column flags.
            var param = new AdvancedSearchWindowLaunchParam(this.SearchString,
                                                            this.OrSeparatorText, this.AndSeparatorText, this.WildcardText,
                                                            this.HostNameColumnInclude, this.ProcessNameColumnInclude, this.ProcessIdColumnInclude,
                                                            this.DateTimeColumnInclude, this.CallerPathColumnInclude, this.CategoryColumnInclude,
                                                            this.SeverityColumnInclude, this.MessageColumnInclude);
            DomainServiceFactory.Instance.LoggingDataSearcher.Execute(param);

            // Goes through _OnWindowClosing, so while a main window exists this window is hidden
            // rather than destroyed.
            _window.Close();
        }

        #endregion

        #region "view model method"

        /// <summary>
        /// Creates the view from _VIEW_URI. If creation returns null, none of the state below is
        /// set and _window stays unassigned.
        /// </summary>
        public override void Startup(object context)
        {
            var view = CreateView<Window>(_VIEW_URI);
            if(view != null)
            {
                view.DataContext = context;
                // _window must be set before the binding, because _GetBindingRootPath reads its
                // DataContext.
                _window = view;

                // Bind to window's height
                _window.SetBinding(FrameworkElement.HeightProperty, new Binding
                {
                    Path = new PropertyPath(_GetBindingRootPath() + "." + _GetPropertyName<double>(() => WindowHeight)),
                    Mode = BindingMode.TwoWay,
                });

                // The binding already exists, so the handler's WindowHeight of 280 reaches the
                // window at once.
                IsOptionSettingShowState = false;
                // Runs _SearchStringHandler, which disables both search commands and resets the
                // searcher's first-search flag.
                SearchString = string.Empty;
                // _UpdateView for column flags reads Count on this list, so it has to exist before
                // domain updates arrive.
                SearchStringHistorySource = new ObservableCollection<string>();
                WindowIcon = GetAppResourceImage("Search64_Color.png");
            }
        }

        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The dynamic cast makes the runtime type of dda pick the _UpdateView overload. An
            // accessor type with no matching overload fails at run time in the binder.
            _UpdateView((dynamic)dda);
        }

        protected override string _GetBindingRootPath()
        {
            // Expects the DataContext set in Startup to be a VmViewController. The name of its
            // SearchWindow property becomes the prefix of binding paths, such as the one for
            // WindowHeight.
            var context = _window.DataContext as VmViewController;
            return _GetPropertyName<ViewModelBase>(() => context.SearchWindow);
        }

        #endregion

        #region "ui language"

        public override void UpdateUILanguage()
        {
            WindowTitle = Language.CAP_SEARCH_WINDOW_TITLE;
        }

        #endregion

        #region "concrete update method"

        private void _UpdateView(SearchIncludingDataAccessor dda)
        {
            // Domain column flags are copied only while the history is empty, that is, before any
            // search string has been recorded. After that, domain updates no longer override the
            // user's choices.
            if(this.SearchStringHistorySource.Count == 0)
            {
                var data = dda.GetData();
                this.HostNameColumnInclude = data.HostNameColumnInclude;
                this.ProcessNameColumnInclude = data.ProcessNameColumnInclude;
                this.ProcessIdColumnInclude = data.ProcessIdColumnInclude;
                this.DateTimeColumnInclude = data.DateTimeColumnInclude;
                this.CallerPathColumnInclude = data.CallerPathColumnInclude;
                this.CategoryColumnInclude = data.CategoryColumnInclude;
                this.SeverityColumnInclude = data.SeverityColumnInclude;
                this.MessageColumnInclude = data.MessageColumnInclude;
            }
        }

        private void _UpdateView(SearchTokenDataAccessor dda)
        {
            // Token characters are always overwritten, unlike the column flags.
            var data = dda.GetData();
            this.OrSeparatorText = data.OrSeparator;
            this.AndSeparatorText = data.AndSeparator;
            this.WildcardText = data.WildCard;
        }

        private void _UpdateView(SearchResultDataAccessor dda)
        {
            var data = dda.GetData();

            // Gives a caption of the form "<product name> - <window title>".
            var caption = string.Format("{0} - {1}", VmViewDefinitions.ProductName, Language.CAP_SEARCH_WINDOW_TITLE);
            string message = null;

            // A plain match updates the start point silently. Hitting either end keeps the
            // returned id and shows an information box. Any other result value does nothing here.
            switch (data.Result)
            {
                case EnumDefinitions.SearchResult.MATCHED:
                    _CurrentMatchedViewListId = data.MatchedId;
                    break;
                case EnumDefinitions.SearchResult.NEXTLIMIT:
                    _CurrentMatchedViewListId = data.MatchedId;
                    message = Language.MSG_SEARCH_RESULT_SEARCHED_LAST;
                    MessageBox.Show(_window, message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case EnumDefinitions.SearchResult.PREVLIMIT:
                    _CurrentMatchedViewListId = data.MatchedId;
                    message = Language.MSG_SEARCH_RESULT_SEARCHED_FIRST;
                    MessageBox.Show(_window, message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                // No id is taken from the result, so the next search starts from the same place as
                // before.
                case EnumDefinitions.SearchResult.NOTFOUND:
                    message = Language.MSG_SEARCH_RESULT_NOT_FOUND;
                    MessageBox.Show(_window, message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
            }
        }

        private void _UpdateView(LoggingViewSelectedDataAcceessor dda)
        {
            // Selecting a row in the log view moves the start point, so the next prev/next search
            // continues from that row.
            var data = dda.GetData();
            _CurrentMatchedViewListId = data.Id;
        }

        #endregion

        #region "win32 handler"

        private void _OnWindowClosing(object sender, CancelEventArgs e)
        {
            // launch "top window" is just hide. You need be able to access close command to release window object
            if(Application.Current.MainWindow == null)
            {
                return;
            }

            // Cancelling and hiding keeps this window object alive for the next open command.
            e.Cancel = true;
            (sender as Window).Hide();
        }

        #endregion

        #region "util"

        /// <summary>
        /// Most-recent-first history. A string already present is left where it is. Otherwise every
        /// entry shifts down one slot and the new string goes to index 0.
        /// </summary>
        private void _AddSearchStringHistoryList(string search, ObservableCollection<string> list)
        {
            if (list.Contains(search) == false)
            {
                var num = list.Count;
                // Below the cap, an empty slot is appended so the shift has room. At the cap, the
                // shift overwrites the last entry, which drops it.
                if (num < _MAX_SEARCH_HISTORY_NUM)
                {
                    list.Add(string.Empty);
                    num = list.Count;
                }

                // Copies from the end backwards so no entry is overwritten before it is moved.
                // Example: ["b","a"] plus "c" grows to ["b","a",""] with num 3. Then loop 1 sets
                // [2]="a", loop 2 sets [1]="b", and [0]="c", giving ["c","b","a"].
                for (int loop = 1; loop < num; loop++)
                {
                    list[num - loop] = list[num - loop - 1];
                }
                list[0] = search;
            }
        }

        #endregion
    }
}
