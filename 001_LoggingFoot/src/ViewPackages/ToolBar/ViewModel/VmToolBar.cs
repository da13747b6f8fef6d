/*
 * Exposes toolbar state to data binding: each toolbar command has a BitmapSource icon property and
 * a bool enabled property, both stored through the ViewModelBase GetPropertyData/SetPropertyData
 * helpers. Each enabled setter hands SetPropertyData a handler that picks a color or gray image
 * name from the bool, loads it with GetAppResourceImage and writes it to the matching icon
 * property. Startup must run first: it builds the page, sets its DataContext and disables the
 * bookmark commands. Later, _UpdateDomainData routes domain updates through dynamic dispatch to
 * _UpdateView, which switches the bookmark commands from the bookmark count.
 */
using System;
using System.Linq.Expressions;

using System.Windows.Controls;
using System.Windows.Media.Imaging;

using LoggingFoot.ViewPackages.Base;
using LoggingFoot.Domain.Data;


namespace LoggingFoot.ViewPackages.ToolBar.ViewModel
{
    /// <summary>
    /// The icon properties are normally not set directly: their values come from the enabled
    /// handlers below, so an icon changes only when its paired enabled flag is assigned.
    /// </summary>
    public class VmToolBar : ViewModelBase, IFactoryViewModel
    {
        /// <summary>
        /// Holds the page created in Startup; it stays unset if CreateView returns null, and
        /// _GetBindingRootPath dereferences it, so that method needs a successful Startup first.
        /// </summary>
        public Page ToolBarPage
        {
            get { return GetPropertyData(() => ToolBarPage); }
            set { SetPropertyData(value, () => ToolBarPage); }
        }
        /// <summary>
        /// Each icon/enabled pair follows the same layout: the getter and setter pass a lambda
        /// naming the property, so the base class stores the value under that property's name.
        /// </summary>
        public BitmapSource FileOpenIcon
        {
            get { return GetPropertyData(() => FileOpenIcon); }
            set { SetPropertyData(value, () => FileOpenIcon); }
        }
        /// <summary>
        /// The third argument is the handler for this flag; with true it loads OpenFile64_Color.png
        /// into FileOpenIcon, with false OpenFile64_Gray.png.
        /// </summary>
        public bool FileOpenEnabled
        {
            get { return GetPropertyData(() => FileOpenEnabled); }
            set { SetPropertyData(value, () => FileOpenEnabled, _FileOpenEnabledHandler); }
        }
        public BitmapSource FileSaveIcon
        {
            get { return GetPropertyData(() => FileSaveIcon); }
            set { SetPropertyData(value, () => FileSaveIcon); }
        }
        public bool FileSaveEnabled
        {
            get { return GetPropertyData(() => FileSaveEnabled); }
            set { SetPropertyData(value, () => FileSaveEnabled, _FileSaveEnabledHandler); }
        }
        public BitmapSource LogSearchIcon
        {
            get { return GetPropertyData(() => LogSearchIcon); }
            set { SetPropertyData(value, () => LogSearchIcon); }
        }
        public bool LogSearchEnabled
        {
            get { return GetPropertyData(() => LogSearchEnabled); }
            set { SetPropertyData(value, () => LogSearchEnabled, _LogSearchEnabledHandler); }
        }
        public BitmapSource LogAdvancedSearchIcon
        {
            get { return GetPropertyData(() => LogAdvancedSearchIcon); }
            set { SetPropertyData(value, () => LogAdvancedSearchIcon); }
        }
        public bool LogAdvancedSearchEnabled
        {
            get { return GetPropertyData(() => LogAdvancedSearchEnabled); }
            set { SetPropertyData(value, () => LogAdvancedSearchEnabled, _LogAdvancedSearchEnabledHandler); }
        }
        public BitmapSource LogCopyIcon
        {
            get { return GetPropertyData(() => LogCopyIcon); }
            set { SetPropertyData(value, () => LogCopyIcon); }
        }
        public bool LogCopyEnabled
        {
            get { return GetPropertyData(() => LogCopyEnabled); }
            set { SetPropertyData(value, () => LogCopyEnabled, _LogCopyEnabledHandler); }
        }
        public BitmapSource LogClearIcon
        {
            get { return GetPropertyData(() => LogClearIcon); }
            set { SetPropertyData(value, () => LogClearIcon); }
        }
        public bool LogClearEnabled
        {
            get { return GetPropertyData(() => LogClearEnabled); }
            set { SetPropertyData(value, () => LogClearEnabled, _LogClearEnabledHandler); }
        }
        public BitmapSource LogResumeIcon
        {
            get { return GetPropertyData(() => LogResumeIcon); }
            set { SetPropertyData(value, () => LogResumeIcon); }
        }
        public bool LogResumeEnabled
        {
            get { return GetPropertyData(() => LogResumeEnabled); }
            set { SetPropertyData(value, () => LogResumeEnabled, _LogResumeEnabledHandler); }
        }
        public BitmapSource LogPauseIcon
        {
            get { return GetPropertyData(() => LogPauseIcon); }
            set { SetPropertyData(value, () => LogPauseIcon); }
        }
        public bool LogPauseEnabled
        {
            get { return GetPropertyData(() => LogPauseEnabled); }
            set { SetPropertyData(value, () => LogPauseEnabled, _LogPauseEnabledHandler); }
        }
        public BitmapSource LogSuspendIcon
        {
            get { return GetPropertyData(() => LogSuspendIcon); }
            set { SetPropertyData(value, () => LogSuspendIcon); }
        }
        public bool LogSuspendEnabled
        {
            get { return GetPropertyData(() => LogSuspendEnabled); }
            set { SetPropertyData(value, () => LogSuspendEnabled, _LogSuspendEnabledHandler); }
        }
        public BitmapSource BookMarkGoToBackIcon
        {
            get { return GetPropertyData(() => BookMarkGoToBackIcon); }
            set { SetPropertyData(value, () => BookMarkGoToBackIcon); }
        }
        /// <summary>
        /// In this class only the three bookmark flags are ever assigned, in Startup and
        /// _UpdateView; the other enabled flags and their icons are left to other code.
        /// </summary>
        public bool BookMarkGoToBackCommandEnabled
        {
            get { return GetPropertyData(() => BookMarkGoToBackCommandEnabled); }
            set { SetPropertyData(value, () => BookMarkGoToBackCommandEnabled, _BookMarkGoToBackCommandEnabledHandler); }
        }
        public BitmapSource BookMarkGoToNextIcon
        {
            get { return GetPropertyData(() => BookMarkGoToNextIcon); }
            set { SetPropertyData(value, () => BookMarkGoToNextIcon); }
        }
        public bool BookMarkGoToNextCommandEnabled
        {
            get { return GetPropertyData(() => BookMarkGoToNextCommandEnabled); }
            set { SetPropertyData(value, () => BookMarkGoToNextCommandEnabled, _BookMarkGoToNextCommandEnabledHandler); }
        }
        public BitmapSource BookMarkAllClearIcon
        {
            get { return GetPropertyData(() => BookMarkAllClearIcon); }
            set { SetPropertyData(value, () => BookMarkAllClearIcon); }
        }
        public bool BookMarkAllClearCommandEnabled
        {
            get { return GetPropertyData(() => BookMarkAllClearCommandEnabled); }
            set { SetPropertyData(value, () => BookMarkAllClearCommandEnabled, _BookMarkAllClearCommandEnabledHandler); }
        }
        public BitmapSource GeneralSettingsIcon
        {
            get { return GetPropertyData(() => GeneralSettingsIcon); }
            set { SetPropertyData(value, () => GeneralSettingsIcon); }
        }
        public bool GeneralSettingsEnabled
        {
            get { return GetPropertyData(() => GeneralSettingsEnabled); }
            set { SetPropertyData(value, () => GeneralSettingsEnabled, _GeneralSettingsEnabledHandler); }
        }
        public BitmapSource VisibilityFilterIcon
        {
            get { return GetPropertyData(() => VisibilityFilterIcon); }
            set { SetPropertyData(value, () => VisibilityFilterIcon); }
        }

