/*
 * View model for the version (About) window. Startup loads the window from XAML, keeps it in
 * _window and fills the product text from the file version info and the module list. Commands run
 * the license service or change the window's visibility. _UpdateDomainData then sends each domain
 * update, by its runtime type, to one of the _UpdateView overloads, which refresh the bound
 * license properties or show a message box. Startup must succeed before any command or update
 * runs, since all of them use _window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using Win32 = Microsoft.Win32;

using LoggingFoot.ViewPackages.Base;

using LoggingFoot.Domain;
using LoggingFoot.Domain.Application;
using LoggingFoot.Domain.Command;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Domain.Service;

using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.ViewPackages.VersionWindow.ViewModel
{
    /// <summary>
    /// VmVersionWindow
    /// </summary>
    public class VmVersionWindow : ViewModelBase, IFactoryViewModel
    {
        // url
        private readonly String _VIEW_URI = VmViewDefinitions.RootURI + "versionwindow/view/vwversionwindow.xaml";


        #region member variables

        // 로딩된 Window
        private Window _window { get; set; }
        /// <summary>
        /// Set from the window's Width and Height as loaded from XAML, at the end of Startup.
        /// </summary>
        private double _defaultWidth { get; set; }
        private double _defaultHeight { get; set; }

        #endregion

        #region properties

        public String WindowTitle
        {
            get { return GetPropertyData(() => WindowTitle); }
            set { SetPropertyData(value, () => WindowTitle); }
        }

        public BitmapSource ProductLogo
        {
            get { return GetPropertyData(() => ProductLogo); }
            set { SetPropertyData(value, () => ProductLogo); }
        }

        public String ProductName
        {
            get { return GetPropertyData(() => ProductName); }
            set { SetPropertyData(value, () => ProductName); }
        }

        public String ProductDescription
        {
            get { return GetPropertyData(() => ProductDescription); }
            set { SetPropertyData(value, () => ProductDescription); }
        }

        public String ProductVersion
        {
            get { return GetPropertyData(() => ProductVersion); }
            set { SetPropertyData(value, () => ProductVersion); }
        }

        public String RemainingDays
        {
            get { return GetPropertyData(() => RemainingDays); }
            set { SetPropertyData(value, () => RemainingDays); }
        }

        public Visibility RemainingVisibility
        {
            get { return GetPropertyData(() => RemainingVisibility); }
            set { SetPropertyData(value, () => RemainingVisibility); }
        }

        public Visibility LicenseErrorVisibility
        {
            get { return GetPropertyData(() => LicenseErrorVisibility); }
            set { SetPropertyData(value, () => LicenseErrorVisibility); }
        }

        public String ProductCopyRight
        {
            get { return GetPropertyData(() => ProductCopyRight); }
            set { SetPropertyData(value, () => ProductCopyRight); }
        }

        public String RelationalModulesInfo
        {
            get { return GetPropertyData(() => RelationalModulesInfo); }
            set { SetPropertyData(value, () => RelationalModulesInfo); }
        }

        public String ProductID
        {
            get { return GetPropertyData(() => ProductID); }
            set { SetPropertyData(value, () => ProductID); }
        }

        public String License
        {
            get { return GetPropertyData(() => License); }
            set { SetPropertyData(value, () => License); }
        }

        public LicenseEditionData LicenseEditionData
        {
            get { return GetPropertyData(() => LicenseEditionData); }
            set { SetPropertyData(value, () => LicenseEditionData); }
        }

        public Visibility ChangeFreeEditionVisibility
        {
            get { return GetPropertyData(() => ChangeFreeEditionVisibility); }
            set { SetPropertyData(value, () => ChangeFreeEditionVisibility); }
        }

        #endregion


        #region commands
        /// <summary>
        /// Each read of these command properties builds a new CommandHandler, passing null as its
        /// second argument.
        /// </summary>
        public ICommand WindowOpenCommandRegister
        {
            get
            {
                return new CommandHandler(_WindowOpenCommandHandler, null);
            }
        }

        public ICommand WindowCloseCommandRegister
        {
            get
            {
                return new CommandHandler(_WindowCloseCommandHandler, null);
            }
        }

        public ICommand ProductIdCopyCommandRegister
        {
            get
            {
                return new CommandHandler(_ProductIdCopyCommandHandler, null);
            }
        }

        public ICommand LicenseRegistrationCommandRegister
        {
            get
            {
                return new CommandHandler(_LicenseRegistrationCommandHandler, null);
            }
        }

        public ICommand ChangeFreeEditionCommandRegister
        {
            get
            {
                return new CommandHandler(_ChangeFreeEditionCommandHandler, null);
            }
        }

        private void _WindowOpenCommandHandler(object parameter)
        {
            // The license service runs a check-in before the window is shown, so the bound license
            // properties can be refreshed through the update overloads before display.
            ILoggingLicenseService service = DomainServiceFactory.Instance.LoggingLicenseService;
            service.Execute(new LicenseInfoCheckInParam(false));

            // The owner is the main window's owner window, so the dialog stays tied to the
            // application's main window.
            this._window.Owner = VmViewController.ViewController.MainWindow.OwnerWindow;
            this._AdjustDpiScaleRaio(this._window, 0.8d);
            this._window.ShowDialog();
        }

        private void _WindowCloseCommandHandler(object parameter)
        {
            this._window.Hide();
        }

        private void _ProductIdCopyCommandHandler(object parameter)
        {
            // ProductID is set only by the license update overloads, and Clipboard.SetText rejects
            // null. This relies on a license update having arrived first.
            Clipboard.SetText(this.ProductID);
        }

        private void _LicenseRegistrationCommandHandler(object parameter)
        {
            Win32.OpenFileDialog dlg = new Win32.OpenFileDialog();
            dlg.Filter = ConstDefinitions.LICENSE_FILE_DIALOG_FILTER;

            // OpenFileDialog.ShowDialog returns a nullable bool, cast here. Only a confirmed
            // selection goes on to the service.
            if ((bool)dlg.ShowDialog(this._window))
            {
                IDomainParam param = null;
                // Path.GetExtension keeps the leading dot, and Equals compares exactly and with
                // case. A file whose extension differs only in case takes the authentication
                // branch.
                if (Path.GetExtension(dlg.FileName).Equals(ConstDefinitions.LICENSE_AUTHENTICATED_FILE_EXTENSION))
                {
                    param = new AuthenticatedLicenseFileParam(dlg.FileName);
                }
                else
                {
                    param = new LicenseAuthenticationParam(dlg.FileName);
                }

                ILoggingLicenseService service = DomainServiceFactory.Instance.LoggingLicenseService;
                service.Execute(param);
            }
        }

        private void _ChangeFreeEditionCommandHandler(object parameter)
        {
            String message = Language.QST_LICENSE_EDITION_CHANGE_FREE;
            // The switch to the free edition runs only after the user answers Yes. Any other
            // answer leaves the license unchanged.
            MessageBoxResult result = VmViewDefinitions.ShowYesNoQueryMessage(this._window, message);

            if (result == MessageBoxResult.Yes)
            {
                ILoggingLicenseService service = DomainServiceFactory.Instance.LoggingLicenseService;
                service.Execute(new LicenseChangeToFreeParam());
            }
        }
        #endregion


        #region override methods
        public override void Startup(object context)
        {
            // If CreateView returns null, nothing is set, and _window stays unassigned for every
            // later handler.
            Window view = this.CreateView<Window>(this._VIEW_URI);
            if (view != null)
            {
                // The DataContext is the caller's context object, not this view model.
                // _GetBindingRootPath reads it back as a VmViewController.
                view.DataContext = context;
                this._window = view;
                // Closing from the title bar only hides, as the close command does, so the next open can show it again.
                view.Closing += (sender, e) => { if (Application.Current.MainWindow != null) { e.Cancel = true; view.Hide(); } };

                // These values come from the product's file version info once, at startup. Only
                // the title is rebuilt when the language changes.
                FileVersionInfo info = VmViewDefinitions.ProductVersionInfo;
                this.WindowTitle = this._CreateTitleString(info);
                this.ProductLogo = this.GetAppResourceImage("LoggingFoot128.png");
                this.ProductName = this._CreateProductName(info);
                this.ProductDescription = this._CreateProductDescription(info);
                this.ProductVersion = this._CreateProductVersion(info);
                this.ProductCopyRight = this._CreateProductCopyRight(info);
                this.RelationalModulesInfo = this._GetRelationalModulesInfo();

                this._defaultWidth = this._window.Width;
                this._defaultHeight = this._window.Height;
            }
        }

        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The cast to dynamic picks the _UpdateView overload from the accessor's runtime type
            // at run time. An accessor type with no matching overload makes the runtime binder
            // throw.
            this._UpdateView((dynamic)dda);
        }

        protected override String _GetBindingRootPath()
        {
            // ViewEngin에서 여러 윈도우가 하나의 Source를 공유하는 경우 RootPath가 중복될 경우가 있으며         
            // 이 경우 DataContext를 확인한 후 처리해줘야 한다.
            VmViewController context = this._window.DataContext as VmViewController;
            // The binding root is the name of the VersionWindow property, taken through the
            // DataContext. This applies when several windows share one source.
            return _GetPropertyName<ViewModelBase>(() => context.VersionWindow);
        }

        public override void UpdateUILanguage()
        {
            // Only the title and the edition name depend on language text. The other fields come
            // from file version info and stay as they are.
            FileVersionInfo info = VmViewDefinitions.ProductVersionInfo;
            this.WindowTitle = this._CreateTitleString(info);

            // LicenseEditionData is null until a license update arrives, so before then the
            // License text is left alone.
            if (this.LicenseEditionData != null)
            {
                this.License = this.LicenseEditionData.EditionName;
            }
        }
        #endregion


        #region update domain data

        private void _UpdateView(ErrorInfoDataAccessor dda)
        {
            ErrorInfoData data = dda.GetData();

            // Errors are addressed by class name. Only those whose Destination equals this
            // instance's runtime type name, here "VmVersionWindow", are shown; others are ignored.
            if (!String.Equals(this.GetType().Name, data.Destination))
                return;

            // The level is formatted into the caption, so a FATAL error gets a caption like
            // "<product> - FATAL".
            String caption = String.Format("{0} - {1}", VmViewDefinitions.ProductName, data.ErrorLevel);
            MessageBoxImage icon = MessageBoxImage.Information;
            switch (data.ErrorLevel)
            {
                // INFO falls through to WARNING, so both show the Exclamation icon. The
                // Information default applies only to levels not listed.
                case EnumDefinitions.ErrorLevels.INFO: // no break                
                case EnumDefinitions.ErrorLevels.WARNING: icon = MessageBoxImage.Exclamation; break;
                case EnumDefinitions.ErrorLevels.FATAL: icon = MessageBoxImage.Stop; break;
            }

            MessageBox.Show(this._window, data.ErrorMessage, caption, MessageBoxButton.OK, icon);
        }

        private void _UpdateView(LicenseInfoDataAccessor dda)
        {
            LicenseInfoData data = (LicenseInfoData)dda.GetData();

            this.License = data.LicenseEditionData.EditionName;
            this.ProductID = data.ProductID;
            this.LicenseEditionData = data.LicenseEditionData;

            // Examples: NORMAL with TRIAL07 or later shows the remaining days and the free-edition
            // option and hides the error. NORMAL with an earlier edition hides all three. A
            // non-NORMAL state with TRIAL07 or later shows the error and the free-edition option
            // but not the remaining days.
            Boolean flag = data.State == EnumDefinitions.LicenseState.NORMAL;
            // This relies on the order of the LicenseEditions enum: TRIAL07 and every edition
            // declared after it count as paid or trial, so they show the remaining days and the
            // option to switch to the free edition. Reordering the enum changes which editions
            // pass.
            Boolean flag1 = data.LicenseEditionData.Edition >= EnumDefinitions.LicenseEditions.TRIAL07;
            this.RemainingVisibility = (flag && flag1) ? Visibility.Visible : Visibility.Collapsed;
            this.LicenseErrorVisibility = flag ? Visibility.Collapsed : Visibility.Visible;
            this.ChangeFreeEditionVisibility = flag1 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void _UpdateView(LicenseAuthenticationResultDataAccessor dda)
        {
            LicenseAuthenticationResultData data = (LicenseAuthenticationResultData)dda.GetData();

            // Same property updates as the license info overload, followed by a success message
            // box. Visibility flags are not recomputed here.
            this.License = data.LicenseEditionData.EditionName;
            this.ProductID = data.ProductID;
            this.LicenseEditionData = data.LicenseEditionData;

            String caption = String.Format("{0} - {1}", VmViewDefinitions.ProductName, Language.CAP_LICENSE_REGISTERED_SUCESS_TITLE);
            String message = Language.MSG_LICENSE_VALIDATE_SUCCESS;
            MessageBox.Show(this._window, message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void _UpdateView(TrialLicenseRemainingDaysDataAccessor dda)
        {
            TrialLicenseRemainingDaysData data = (TrialLicenseRemainingDaysData)dda.GetData();

            // Zero days shows the "no days" caption. A negative value clears the text to null. A
            // positive count, for example 5, is formatted into the remaining-days caption.
            if (data.RemainingDays == 0)
            {
                this.RemainingDays = Language.CAP_LICENSE_TRIAL_REMAINING_NO_DAYS;
            }
            else if (data.RemainingDays < 0)
            {
                this.RemainingDays = null;
            }
            else
            {
                this.RemainingDays = string.Format(Language.CAP_LICENSE_TRIAL_REMAINING_DAYS, data.RemainingDays);
            }
        }

        #endregion


        #region About 윈도우에 출력될 텍스트 관련 메서드들

        private String _CreateTitleString(FileVersionInfo info)
        {
            // Combines the product name with the localized window title, for example "<product> -
            // <title>".
            return String.Format("{0} - {1}", info.ProductName, Language.CAP_VERSION_WINDOW_TITLE);
        }

        private String _CreateProductName(FileVersionInfo info)
        {
            return info.ProductName;
        }

        private String _CreateProductDescription(FileVersionInfo info)
        {
            return info.Comments;
        }

        private String _CreateProductVersion(FileVersionInfo info)
        {
            // FileVersion is inserted after a fixed English "Version" prefix, which is not
            // localized.
            return String.Format("Version {0}", info.FileVersion);
        }

        private String _CreateProductCopyRight(FileVersionInfo info)
        {
            return info.LegalCopyright;
        }

        private String _GetRelationalModulesInfo()
        {
            // Every file in the directory of the executing assembly is listed, without recursing
            // into subdirectories. Directory.GetFiles returns them in no guaranteed order, and the
            // output keeps that order.
            String[] modules = Directory.GetFiles(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                );

            StringBuilder version = new StringBuilder();
            Array.ForEach(modules, (mod) =>
            {
                // The check is exact and case-sensitive, so only names ending in lowercase ".dll"
                // are reported.
                if (Path.GetExtension(mod).Equals(".dll"))
                {
                    String ver = null;
                    // The native wrapper fills ver through the ref argument. It starts as null,
                    // and whatever the wrapper leaves there is printed as is.
                    LoggingFootServerWrapper.LOGGING_GetModuleVersion(mod, ref ver);
                    String fileName = Path.GetFileName(mod);
                    // Each module adds one line such as "name.dll  - <version>", with two spaces
                    // before the dash.
                    version.AppendLine(string.Format("{0}  - {1}", fileName, ver));
                }
            });

            return version.ToString();
        }
        #endregion
    }
}
