using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages.AppUtility;
using LoggingFoot.ViewPackages.Base;
using Microsoft.Win32;

namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel
{
    /// <summary>
    /// View model of the general settings page: log view, log file, configuration and window
    /// options. The values come from the setting accessors through _UpdateDomainData; OK sends
    /// them all to the LoggingAppSettings domain service, Cancel leaves them unsaved.
    /// </summary>
    public class VmGeneralSetting : ViewModelBase, IFactoryViewModel
    {
        private string _VIEW_URI = $"{VmViewDefinitions.RootURI}settingwindow/view/vwgeneralsetting.xaml";

        /// <summary>
        /// Size of a colour swatch in the two colour lists.
        /// </summary>
        private readonly double _ColorItemRectWidth = 96.0d;
        private readonly double _ColorItemRectHeight = 16.0d;

        /// <summary>
        /// Port number of the stored settings. Only a different port is checked for being in use,
        /// since this application itself listens on the stored one.
        /// </summary>
        private int _storedPortNumber;

        #region Observable properties...

        public Page GeneralSettingPage
        {
            get => GetPropertyData<Page>(() => GeneralSettingPage);
            set => SetPropertyData<Page>(value, () => GeneralSettingPage);
        }

        /// <summary>
        /// The settings window, owner of the messages and dialogs of this page.
        /// </summary>
        public override Window OwnerWindow => (VmViewController.ViewController.SettingWindow as VmSettingWindow).SettingWindow;

        // ---- Log view ----

        /// <summary>
        /// Values outside MAX_DISPLAY_LINES_LOWER to MAX_DISPLAY_LINES_UPPER are not taken.
        /// </summary>
        public int MaxDisplayedLines
        {
            get => GetPropertyData<int>(() => MaxDisplayedLines);
            set => SetConditonData<int>(value, () => MaxDisplayedLines,
                lines => lines >= ConstDefinitions.MAX_DISPLAY_LINES_LOWER && lines <= ConstDefinitions.MAX_DISPLAY_LINES_UPPER);
        }

        public bool AutoScrollEnabled
        {
            get => GetPropertyData<bool>(() => AutoScrollEnabled);
            set => SetPropertyData<bool>(value, () => AutoScrollEnabled);
        }

        /// <summary>
        /// The colours a selected row can take, for both BackgroundColor and BorderColor.
        /// </summary>
        public List<Brush> SelectedColorList
        {
            get => GetPropertyData<List<Brush>>(() => SelectedColorList);
            set => SetPropertyData<List<Brush>>(value, () => SelectedColorList);
        }

        public Brush BackgroundColor
        {
            get => GetPropertyData<Brush>(() => BackgroundColor);
            set => SetPropertyData<Brush>(value, () => BackgroundColor);
        }

        public Brush BorderColor
        {
            get => GetPropertyData<Brush>(() => BorderColor);
            set => SetPropertyData<Brush>(value, () => BorderColor);
        }

        /// <summary>
        /// Colour list built in code, showing swatches, bound to SelectedColorList and
        /// BackgroundColor.
        /// </summary>
        public ComboBox BackgroundColorComboBox
        {
            get => GetPropertyData<ComboBox>(() => BackgroundColorComboBox);
            set => SetPropertyData<ComboBox>(value, () => BackgroundColorComboBox);
        }

        /// <summary>
        /// Colour list built in code, showing swatches, bound to SelectedColorList and
        /// BorderColor.
        /// </summary>
        public ComboBox BorderColorComboBox
        {
            get => GetPropertyData<ComboBox>(() => BorderColorComboBox);
            set => SetPropertyData<ComboBox>(value, () => BorderColorComboBox);
        }

        // ---- Log file ----

        public string CurrentFilePath
        {
            get => GetPropertyData<string>(() => CurrentFilePath);
            set => SetPropertyData<string>(value, () => CurrentFilePath);
        }

        public string CurrentFileName
        {
            get => GetPropertyData<string>(() => CurrentFileName);
            set => SetPropertyData<string>(value, () => CurrentFileName);
        }

        public string ArchivedFilePath
        {
            get => GetPropertyData<string>(() => ArchivedFilePath);
            set => SetPropertyData<string>(value, () => ArchivedFilePath);
        }

        public string ArchivedFileName
        {
            get => GetPropertyData<string>(() => ArchivedFileName);
            set => SetPropertyData<string>(value, () => ArchivedFileName);
        }

        /// <summary>
        /// Size before archiving, in ArchivedSizeUnit. A size that makes the file smaller than
        /// MIN_ARCHIVE_FILE_SIZE or larger than MAX_ARCHIVE_FILE_SIZE kilobytes is not taken.
        /// </summary>
        public uint ArchivingSize
        {
            get => GetPropertyData<uint>(() => ArchivingSize);
            set => SetConditonData<uint>(value, () => ArchivingSize, size => _IsArchivingSizeInRange(size, ArchivedSizeUnit));
        }

        public ObservableCollection<EnumDefinitions.UnitSize> ArchivedSizeUnitList
        {
            get => GetPropertyData<ObservableCollection<EnumDefinitions.UnitSize>>(() => ArchivedSizeUnitList);
            set => SetPropertyData<ObservableCollection<EnumDefinitions.UnitSize>>(value, () => ArchivedSizeUnitList);
        }

        /// <summary>
        /// A unit that would take ArchivingSize out of its range is not taken.
        /// </summary>
        public EnumDefinitions.UnitSize ArchivedSizeUnit
        {
            get => GetPropertyData<EnumDefinitions.UnitSize>(() => ArchivedSizeUnit);
            set => SetConditonData<EnumDefinitions.UnitSize>(value, () => ArchivedSizeUnit, unit => _IsArchivingSizeInRange(ArchivingSize, unit));
        }

        /// <summary>
        /// The encodings to choose from; each item shows its Name.
        /// </summary>
        public ObservableCollection<LoggingFileEncodingData> EncodingList
        {
            get => GetPropertyData<ObservableCollection<LoggingFileEncodingData>>(() => EncodingList);
            set => SetPropertyData<ObservableCollection<LoggingFileEncodingData>>(value, () => EncodingList);
        }

        public LoggingFileEncodingData WriteEncodingSelectedItem
        {
            get => GetPropertyData<LoggingFileEncodingData>(() => WriteEncodingSelectedItem);
            set => SetPropertyData<LoggingFileEncodingData>(value, () => WriteEncodingSelectedItem);
        }

        public LoggingFileEncodingData ReadEncodingSelectedItem
        {
            get => GetPropertyData<LoggingFileEncodingData>(() => ReadEncodingSelectedItem);
            set => SetPropertyData<LoggingFileEncodingData>(value, () => ReadEncodingSelectedItem);
        }

        // ---- Configuration ----

        public string ConfigurationFilePath
        {
            get => GetPropertyData<string>(() => ConfigurationFilePath);
            set => SetPropertyData<string>(value, () => ConfigurationFilePath);
        }

        /// <summary>
        /// Values outside MIN_CONNECTION_PORT to MAX_CONNECTION_PORT are not taken.
        /// </summary>
        public int PortNumber
        {
            get => GetPropertyData<int>(() => PortNumber);
            set => SetConditonData<int>(value, () => PortNumber,
                port => port >= ConstDefinitions.MIN_CONNECTION_PORT && port <= ConstDefinitions.MAX_CONNECTION_PORT);
        }

        public bool InternalLogOutputDisplayEnabled
        {
            get => GetPropertyData<bool>(() => InternalLogOutputDisplayEnabled);
            set => SetPropertyData<bool>(value, () => InternalLogOutputDisplayEnabled);
        }

        public bool InternalLogOutputFileEnabled
        {
            get => GetPropertyData<bool>(() => InternalLogOutputFileEnabled);
            set => SetPropertyData<bool>(value, () => InternalLogOutputFileEnabled);
        }

        // ---- Window options (client trigger) ----

        /// <summary>
        /// Each item shows its StateName.
        /// </summary>
        public ObservableCollection<ClientTriggerWindowStateData> WindowStateList
        {
            get => GetPropertyData<ObservableCollection<ClientTriggerWindowStateData>>(() => WindowStateList);
            set => SetPropertyData<ObservableCollection<ClientTriggerWindowStateData>>(value, () => WindowStateList);
        }

        public ClientTriggerWindowStateData WindowStateSelectedItem
        {
            get => GetPropertyData<ClientTriggerWindowStateData>(() => WindowStateSelectedItem);
            set => SetPropertyData<ClientTriggerWindowStateData>(value, () => WindowStateSelectedItem);
        }

        /// <summary>
        /// Each item shows its TopMostViewName.
        /// </summary>
        public ObservableCollection<ClientTriggerWindowTopMostData> TopMostViewList
        {
            get => GetPropertyData<ObservableCollection<ClientTriggerWindowTopMostData>>(() => TopMostViewList);
            set => SetPropertyData<ObservableCollection<ClientTriggerWindowTopMostData>>(value, () => TopMostViewList);
        }

        public ClientTriggerWindowTopMostData TopMostViewSelectedItem
        {
            get => GetPropertyData<ClientTriggerWindowTopMostData>(() => TopMostViewSelectedItem);
            set => SetPropertyData<ClientTriggerWindowTopMostData>(value, () => TopMostViewSelectedItem);
        }

        /// <summary>
        /// Each item shows its StateName.
        /// </summary>
        public ObservableCollection<ClientTriggerWindowLockData> LockStateList
        {
            get => GetPropertyData<ObservableCollection<ClientTriggerWindowLockData>>(() => LockStateList);
            set => SetPropertyData<ObservableCollection<ClientTriggerWindowLockData>>(value, () => LockStateList);
        }

        public ClientTriggerWindowLockData LockStateSelectedItem
        {
            get => GetPropertyData<ClientTriggerWindowLockData>(() => LockStateSelectedItem);
            set => SetPropertyData<ClientTriggerWindowLockData>(value, () => LockStateSelectedItem);
        }

        /// <summary>
        /// Each item shows its StateName.
        /// </summary>
        public ObservableCollection<ClientTriggerMultiStartPermissionData> PermitStateList
        {
            get => GetPropertyData<ObservableCollection<ClientTriggerMultiStartPermissionData>>(() => PermitStateList);
            set => SetPropertyData<ObservableCollection<ClientTriggerMultiStartPermissionData>>(value, () => PermitStateList);
        }

        public ClientTriggerMultiStartPermissionData PermitStateSelectedItem
        {
            get => GetPropertyData<ClientTriggerMultiStartPermissionData>(() => PermitStateSelectedItem);
            set => SetPropertyData<ClientTriggerMultiStartPermissionData>(value, () => PermitStateSelectedItem);
        }

        /// <summary>
        /// Password that unlocks the locked window.
        /// </summary>
        public string Password
        {
            get => GetPropertyData<string>(() => Password);
            set => SetPropertyData<string>(value, () => Password);
        }

        #endregion Observable properties...

        #region Command property register...

        /// <summary>
        /// Each read of these properties creates a new CommandHandler for the binding.
        /// </summary>
        public ICommand OkCloseCommandRegister => new CommandHandler(_OkCloseCommandHandler);
        public ICommand CancelCloseCommandRegister => new CommandHandler(_CancelCloseCommandHandler);
        public ICommand LoggingViewDefaultCommandRegister => new CommandHandler(_LoggingViewDefaultCommandHandler);
        public ICommand LoggingFileDefaultCommandRegister => new CommandHandler(_LoggingFileDefaultCommandHandler);
        public ICommand ConfigurationDefaultCommandRegister => new CommandHandler(_ConfigurationDefaultCommandHandler);
        public ICommand SetupParameterFileOutputCommandRegister => new CommandHandler(_SetupParameterFileOutputCommandHandler);

        #endregion Command property register...

        #region Command property handler...

        private void _OkCloseCommandHandler(object parameter)
        {
            // The first failed check is shown and nothing is saved.
            string message =
                _CheckFolder(CurrentFilePath, Language.MSG_SETTINGS_GENERAL_CURRENTLOG_FILEPATH_INVALID, Language.MSG_SETTINGS_GENERAL_CURRENTLOG_FILEPATH_FAILED) ??
                _CheckFileName(CurrentFileName, Language.MSG_SETTINGS_GENERAL_CURRENTLOG_FILENAME_INVALID) ??
                _CheckFolder(ArchivedFilePath, Language.MSG_SETTINGS_GENERAL_ARCHIVING_FILEPATH_INVALID, Language.MSG_SETTINGS_GENERAL_ARCHIVING_FILEPATH_FAILED) ??
                _CheckFileName(ArchivedFileName, Language.MSG_SETTINGS_GENERAL_ARCHIVING_FILENAME_INVALID) ??
                _CheckPortNumber(PortNumber, Language.MSG_SETTINGS_GENERAL_PORTNUMBER_ALREADY_USED);
            if (message != null)
            {
                VmViewDefinitions.ShowErrorMessage(OwnerWindow, EnumDefinitions.ErrorLevels.WARNING, message);
                return;
            }

            // The services join folder and file name directly, so the folders end with a
            // separator.
            GeneralSettingParam req = new GeneralSettingParam(MaxDisplayedLines, AutoScrollEnabled, BackgroundColor, BorderColor,
                ArchivingSize, ArchivedSizeUnit, _WithSeparator(ArchivedFilePath), ArchivedFileName, _WithSeparator(CurrentFilePath), CurrentFileName,
                ConfigurationFilePath, PortNumber, InternalLogOutputDisplayEnabled, InternalLogOutputFileEnabled,
                WriteEncodingSelectedItem.TextEncoding, ReadEncodingSelectedItem.TextEncoding,
                WindowStateSelectedItem.State, TopMostViewSelectedItem.TopMostView, LockStateSelectedItem.State, PermitStateSelectedItem.State, Password);
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(req);
        }

        private void _CancelCloseCommandHandler(object parameter)
        {
            // The service answers CANCELED, which closes the window; the next open publishes the
            // stored settings again, which puts them back on this page.
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(new GeneralSettingParam(EnumDefinitions.SettingCommand.CANCEL));
        }

        private void _LoggingViewDefaultCommandHandler(object parameter)
        {
            _ExecuteAfterQuestion(Language.QST_SETTINGS_GENERAL_LOGGINGVIEW_DEFAULT, new GeneralLoggingViewSettingDefaultParam());
        }

        private void _LoggingFileDefaultCommandHandler(object parameter)
        {
            _ExecuteAfterQuestion(Language.QST_SETTINGS_GENERAL_LOGGINGFILE_DEFAULT, new GeneralLoggingFileSettingDefaultParam());
        }

        private void _ConfigurationDefaultCommandHandler(object parameter)
        {
            _ExecuteAfterQuestion(Language.QST_SETTINGS_GENERAL_CONFIG_DEFAULT, new GeneralConfigurationSettingDefaultParam());
        }

        private void _SetupParameterFileOutputCommandHandler(object parameter)
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Title = string.Format("{0} - {1}", VmViewDefinitions.ProductName, Language.CAP_SETTINGS_GENERAL_SETUP_PARAM),
                Filter = ConstDefinitions.SETUP_FILE_DIALOG_FILTER
            };

            // A failure comes back as an error message to the settings window.
            if ((bool)dialog.ShowDialog(OwnerWindow))
            {
                DomainServiceFactory.Instance.LoggingLicenseService.Execute(new SetupParameterFileParam(dialog.FileName));
            }
        }

        #endregion Command property handler...

        #region Protected/Private methods...

        public override void Startup(object context)
        {
            Page v = CreateView<Page>(_VIEW_URI);
            if (v != null)
            {
                v.DataContext = context;
                GeneralSettingPage = v;
            }

            SelectedColorList = SelectedColors.GetColorList();
            // Only the units in which the smallest size is still within the limit are offered.
            ArchivedSizeUnitList = new ObservableCollection<EnumDefinitions.UnitSize>(
                Enum.GetValues(typeof(EnumDefinitions.UnitSize)).Cast<EnumDefinitions.UnitSize>()
                    .Where(unit => _IsArchivingSizeInRange((uint)ConstDefinitions.MIN_ARCHIVE_FILE_SIZE, unit)));

            // The colour lists bind from the page's data context, the view controller.
            string rootpath = _GetBindingRootPath() + ".";
            BackgroundColorComboBox = ViewHelper.CreateColorListCombobox(rootpath + _GetPropertyName(() => SelectedColorList),
                rootpath + _GetPropertyName(() => BackgroundColor), _ColorItemRectWidth, _ColorItemRectHeight);
            BorderColorComboBox = ViewHelper.CreateColorListCombobox(rootpath + _GetPropertyName(() => SelectedColorList),
                rootpath + _GetPropertyName(() => BorderColor), _ColorItemRectWidth, _ColorItemRectHeight);
        }

        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The dynamic cast picks the _UpdateView overload by the accessor's runtime type;
            // accessors this page does not show go to the base's empty overload.
            _UpdateView((dynamic)dda);
        }

        protected override string _GetBindingRootPath()
        {
            // Only the member name is taken, the controller is not read.
            return _GetPropertyName(() => VmViewController.ViewController.GeneralSetting);
        }

        private void _UpdateView(DisplaySettingDataAccessor dda)
        {
            DisplaySettingData domaindata = dda.GetData();
            MaxDisplayedLines = domaindata.MaxDisplayedLines;
            AutoScrollEnabled = domaindata.AutoScrollEnabled;
        }

        private void _UpdateView(LoggingViewSelectedColorDataAccessor dda)
        {
            LoggingViewSelectedColorData domaindata = dda.GetData();
            BackgroundColor = domaindata.BackgroundColor;
            BorderColor = domaindata.BorderColor;
        }

        private void _UpdateView(LoggingFileEncodingDataAccessor dda)
        {
            EncodingList = new ObservableCollection<LoggingFileEncodingData>(dda.GetAll());
        }

        private void _UpdateView(LoggingFileSettingDataAccessor dda)
        {
            LoggingFileSettingData domaindata = dda.GetData();
            CurrentFilePath = domaindata.CurrentLogFilepath;
            CurrentFileName = domaindata.CurrentLogFilename;
            ArchivedFilePath = domaindata.ArchiveLogFilepath;
            ArchivedFileName = domaindata.ArchiveLogFilename;
            // Size and unit are stored together, so the range check of their setters, which tests
            // one against the other, is passed by here.
            SetPropertyData(domaindata.ArchivingSizeUnit, () => ArchivedSizeUnit);
            SetPropertyData(domaindata.ArchivingSize, () => ArchivingSize);
            // The encoding list is literal data, published before the stored settings.
            WriteEncodingSelectedItem = EncodingList?.FirstOrDefault(f => f.TextEncoding == domaindata.WriteEncoding);
            ReadEncodingSelectedItem = EncodingList?.FirstOrDefault(f => f.TextEncoding == domaindata.ReadEncoding);
        }

        private void _UpdateView(ConfigFileSettingDataAccessor dda)
        {
            ConfigurationFilePath = dda.GetData().RootPath;
        }

        private void _UpdateView(ConnectionSettingDataAccessor dda)
        {
            _storedPortNumber = dda.GetData().PortNumber;
            PortNumber = _storedPortNumber;
        }

        private void _UpdateView(InternalLogOutputSettingDataAccessor dda)
        {
            InternalLogOutputSettingData domaindata = dda.GetData();
            InternalLogOutputDisplayEnabled = domaindata.OutputDisplayEnabled;
            InternalLogOutputFileEnabled = domaindata.OutputFileEnabled;
        }

        private void _UpdateView(ClientTriggerWindowStateDataAccessor dda)
        {
            WindowStateList = new ObservableCollection<ClientTriggerWindowStateData>(dda.GetAll());
        }

        private void _UpdateView(ClientTriggerWindowTopMostDataAccessor dda)
        {
            TopMostViewList = new ObservableCollection<ClientTriggerWindowTopMostData>(dda.GetAll());
        }

        private void _UpdateView(ClientTriggerWindowLockDataAccessor dda)
        {
            LockStateList = new ObservableCollection<ClientTriggerWindowLockData>(dda.GetAll());
        }

        private void _UpdateView(ClientTriggerMultiStartPermissionDataAccessor dda)
        {
            PermitStateList = new ObservableCollection<ClientTriggerMultiStartPermissionData>(dda.GetAll());
        }

        private void _UpdateView(OptionSettingDataAccessor dda)
        {
            // The four option lists are literal data, published before the stored settings.
            OptionSettingData domaindata = dda.GetData();
            WindowStateSelectedItem = WindowStateList?.FirstOrDefault(f => f.State == domaindata.WindowState);
            TopMostViewSelectedItem = TopMostViewList?.FirstOrDefault(f => f.TopMostView == domaindata.TopMostView);
            LockStateSelectedItem = LockStateList?.FirstOrDefault(f => f.State == domaindata.LockState);
            PermitStateSelectedItem = PermitStateList?.FirstOrDefault(f => f.State == domaindata.PermitState);
            Password = domaindata.WindowUnLockRawPassword;
        }

        /// <summary>
        /// Asks the Yes/No question and sends the default request only on Yes. The defaults come
        /// back through the setting accessors.
        /// </summary>
        private void _ExecuteAfterQuestion(string question, Domain.Application.IDomainParam param)
        {
            if (VmViewDefinitions.ShowYesNoQueryMessage(OwnerWindow, question) == MessageBoxResult.Yes)
            {
                DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
            }
        }

        /// <summary>
        /// The size in kilobytes, e.g. 2 MB is 2048, must lie within the archive file limits.
        /// </summary>
        private bool _IsArchivingSizeInRange(uint size, EnumDefinitions.UnitSize unit)
        {
            double kilobytes = size * Math.Pow(1024.0, (int)unit - (int)EnumDefinitions.UnitSize.KB);
            return kilobytes >= ConstDefinitions.MIN_ARCHIVE_FILE_SIZE && kilobytes <= ConstDefinitions.MAX_ARCHIVE_FILE_SIZE;
        }

        /// <summary>
        /// Returns invalidmessage for an empty, relative or malformed folder, failedmessage when the
        /// folder neither exists nor can be created, else null.
        /// </summary>
        private string _CheckFolder(string path, string invalidmessage, string failedmessage)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(path))
            {
                return invalidmessage;
            }

            try
            {
                // Does nothing for a folder that exists.
                Directory.CreateDirectory(path);
            }
            catch
            {
                return failedmessage;
            }
            return null;
        }

        private string _CheckFileName(string name, string invalidmessage)
        {
            return (string.IsNullOrWhiteSpace(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) ? invalidmessage : null;
        }

        /// <summary>
        /// A changed port must not be one another program already listens on.
        /// </summary>
        private string _CheckPortNumber(int port, string usedmessage)
        {
            bool used = port != _storedPortNumber &&
                IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(endpoint => endpoint.Port == port);
            return used ? usedmessage : null;
        }

        private string _WithSeparator(string path)
        {
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }

        #endregion Protected/Private methods...
    }
}