        public bool VisibilityFilterEnabled
        {
            get { return GetPropertyData(() => VisibilityFilterEnabled); }
            set { SetPropertyData(value, () => VisibilityFilterEnabled, _VisibilityFilterEnabledHandler); }
        }

        public BitmapSource ColoringFilterIcon
        {
            get { return GetPropertyData(() => ColoringFilterIcon); }
            set { SetPropertyData(value, () => ColoringFilterIcon); }
        }
        public bool ColoringFilterEnabled
        {
            get { return GetPropertyData(() => ColoringFilterEnabled); }
            set { SetPropertyData(value, () => ColoringFilterEnabled, _ColoringFilterEnabledHandler); }
        }
        public BitmapSource AdvancedSettingsIcon
        {
            get { return GetPropertyData(() => AdvancedSettingsIcon); }
            set { SetPropertyData(value, () => AdvancedSettingsIcon); }
        }
        public bool AdvancedSettingsEnabled
        {
            get { return GetPropertyData(() => AdvancedSettingsEnabled); }
            set { SetPropertyData(value, () => AdvancedSettingsEnabled, _AdvancedSettingsEnabledHandler); }
        }
        public BitmapSource ApplyFilterIcon
        {
            get { return GetPropertyData(() => ApplyFilterIcon); }
            set { SetPropertyData(value, () => ApplyFilterIcon); }
        }
        public bool ApplyFilterEnabled
        {
            get { return GetPropertyData(() => ApplyFilterEnabled); }
            set { SetPropertyData(value, () => ApplyFilterEnabled, _ApplyFilterEnabledHandler); }
        }

