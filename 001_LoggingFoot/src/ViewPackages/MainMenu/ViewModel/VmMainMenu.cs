/*
 * Backs the main menu page: it keeps bindable flags for menu items, passes the user's menu choices
 * on to the domain services, and updates the flags when the domain sends data back. Flags that
 * have a change handler copy their new value to the toolbar view model, so a menu item and its
 * toolbar button are enabled together. Settings changes (visible columns, topmost, hiding in the
 * tray, language) and logging-state commands are sent as param objects to the domain services.
 * Domain data comes back through _UpdateDomainData and is routed by its runtime type to one of the
 * _UpdateView overloads. Startup must run first: it loads the page, creates the tray icon and sets
 * the first enabled states.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Diagnostics;
//- Standard library
using LoggingFoot.Infrastructure.Language;
//- Domain access library
using LoggingFoot.Domain;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Domain.Data;
//- user control library
using LoggingFoot.ViewPackages.Base;
using LoggingFoot.ViewPackages.ToolBar.ViewModel;
using System.IO;
using WF = System.Windows.Forms;

namespace LoggingFoot.ViewPackages.MainMenu.ViewModel
{
    //---------------------------------------------
    // Menu controller
    public class VmMainMenu : ViewModelBase, IFactoryViewModel
    {
        //---------------------------------------------

        private const string _TRAYICON_SHOW_WINDOW = "Show Window";
        /// <summary>
        /// These four strings are tag ids stored on the tray context menu items and matched in the
        /// click and popup handlers; the captions the user sees come from Language instead.
        /// </summary>
        private const string _TRAYICON_RESUME_LOGGING = "Resume";
        private const string _TRAYICON_PAUSE_LOGGING = "Pause";
        private const string _TRAYICON_SUSPEND_LOGGING = "Suspend";

        /// <summary>
        /// The folder is joined to VmViewDefinitions.ExecutionPath by plain string concatenation,
        /// so the trailing backslash is what separates it from the file name.
        /// </summary>
        private const string _HELP_FOLDER = @"help\";

        /// <summary>
        /// _ShowHelpCommandHandler picks the Japanese file when LanguageJP is true and this English
        /// one in every other case, including before any language has been chosen.
        /// </summary>
        private const string _HELP_FILE_JP = "LoggingFoot_Man-JP.pdf";
        private const string _HELP_FILE_EN = "LoggingFoot_Man-EN.pdf";

        /// <summary>
        /// Stays null until Startup runs with a loaded view; the icon is only shown while the
        /// window state is HIDE_IN_TASKTRAY (see the WindowStateDataAccessor update).
        /// </summary>
        private WF.NotifyIcon _notifyIcon
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the loaded menu page; _GetBindingRootPath reads its DataContext, so this must be
        /// set before the binding root is asked for.
        /// </summary>
        public Page MainMenuPage
        {
            get { return GetPropertyData(() => MainMenuPage); }
            set { SetPropertyData(value, () => MainMenuPage); }
        }

        /// <summary>
        /// Each flag is stored through GetPropertyData/SetPropertyData, keyed by the property
        /// expression; the optional third argument of SetPropertyData is a handler that receives
        /// the new value, and here it copies the value to the matching toolbar flag.
        /// </summary>
        public bool LogFileOpenCommandEnabled
        {
            get { return GetPropertyData(() => LogFileOpenCommandEnabled); }
            set { SetPropertyData(value, () => LogFileOpenCommandEnabled, _LogFileOpenCommandEnabledHandler); }
        }

        public bool LogFileSaveCommandEnabled
        {
            get { return GetPropertyData(() => LogFileSaveCommandEnabled); }
            set { SetPropertyData(value, () => LogFileSaveCommandEnabled, _LogFileSaveCommandEnabledHandler); }
        }

        /// <summary>
        /// Unlike its neighbours, this flag has no handler, so it is only a bound value on the menu
        /// and has no toolbar counterpart to update.
        /// </summary>
        public bool LogSelectAllCommandEnabled
        {
            get { return GetPropertyData(() => LogSelectAllCommandEnabled); }
            set { SetPropertyData(value, () => LogSelectAllCommandEnabled); }
        }

        public bool LogSearchCommandEnabled
        {
            get { return GetPropertyData(() => LogSearchCommandEnabled); }
            set { SetPropertyData(value, () => LogSearchCommandEnabled, _LogSearchCommandEnabledHandler); }
        }

        public bool LogAdvancedSearchCommandEnabled
        {
            get { return GetPropertyData(() => LogAdvancedSearchCommandEnabled); }
            set { SetPropertyData(value, () => LogAdvancedSearchCommandEnabled, _LogAdvancedSearchCommandEnabledHandler); }
        }

        public bool LogCopyCommandEnabled
        {
            get { return GetPropertyData(() => LogCopyCommandEnabled); }
            set { SetPropertyData(value, () => LogCopyCommandEnabled, _LogCopyCommandEnabledHandler); }
        }

        public bool LogClearCommandEnabled
        {
            get { return GetPropertyData(() => LogClearCommandEnabled); }
            set { SetPropertyData(value, () => LogClearCommandEnabled, _LogClearCommandEnabledHandler); }
        }

        /// <summary>
        /// Besides driving the menu item, this flag decides the direction of
        /// _LogCollectCommandHandler and sets the Enabled state of the Resume item in the tray
        /// menu.
        /// </summary>
        public bool LogResumeCommandEnabled
        {
            get { return GetPropertyData(() => LogResumeCommandEnabled); }
            set { SetPropertyData(value, () => LogResumeCommandEnabled, _LogResumeCommandEnabledHandler); }
        }

        /// <summary>
        /// The three Selected flags act as a radio group: the Resume, Pause and Suspend handlers
        /// each set one to true and the other two to false, and the tray menu shows them as check
        /// marks.
        /// </summary>
        public bool LogResumeCommandSelected
        {
            get { return GetPropertyData(() => LogResumeCommandSelected); }
            set { SetPropertyData(value, () => LogResumeCommandSelected); }
        }

        public bool LogPauseCommandEnabled
        {
            get { return GetPropertyData(() => LogPauseCommandEnabled); }
            set { SetPropertyData(value, () => LogPauseCommandEnabled, _LogPauseCommandEnabledHandler); }
        }

        public bool LogPauseCommandSelected
        {
            get { return GetPropertyData(() => LogPauseCommandSelected); }
            set { SetPropertyData(value, () => LogPauseCommandSelected); }
        }

        public bool LogSuspendCommandEnabled
        {
            get { return GetPropertyData(() => LogSuspendCommandEnabled); }
            set { SetPropertyData(value, () => LogSuspendCommandEnabled, _LogSuspendCommandEnabledHandler); }
        }

        public bool LogSuspendCommandSelected
        {
            get { return GetPropertyData(() => LogSuspendCommandSelected); }
            set { SetPropertyData(value, () => LogSuspendCommandSelected); }
        }

        /// <summary>
        /// Each column flag's handler sends all nine column flags to the settings service, so
        /// changing one column always sends the full column set.
        /// </summary>
        public bool BookMarkColumnSelected
        {
            get { return GetPropertyData(() => BookMarkColumnSelected); }
            set { SetPropertyData(value, () => BookMarkColumnSelected, _BookMarkColumnSelectedHandler); }
        }

        public bool HostNameColumnSelected
        {
            get { return GetPropertyData(() => HostNameColumnSelected); }
            set { SetPropertyData(value, () => HostNameColumnSelected, _HostNameColumnSelectedHandler); }
        }

        public bool ProcessNameColumnSelected
        {
            get { return GetPropertyData(() => ProcessNameColumnSelected); }
            set { SetPropertyData(value, () => ProcessNameColumnSelected, _ProcessNameColumnSelectedHandler); }
        }

        public bool ProcessIdColumnSelected
        {
            get { return GetPropertyData(() => ProcessIdColumnSelected); }
            set { SetPropertyData(value, () => ProcessIdColumnSelected, _ProcessIdColumnSelectedHandler); }
        }

        public bool DateTimeColumnSelected
        {
            get { return GetPropertyData(() => DateTimeColumnSelected); }
            set { SetPropertyData(value, () => DateTimeColumnSelected, _DateTimeColumnSelectedHandler); }
        }

        public bool CallerPathColumnSelected
        {
            get { return GetPropertyData(() => CallerPathColumnSelected); }
            set { SetPropertyData(value, () => CallerPathColumnSelected, _CallerPathColumnSelectedHandler); }
        }

        public bool CategoryColumnSelected
        {
            get { return GetPropertyData(() => CategoryColumnSelected); }
            set { SetPropertyData(value, () => CategoryColumnSelected, _CategoryColumnSelectedHandler); }
        }

        public bool SeverityColumnSelected
        {
            get { return GetPropertyData(() => SeverityColumnSelected); }
            set { SetPropertyData(value, () => SeverityColumnSelected, _SeverityColumnSelectedHandler); }
        }

        public bool MessageColumnSelected
        {
            get { return GetPropertyData(() => MessageColumnSelected); }
            set { SetPropertyData(value, () => MessageColumnSelected, _MessageColumnSelectedHandler); }
        }

        /// <summary>
        /// Only the language command handlers set these two flags, and each handler sets one true
        /// and the other false; before either runs both are false.
        /// </summary>
        public bool LanguageJP
        {
            get { return GetPropertyData(() => LanguageJP); }
            set { SetPropertyData(value, () => LanguageJP); }
        }

        public bool LanguageEN
        {
            get { return GetPropertyData(() => LanguageEN); }
            set { SetPropertyData(value, () => LanguageEN); }
        }

        /// <summary>
        /// The handler sends this value as the topmost part of a ViewStateParam; the window-state
        /// update writes it back without invoking the handler.
        /// </summary>
        public bool AllwaysTopMostSelected
        {
            get { return GetPropertyData(() => AllwaysTopMostSelected); }
            set { SetPropertyData(value, () => AllwaysTopMostSelected, _AllwaysTopMostSelectedHandler); }
        }

        /// <summary>
        /// Checking this asks the settings service to hide the window in the tray, and unchecking
        /// it asks for the normal window; the tray icon itself is shown or hidden later, when
        /// WindowStateDataAccessor data arrives.
        /// </summary>
        public bool HideInTaskTraySelected
        {
            get { return GetPropertyData(() => HideInTaskTraySelected); }
            set { SetPropertyData(value, () => HideInTaskTraySelected, _HideInTaskTraySelectedHandler); }
        }

        /// <summary>
        /// Also checked at the start of _ApplyFilterCommandHandler, so a disabled flag stops the
        /// command even if it is invoked directly.
        /// </summary>
        public bool ApplyFilterCommandEnabled
        {
            get { return GetPropertyData(() => ApplyFilterCommandEnabled); }
            set { SetPropertyData(value, () => ApplyFilterCommandEnabled, _ApplyFilterCommandEnabledHandler); }
        }

        public bool GeneralSettingsOpenCommandEnabled
        {
            get { return GetPropertyData(() => GeneralSettingsOpenCommandEnabled); }
            set { SetPropertyData(value, () => GeneralSettingsOpenCommandEnabled, _GeneralSettingsOpenCommandEnabledHandler); }
        }

        public bool VisibilityFilterOpenCommandEnabled
        {
            get { return GetPropertyData(() => VisibilityFilterOpenCommandEnabled); }
            set { SetPropertyData(value, () => VisibilityFilterOpenCommandEnabled, _VisibilityFilterOpenCommandEnabledHandler); }
        }

        public bool ColoringFilterOpenCommandEnabled
        {
            get { return GetPropertyData(() => ColoringFilterOpenCommandEnabled); }
            set { SetPropertyData(value, () => ColoringFilterOpenCommandEnabled, _ColoringFilterOpenCommandEnabledHandler); }
        }

        public bool AdvancedSettingsOpenCommandEnabled
        {
            get { return GetPropertyData(() => AdvancedSettingsOpenCommandEnabled); }
            set { SetPropertyData(value, () => AdvancedSettingsOpenCommandEnabled, _AdvancedSettingsOpenCommandEnabledHandler); }
        }

        /// <summary>
        /// Every handler from here down to ApplyFilter has the same shape: it casts the
        /// controller's ToolBar to VmToolBar and sets the matching flag there, so the toolbar
        /// follows each change made to the menu.
        /// </summary>
        private void _LogFileOpenCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).FileOpenEnabled = value;
        }

        private void _LogFileSaveCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).FileSaveEnabled = value;
        }

        private void _LogSearchCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogSearchEnabled = value;
        }

        private void _LogAdvancedSearchCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogAdvancedSearchEnabled = value;
        }

        private void _LogCopyCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogCopyEnabled = value;
        }

        private void _LogClearCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogClearEnabled = value;
        }

        /// <summary>
        /// Resume, Pause and Suspend are mirrored one by one, so after a logging-state update the
        /// toolbar shows the same three enabled states as the menu.
        /// </summary>
        private void _LogResumeCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogResumeEnabled = value;
        }

        private void _LogPauseCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogPauseEnabled = value;
        }

        private void _LogSuspendCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).LogSuspendEnabled = value;
        }

        private void _GeneralSettingsOpenCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).GeneralSettingsEnabled = value;
        }

        private void _VisibilityFilterOpenCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).VisibilityFilterEnabled = value;
        }

        private void _ColoringFilterOpenCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).ColoringFilterEnabled = value;
        }

        private void _AdvancedSettingsOpenCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).AdvancedSettingsEnabled = value;
        }

        /// <summary>
        /// Keeps the toolbar's Apply Filter button in step with ApplyFilterCommandEnabled, which
        /// the logging-state update sets equal to the resume flag.
        /// </summary>
        private void _ApplyFilterCommandEnabledHandler(bool value)
        {
            (VmViewController.ViewController.ToolBar as VmToolBar).ApplyFilterEnabled = value;
        }

        /// <summary>
        /// The window state is passed as null, so this param carries only the new topmost value.
        /// </summary>
        private void _AllwaysTopMostSelectedHandler(bool value)
        {
            ViewStateParam appParam = new ViewStateParam(value, default(EnumDefinitions.WindowStates?));
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(appParam);
        }

        private void _HideInTaskTraySelectedHandler(bool value)
        {
            // Maps the check box to a window state: true gives HIDE_IN_TASKTRAY and false gives
            // SHOW_WINDOW_NORMALY.
            EnumDefinitions.WindowStates windowState = value ?
                EnumDefinitions.WindowStates.HIDE_IN_TASKTRAY : EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY;

            // Sends the current topmost flag together with the new window state, so changing tray
            // hiding also restates the topmost choice already in effect.
            ViewStateParam appParam = new ViewStateParam(AllwaysTopMostSelected, windowState);
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(appParam);
        }

        /// <summary>
        /// Builds the full nine-column set, with the new value in the bookmark slot and the current
        /// values of the other flags; for example, unchecking Bookmark while all others are shown
        /// sends (false, true, true, true, true, true, true, true, true).
        /// </summary>
        private void _BookMarkColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                value,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// Same pattern as the bookmark handler; the new value goes in the second, host-name slot
        /// and the other eight are read from the current flags.
        /// </summary>
        private void _HostNameColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                value,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// The argument order must match the ColumnVisibilityParam constructor; here the new value
        /// is the third, process-name argument.
        /// </summary>
        private void _ProcessNameColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                value,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        private void _ProcessIdColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                value,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// The new value takes the fifth, date-time slot; the remaining columns keep their current
        /// flag values.
        /// </summary>
        private void _DateTimeColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                value,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        private void _CallerPathColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                value,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        private void _CategoryColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                value,
                                                SeverityColumnSelected,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        private void _SeverityColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                value,
                                                MessageColumnSelected);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// The message column is the last constructor argument, so the new value goes at the end
        /// and the other eight come first.
        /// </summary>
        private void _MessageColumnSelectedHandler(bool value)
        {
            ColumnVisibilityParam param = new ColumnVisibilityParam(
                                                BookMarkColumnSelected,
                                                HostNameColumnSelected,
                                                ProcessNameColumnSelected,
                                                ProcessIdColumnSelected,
                                                DateTimeColumnSelected,
                                                CallerPathColumnSelected,
                                                CategoryColumnSelected,
                                                SeverityColumnSelected,
                                                value);

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        //---------------------------------------------
        public ICommand LogCollectCommandRegister
        {
            get
            {
                // The getter builds a new CommandHandler on every read, wrapping the private
                // handler method, with null as its second argument.
                return new CommandHandler(_LogCollectCommandHandler, null);
            }
        }

        public ICommand LogResumeCommandRegister
        {
            get
            {
                return new CommandHandler(_LogResumeCommandHandler, null);
            }
        }

        public ICommand LogPauseCommandRegister
        {
            get
            {
                return new CommandHandler(_LogPauseCommandHandler, null);
            }
        }

        public ICommand LogSuspendCommandRegister
        {
            get
            {
                return new CommandHandler(_LogSuspendCommandHandler, null);
            }
        }

        public ICommand ApplyFilterCommandRegister
        {
            get
            {
                return new CommandHandler(_ApplyFilterCommandHandler, null);
            }
        }

        public ICommand ShowHelpCommandRegister
        {
            get
            {
                return new CommandHandler(_ShowHelpCommandHandler, null);
            }
        }

        public ICommand LanguageJpCommandRegister
        {
            get
            {
                return new CommandHandler(_LanguageJpCommandHandler, null);
            }
        }

        public ICommand LanguageEnCommandRegister
        {
            get
            {
                return new CommandHandler(_LanguageEnCommandHandler, null);
            }
        }

        /// <summary>
        /// Toggles collection based on the resume flag rather than on a stored state; the STOPPED
        /// starting value is always replaced by one of the two branches.
        /// </summary>
        private void _LogCollectCommandHandler(object parameter)
        {
            EnumDefinitions.LoggingStates loggingState = EnumDefinitions.LoggingStates.STOPPED;

            // The resume flag is true when logging is paused or suspended (see the logging-state
            // update), so this call starts logging; for example, in PAUSING it sends LOGGING, and
            // in LOGGING it sends STOPPED.
            if (LogResumeCommandEnabled) //start logging
            {
                loggingState = EnumDefinitions.LoggingStates.LOGGING;
            }
            else //stop logging
            {
                loggingState = EnumDefinitions.LoggingStates.STOPPED;
            }

            DomainServiceFactory.Instance.LoggingDataReceiver.Execute(new LoggingStateParam(loggingState));
        }

        /// <summary>
        /// Marks Resume as the selected radio item and then asks the data receiver to switch to
        /// LOGGING; the enabled flags change later, when the new logging state comes back from the
        /// domain.
        /// </summary>
        private void _LogResumeCommandHandler(object parameter)
        {
            LogResumeCommandSelected = true;
            LogPauseCommandSelected = false;
            LogSuspendCommandSelected = false;

            // The receiver service takes the requested state as a LoggingStateParam; this handler
            // and the tray menu's Resume item both end up here.
            LoggingStateParam param = new LoggingStateParam(EnumDefinitions.LoggingStates.LOGGING);
            DomainServiceFactory.Instance.LoggingDataReceiver.Execute(param);
        }

        /// <summary>
        /// Marks Pause as selected and requests the PAUSING state, following the same flow as
        /// Resume.
        /// </summary>
        private void _LogPauseCommandHandler(object parameter)
        {
            LogResumeCommandSelected = false;
            LogPauseCommandSelected = true;
            LogSuspendCommandSelected = false;

            LoggingStateParam param = new LoggingStateParam(EnumDefinitions.LoggingStates.PAUSING);
            DomainServiceFactory.Instance.LoggingDataReceiver.Execute(param);
        }

        /// <summary>
        /// Marks Suspend as selected and requests the SUSPEND state.
        /// </summary>
        private void _LogSuspendCommandHandler(object parameter)
        {
            LogResumeCommandSelected = false;
            LogPauseCommandSelected = false;
            LogSuspendCommandSelected = true;

            LoggingStateParam param = new LoggingStateParam(EnumDefinitions.LoggingStates.SUSPEND);
            DomainServiceFactory.Instance.LoggingDataReceiver.Execute(param);
        }

        /// <summary>
        /// Returns without doing anything while filtering is disabled, which the logging-state
        /// update does whenever logging is active.
        /// </summary>
        private void _ApplyFilterCommandHandler(object parameter)
        {
            if (!ApplyFilterCommandEnabled)
            {
                return;
            }

            // FilterApplyParam carries no data; the data view service applies whatever filter it
            // currently holds.
            FilterApplyParam param = new FilterApplyParam();
            DomainServiceFactory.Instance.LoggingDataView.Execute(param);
        }

        /// <summary>
        /// The order matters: the flags are set first, then the culture is changed, then the UI is
        /// redrawn so localized text is loaded in the new culture, and finally the choice is saved
        /// through the settings service.
        /// </summary>
        private void _LanguageJpCommandHandler(object parameter)
        {
            LanguageJP = true;
            LanguageEN = false;

            CultureInfo cultureInfo = new CultureInfo("ja-JP");

            // LanguageManager switches the culture used for localized strings such as the Language
            // captions used in the tray menu and messages.
            LanguageManager.Instance.ChangeCultureInfo(cultureInfo);

            // Without this refresh, texts already on screen would stay in the old language until
            // they were next rebuilt.
            VmViewController.ViewController.UpdateUI();

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(
                new SelectedLanguageParam(EnumDefinitions.SelectedLanguage.JAPANESE));
        }

        /// <summary>
        /// English version of the language handler, with the same order of steps and the en-US
        /// culture.
        /// </summary>
        private void _LanguageEnCommandHandler(object parameter)
        {
            LanguageJP = false;
            LanguageEN = true;

            CultureInfo cultureInfo = new CultureInfo("en-US");

            LanguageManager.Instance.ChangeCultureInfo(cultureInfo);

            VmViewController.ViewController.UpdateUI();

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(
                new SelectedLanguageParam(EnumDefinitions.SelectedLanguage.ENGLISH));
        }

        /// <summary>
        /// Builds the help path from the execution folder, the help folder and a language-specific
        /// file, then opens it. A missing file and any exception while opening both end in a
        /// warning dialog rather than an error thrown to the caller.
        /// </summary>
        private void _ShowHelpCommandHandler(object parameter)
        {
            // For example, with LanguageJP false the path is ExecutionPath + "help\" +
            // "LoggingFoot_Man-EN.pdf".
            string documentFolder = VmViewDefinitions.ExecutionPath + _HELP_FOLDER;
            string helpFileName = LanguageJP ? _HELP_FILE_JP : _HELP_FILE_EN;

            string helpFilePath = documentFolder + helpFileName;

            try
            {
                // A missing file is reported with its full path in a warning, so the user can see
                // where the manual was expected.
                if (File.Exists(helpFilePath))
                {
                    // Process.Start with a document path opens it in the program registered for
                    // that file type, not in this application.
                    Process.Start(helpFilePath);
                }
                else
                {
                    string message = string.Format(Language.MSG_HELP_FILE_NOT_FOUND, helpFilePath);

                    VmViewDefinitions.ShowErrorMessage(VmViewDefinitions.CurrentMainWindow,
                                                       EnumDefinitions.ErrorLevels.WARNING, message);
                }
            }
            catch
            {
                // Any exception from the existence check or from starting the viewer lands here
                // and is turned into a warning that includes the path.
                string message = string.Format(Language.MSG_HELP_FILE_TROUBLE, helpFilePath);

                VmViewDefinitions.ShowErrorMessage(VmViewDefinitions.CurrentMainWindow,
                                                   EnumDefinitions.ErrorLevels.WARNING, message);
            }
        }

        //---------------------------------------------
        // view initialization

        private string _VIEW_URI = VmViewDefinitions.RootURI + "mainmenu/view/vwMainMenu.xaml";

        //---------------------------------------------
        // Constructer
        public VmMainMenu()
        {

        }

        //---------------------------------------------
        // IFactoryViewModel 
        public override void Startup(object context)
        {
            // If the page cannot be created, the whole method does nothing: no page is stored, no
            // tray icon is built and no enabled flags are set.
            Page view = this.CreateView<Page>(_VIEW_URI);

            // Everything below depends on a loaded view, including _notifyIcon, which later
            // window-state updates use.
            if (view != null)
            {
                //---------------------------------------------
                // view datacontext bind
                view.DataContext = context;

                //---------------------------------------------
                // menu page
                MainMenuPage = view;
                
                //---------------------------------------------
                // task tray icon
                var info = VmViewDefinitions.ProductVersionInfo;
                // The icon is read from an application resource stream and passed straight to
                // System.Drawing.Icon.
                Stream iconStream = GetAppResourceStream("LoggingFoot.ico");

                // The tray icon starts hidden; it becomes visible only when the window state
                // becomes HIDE_IN_TASKTRAY.
                _notifyIcon = new WF.NotifyIcon();
                _notifyIcon.Text = _GetProductName(info);
                _notifyIcon.Icon = new System.Drawing.Icon(iconStream);
                _notifyIcon.Visible = false;
                // A left click restores the window (see _OnNotifyIconMouseUp); the right click is
                // left to the NotifyIcon, which shows its ContextMenu.
                _notifyIcon.MouseUp += _OnNotifyIconMouseUp;
                // The menu is created empty here; its items are filled in each time it pops up.
                _notifyIcon.ContextMenu = _CreateContextMenu();

                //---------------------------------------------
                // toolbar menu

                LogFileOpenCommandEnabled = true;
                // Save, search, copy and clear start disabled because no log records exist yet;
                // record or archive data enables them later.
                LogFileSaveCommandEnabled = false;
                LogSearchCommandEnabled = false;
                LogAdvancedSearchCommandEnabled = false;
                LogCopyCommandEnabled = false;
                LogClearCommandEnabled = false;
                // All three logging-state commands start enabled; the first logging-state update
                // narrows them to the moves allowed from the current state.
                LogResumeCommandEnabled = true;
                LogPauseCommandEnabled = true;
                LogSuspendCommandEnabled = true;

                GeneralSettingsOpenCommandEnabled = true;
                VisibilityFilterOpenCommandEnabled = true;
                ColoringFilterOpenCommandEnabled = true;
                AdvancedSettingsOpenCommandEnabled = true;
                // Setting these through the properties also runs their handlers, so the toolbar
                // receives the same starting states.
                ApplyFilterCommandEnabled = true;
            }
        }

        //---------------------------------------------
        // Domain Data registration

        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The dynamic cast makes C# pick the _UpdateView overload from the accessor's runtime
            // type; an accessor type with no matching overload makes this call fail at run time.
            _UpdateView((dynamic)dda);
        }

        //---------------------------------------------
        // Binding Context Root

        protected override string _GetBindingRootPath()
        {
            // Returns the name of the controller's MainMenu property, taken from an expression
            // instead of a string literal, so the binding root follows that property's name.
            VmViewController context = MainMenuPage.DataContext as VmViewController;
            return BindingBase._GetPropertyName<ViewModelBase>(() => context.MainMenu);
        }

        //---------------------------------------------
        // view update Task

        private void _UpdateView(CurrentLoggingStateDataAccessor dda)
        {
            // Turns the current logging state into the enabled flags for the three logging
            // commands and Apply Filter.
            LoggingStateData loggingState = dda.GetData();
    
            // Resume is allowed in any paused or suspended state; for example, with PAUSING,
            // resume=true, pause=false and suspend=true, while with LOGGING, resume=false,
            // pause=true and suspend=true.
            bool resumeLogging = (loggingState.LoggingState == EnumDefinitions.LoggingStates.PAUSING) ||
                                 (loggingState.LoggingState == EnumDefinitions.LoggingStates.SUSPEND) ||
                                 (loggingState.LoggingState == EnumDefinitions.LoggingStates.FILEPAU) ||
                                 (loggingState.LoggingState == EnumDefinitions.LoggingStates.FILESUS);
            bool pauseLogging = (loggingState.LoggingState == EnumDefinitions.LoggingStates.LOGGING) ||
                                (loggingState.LoggingState == EnumDefinitions.LoggingStates.SUSPEND) ||
                                (loggingState.LoggingState == EnumDefinitions.LoggingStates.FILESUS);
            bool suspendLogging = (loggingState.LoggingState == EnumDefinitions.LoggingStates.LOGGING) ||
                                  (loggingState.LoggingState == EnumDefinitions.LoggingStates.PAUSING) ||
                                  (loggingState.LoggingState == EnumDefinitions.LoggingStates.FILEPAU);

            LogResumeCommandEnabled = resumeLogging;
            LogPauseCommandEnabled = pauseLogging;
            LogSuspendCommandEnabled = suspendLogging;
            // Filtering follows the resume flag, so it is enabled only while logging is paused or
            // suspended and is disabled while LOGGING.
            ApplyFilterCommandEnabled = resumeLogging;
        }

        /// <summary>
        /// Enables the record-related commands once at least one record exists; an empty list
        /// leaves the flags as they are, so earlier enables are not undone.
        /// </summary>
        private void _UpdateView(LoggingRecordDataAccessor dda)
        {
            if (dda.GetAll().Count > 0)
            {
                // The check before each assignment means the setter, and with it the toolbar
                // handler, runs only when a flag actually changes from false to true.
                if (!LogFileSaveCommandEnabled)
                {
                    LogFileSaveCommandEnabled = true;
                }

                if (!LogSearchCommandEnabled)
                {
                    LogSearchCommandEnabled = true;
                }

                if (!LogAdvancedSearchCommandEnabled)
                {
                    LogAdvancedSearchCommandEnabled = true;
                }

                if (!LogCopyCommandEnabled)
                {
                    LogCopyCommandEnabled = true;
                }

                if (!LogClearCommandEnabled)
                {
                    LogClearCommandEnabled = true;
                }

                if (!LogSelectAllCommandEnabled)
                {
                    LogSelectAllCommandEnabled = true;
                }
            }
        }

        /// <summary>
        /// Archived records enable the same commands as live records, using the same rules.
        /// </summary>
        private void _UpdateView(LoggingArchiveDataAccessor dda)
        {
            if (dda.GetAll().Count > 0)
            {
                if (!LogFileSaveCommandEnabled)
                {
                    LogFileSaveCommandEnabled = true;
                }

                if (!LogSearchCommandEnabled)
                {
                    LogSearchCommandEnabled = true;
                }

                if (!LogAdvancedSearchCommandEnabled)
                {
                    LogAdvancedSearchCommandEnabled = true;
                }

                if (!LogCopyCommandEnabled)
                {
                    LogCopyCommandEnabled = true;
                }

                if (!LogClearCommandEnabled)
                {
                    LogClearCommandEnabled = true;
                }

                if (!LogSelectAllCommandEnabled)
                {
                    LogSelectAllCommandEnabled = true;
                }
            }
        }

        /// <summary>
        /// Clearing the log disables every record-related command, including Select All, and the
        /// toolbar is updated through the setters' handlers.
        /// </summary>
        private void _UpdateView(LoggingClearedDataAccessor dda)
        {
            LogFileSaveCommandEnabled = false;
            LogSearchCommandEnabled = false;
            LogAdvancedSearchCommandEnabled = false;
            LogCopyCommandEnabled = false;
            LogClearCommandEnabled = false;
            LogSelectAllCommandEnabled = false;
        }

        /// <summary>
        /// Applies the stored column visibility to the menu check marks.
        /// </summary>
        private void _UpdateView(ColumnVisibilityDataAccessor dda)
        {
            ColumnVisibilityData data = dda.GetData();

            // SetPropertyData is called here without a handler, so the column handlers do not run
            // and the values are not sent back to the settings service.
            SetPropertyData(data.BookMarkColumnSelected, () => BookMarkColumnSelected);
            SetPropertyData(data.HostNameColumnSelected, () => HostNameColumnSelected);
            SetPropertyData(data.ProcessNameColumnSelected, () => ProcessNameColumnSelected);
            SetPropertyData(data.ProcessIdColumnSelected, () => ProcessIdColumnSelected);
            SetPropertyData(data.DateTimeColumnSelected, () => DateTimeColumnSelected);
            SetPropertyData(data.CallerPathColumnSelected, () => CallerPathColumnSelected);
            SetPropertyData(data.CategoryColumnSelected, () => CategoryColumnSelected);
            SetPropertyData(data.SeverityColumnSelected, () => SeverityColumnSelected);
            SetPropertyData(data.MessageColumnSelected, () => MessageColumnSelected);
        }

        /// <summary>
        /// Applies the stored topmost and window state to the menu and shows or hides the tray
        /// icon.
        /// </summary>
        private void _UpdateView(WindowStateDataAccessor dda)
        {
            WindowStateData windowStateData = dda.GetData();

            // Only HIDE_IN_TASKTRAY counts as hidden; every other window state clears the check
            // mark.
            bool hideInTaskTray = windowStateData.WindowState == EnumDefinitions.WindowStates.HIDE_IN_TASKTRAY;

            this.SetPropertyData(windowStateData.TopMostView, () => AllwaysTopMostSelected);
            this.SetPropertyData(hideInTaskTray, () => HideInTaskTraySelected);

            // This needs the icon created in Startup; the icon is visible exactly while the window
            // is hidden in the tray.
            _notifyIcon.Visible = hideInTaskTray;
        }

        /// <summary>
        /// Applies a stored language by reusing the command handlers, so the flags, the culture,
        /// the UI refresh and the settings call all happen just as for a menu click. A value other
        /// than JAPANESE or ENGLISH changes nothing.
        /// </summary>
        private void _UpdateView(LanguageSettingDataAccessor dda)
        {
            LanguageSettingData data = dda.GetData();
            
            if (data.Lauguage == EnumDefinitions.SelectedLanguage.JAPANESE) //japanese
            {
                _LanguageJpCommandHandler(null);
            }
            else if (data.Lauguage == EnumDefinitions.SelectedLanguage.ENGLISH) //english
            {
                _LanguageEnCommandHandler(null);
            }
        }

        //---------------------------------------------
        // Task Tray Setting

        private string _GetProductName(FileVersionInfo info)
        {
            // The tray icon's tooltip text is the product name from the version info passed in by
            // Startup.
            return info.ProductName;
        }

        /// <summary>
        /// Returns an empty menu whose Popup event fills it with items each time it is opened.
        /// </summary>
        private WF.ContextMenu _CreateContextMenu()
        {
            WF.ContextMenu popMenu = new WF.ContextMenu();
            popMenu.Popup += _OnContextMenuPopup;
            return popMenu;
        }

        /// <summary>
        /// The tag is the id matched in the click and popup handlers; name is the caption the user
        /// sees.
        /// </summary>
        private WF.MenuItem _CreateContextMenuItem(string tagid, string name)
        {
            var item = new WF.MenuItem(name);
            item.Tag = tagid;
            item.Click += _OnContextMenuItemClick;
            return item;
        }

        /// <summary>
        /// Runs the action for a tray menu item, chosen by the item's tag and not by its caption.
        /// </summary>
        private void _OnContextMenuItemClick(object sender, EventArgs e)
        {
            // Casts the sender to a menu item and reads its tag; a null tag, as on the separator,
            // is ignored by the check below.
            string tag = (sender as WF.MenuItem).Tag as string;

            if (tag != null)
            {
                switch (tag)
                {
                    case _TRAYICON_SHOW_WINDOW:

                        // Restoring the window is done through the settings service with
                        // SHOW_WINDOW_NORMALY, the same way a left click on the icon does it.
                        ViewStateParam viewParam = new ViewStateParam(EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY);
                        DomainServiceFactory.Instance.LoggingAppSettings.Execute(viewParam);
                        break;

                    case _TRAYICON_RESUME_LOGGING:

                        // The logging items reuse the menu command handlers, so the radio check
                        // marks and the domain request match a menu click.
                        _LogResumeCommandHandler(null);
                        break;

                    case _TRAYICON_PAUSE_LOGGING:

                        _LogPauseCommandHandler(null);
                        break;

                    case _TRAYICON_SUSPEND_LOGGING:

                        _LogSuspendCommandHandler(null);
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the items on every popup, so captions use the current language and the enabled
        /// and checked states reflect the latest flags.
        /// </summary>
        private void _OnContextMenuPopup(object sender, EventArgs e)
        {
            WF.ContextMenu popMenu = sender as WF.ContextMenu;

            // Clearing first keeps the items from piling up over repeated popups.
            popMenu.MenuItems.Clear();
            popMenu.MenuItems.Add(_CreateContextMenuItem(_TRAYICON_SHOW_WINDOW, Language.CAP_CONTEXT_MENUITEM_WINDOWSHOW));

            // Adding a "-" string makes a separator item; it has no tag and so is skipped by the
            // loop below.
            popMenu.MenuItems.Add("-");
            popMenu.MenuItems.Add(_CreateContextMenuItem(_TRAYICON_RESUME_LOGGING, Language.CAP_CONTEXT_MENUITEM_RESUME));
            popMenu.MenuItems.Add(_CreateContextMenuItem(_TRAYICON_PAUSE_LOGGING, Language.CAP_CONTEXT_MENUITEM_PAUSE));
            popMenu.MenuItems.Add(_CreateContextMenuItem(_TRAYICON_SUSPEND_LOGGING, Language.CAP_CONTEXT_MENUITEM_SUSPEND));

            // Copies the enabled and selected flags of Resume, Pause and Suspend onto their items;
            // for example, while LOGGING, Resume is disabled and Pause and Suspend are enabled.
            foreach (WF.MenuItem item in popMenu.MenuItems)
            {
                string tag = item.Tag as string;

                if (tag != null)
                {
                    switch (tag)
                    {
                        // Show Window keeps its default state, so it can always be clicked.
                        case _TRAYICON_SHOW_WINDOW:
                            break;

                        case _TRAYICON_RESUME_LOGGING:
                            item.Enabled = LogResumeCommandEnabled;
                            item.Checked = LogResumeCommandSelected;
                            break;

                        case _TRAYICON_PAUSE_LOGGING:
                            item.Enabled = LogPauseCommandEnabled;
                            item.Checked = LogPauseCommandSelected;
                            break;

                        case _TRAYICON_SUSPEND_LOGGING:
                            item.Enabled = LogSuspendCommandEnabled;
                            item.Checked = LogSuspendCommandSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only mouse buttons are handled here; the menu itself is shown by the NotifyIcon's
        /// ContextMenu.
        /// </summary>
        private void _OnNotifyIconMouseUp(object sender, WF.MouseEventArgs e)
        {
            WF.MouseButtons buttons = e.Button;

            switch (buttons)
            {
                // A left click asks the settings service for the normal window state, and the
                // window-state update then hides the tray icon again.
                case WF.MouseButtons.Left:
                    ViewStateParam viewParam = new ViewStateParam(EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY);
                    DomainServiceFactory.Instance.LoggingAppSettings.Execute(viewParam);
                    break;

                // Right clicks are left to the ContextMenu attached in Startup.
                case WF.MouseButtons.Right:
                    break;
            }
        }
    }
}