        /// <summary>
        /// All handlers share one shape: a ternary selects the _Color or _Gray variant of a
        /// 64-pixel image name, and the result of GetAppResourceImage replaces the icon, so adding
        /// a command means adding a property pair, a handler and both image names.
        /// </summary>
        private void _FileOpenEnabledHandler(bool value)
        {
            String uri = (value) ? "OpenFile64_Color.png" : "OpenFile64_Gray.png";
            FileOpenIcon = GetAppResourceImage(uri);
        }
        private void _FileSaveEnabledHandler(bool value)
        {
            String uri = (value) ? "SaveFile64_Color.png" : "SaveFile64_Gray.png";
            FileSaveIcon = GetAppResourceImage(uri);
        }
        private void _LogSearchEnabledHandler(bool value)
        {
            String uri = (value) ? "Search64_Color.png" : "Search64_Gray.png";
            LogSearchIcon = GetAppResourceImage(uri);
        }
        private void _LogAdvancedSearchEnabledHandler(bool value)
        {
            String uri = (value) ? "AdvancedSearch64_Color.png" : "AdvancedSearch64_Gray.png";
            LogAdvancedSearchIcon = GetAppResourceImage(uri);
        }
        private void _LogCopyEnabledHandler(bool value)
        {
            String uri = (value) ? "Copy64_Color.png" : "Copy64_Gray.png";
            LogCopyIcon = GetAppResourceImage(uri);
        }
        private void _LogClearEnabledHandler(bool value)
        {
            String uri = (value) ? "Clear64_Color.png" : "Clear64_Gray.png";
            LogClearIcon = GetAppResourceImage(uri);
        }
        private void _LogResumeEnabledHandler(bool value)
        {
            String uri = (value) ? "Resume64_Color.png" : "Resume64_Gray.png";
            LogResumeIcon = GetAppResourceImage(uri);
        }
        private void _LogPauseEnabledHandler(bool value)
        {
            String uri = (value) ? "Pause64_Color.png" : "Pause64_Gray.png";
            LogPauseIcon = GetAppResourceImage(uri);
        }
        private void _LogSuspendEnabledHandler(bool value)
        {
            String uri = (value) ? "Suspend64_Color.png" : "Suspend64_Gray.png";
            LogSuspendIcon = GetAppResourceImage(uri);
        }
        /// <summary>
        /// The back, next and clear bookmark handlers use the BookMarkL64, BookMarkR64 and
        /// BookMarkX64 image sets; these three are driven together by the bookmark count.
        /// </summary>
        private void _BookMarkGoToBackCommandEnabledHandler(bool value)
        {
            String uri = (value) ? "BookMarkL64_Color.png" : "BookMarkL64_Gray.png";
            BookMarkGoToBackIcon = GetAppResourceImage(uri);
        }
        private void _BookMarkGoToNextCommandEnabledHandler(bool value)
        {
            String uri = (value) ? "BookMarkR64_Color.png" : "BookMarkR64_Gray.png";
            BookMarkGoToNextIcon = GetAppResourceImage(uri);
        }
        private void _BookMarkAllClearCommandEnabledHandler(bool value)
        {
            String uri = (value) ? "BookMarkX64_Color.png" : "BookMarkX64_Gray.png";
            BookMarkAllClearIcon = GetAppResourceImage(uri);
        }
        private void _GeneralSettingsEnabledHandler(bool value)
        {
            String uri = (value) ? "General64_Color.png" : "General64_Gray.png";
            GeneralSettingsIcon = GetAppResourceImage(uri);
        }
        private void _VisibilityFilterEnabledHandler(bool value)
        {
            String uri = (value) ? "Visibility64_Color.png" : "Visibility64_Gray.png";
            VisibilityFilterIcon = GetAppResourceImage(uri);
        }
        private void _ColoringFilterEnabledHandler(bool value)
        {
            String uri = (value) ? "Coloring64_Color.png" : "Coloring64_Gray.png";
            ColoringFilterIcon = GetAppResourceImage(uri);
        }
        private void _AdvancedSettingsEnabledHandler(bool value)
        {
            String uri = (value) ? "Advance64_Color.png" : "Advance64_Gray.png";
            AdvancedSettingsIcon = GetAppResourceImage(uri);
        }
        /// <summary>
        /// The apply-filter command reuses the Refresh64 image set rather than a filter-specific
        /// one.
        /// </summary>
        private void _ApplyFilterEnabledHandler(bool value)
        {
            String uri = (value) ? "Refresh64_Color.png" : "Refresh64_Gray.png";
            ApplyFilterIcon = GetAppResourceImage(uri);
        }

        /// <summary>
        /// Built once per instance by appending the toolbar view path to VmViewDefinitions.RootURI;
        /// Startup passes it to CreateView to load the page.
        /// </summary>
        private String _VIEW_URI = VmViewDefinitions.RootURI + "toolbar/view/vwtoolbar.xaml";
        /// <summary>
        /// The page's DataContext is the supplied context, not this view model, so toolbar bindings
        /// resolve against the context object; _GetBindingRootPath later expects that context to be
        /// a VmViewController.
        /// </summary>
        public override void Startup(Object context)
        {
            Page viewPage = CreateView<Page>(_VIEW_URI);
            // When the view cannot be created nothing is assigned: ToolBarPage stays unset and the
            // bookmark flags keep their stored values.
            if (viewPage != null)
            {
                viewPage.DataContext = context;
                ToolBarPage = viewPage;

                // Assigning false also runs each bookmark handler, so the bookmark buttons start
                // with their gray icons until the first bookmark state update arrives.
                BookMarkGoToBackCommandEnabled = false;
                BookMarkGoToNextCommandEnabled = false;
                BookMarkAllClearCommandEnabled = false;
            }
        }

        /// <summary>
        /// Casting to dynamic makes the _UpdateView overload be chosen from the accessor's runtime
        /// type; the only overload takes BookMarkStateDataAccessor, so an accessor of any other
        /// runtime type finds no match and the dynamic call fails at runtime.
        /// </summary>
        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            _UpdateView(dda as dynamic);
        }

        /// <summary>
        /// Reads the page's DataContext as a VmViewController and passes a lambda on its ToolBar
        /// property to _GetPropertyName, which returns the path under which this view model sits in
        /// the controller.
        /// </summary>
        protected override String _GetBindingRootPath()
        {
            // If the DataContext is not a VmViewController the as-cast yields null; the variable
            // is only referenced inside the lambda handed to _GetPropertyName.
            VmViewController viewContextVm = this.ToolBarPage.DataContext as VmViewController;
            return _GetPropertyName<ViewModelBase>(() => viewContextVm.ToolBar);
        }

        /// <summary>
        /// Receives the bookmark state accessor chosen by the dynamic dispatch in
        /// _UpdateDomainData.
        /// </summary>
        void _UpdateView(BookMarkStateDataAccessor dda)
        {
            // A positive count enables all three bookmark commands at once: with BookMarkNum 3
            // each flag becomes true and the color icons load, while with 0 all three revert to
            // gray and disabled.
            var enabled = dda.GetData().BookMarkNum > 0;
            BookMarkGoToBackCommandEnabled = enabled;
            BookMarkGoToNextCommandEnabled = enabled;
            BookMarkAllClearCommandEnabled = enabled;
        }
    }
}
