/*
 * Drives the advanced category settings page, where the user picks a category source (default,
 * category file, program or user-defined), sees the panel for that source and edits or reviews its
 * category list. User actions go out as request parameters to
 * DomainServiceFactory.Instance.LoggingAppSettings. Domain data comes back through
 * _UpdateDomainData, which picks an _UpdateView overload by the accessor's runtime type. Startup
 * must run first, because it creates the collections the other methods fill. The source list must
 * be filled before CategorySettingDataAccessor can select an entry in it, and a source must be
 * selected before CurrentCategoryDataAccessor or Apply can run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages.Base;
using Microsoft.Win32;

namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel
{
    public class VmAdvancedSetting : ViewModelBase, IFactoryViewModel
    {
        /// <summary>
        /// Pack URI of the page XAML, built on VmViewDefinitions.RootURI and loaded by Startup
        /// through CreateView.
        /// </summary>
        private string _VIEW_URI = $"{VmViewDefinitions.RootURI}settingwindow/view/vwadvancedsetting.xaml";

        #region Observable properties...

        /// <summary>
        /// Set once by Startup; its DataContext is later cast to VmViewController by
        /// _GetBindingRootPath.
        /// </summary>
        public Page AdvancedSettingPage
        {
            get => GetPropertyData<Page>(() => AdvancedSettingPage);
            set => SetPropertyData<Page>(value, () => AdvancedSettingPage);
        }

        public ObservableCollection<CategorySourceTypeData> CategorySourceTypeList
        {
            get => GetPropertyData<ObservableCollection<CategorySourceTypeData>>(() => CategorySourceTypeList);
            set => SetPropertyData<ObservableCollection<CategorySourceTypeData>>(value, () => CategorySourceTypeList); 
        }

        /// <summary>
        /// Besides storing the value, SetPropertyData is given _CategorySourceSelectedItemHandler,
        /// which switches the visible panel and tells the domain which source was chosen.
        /// </summary>
        public CategorySourceTypeData CategorySourceTypeListSelectedItem
        {
            get => GetPropertyData<CategorySourceTypeData>(() => CategorySourceTypeListSelectedItem);
            set => SetPropertyData<CategorySourceTypeData>(value, () => CategorySourceTypeListSelectedItem, _CategorySourceSelectedItemHandler); 
        }

        /// <summary>
        /// One of four panel visibilities; for each known source type,
        /// _CategorySourceSelectedItemHandler leaves exactly one of them Visible.
        /// </summary>
        public Visibility DefaultVisibility
        {
            get => GetPropertyData<Visibility>(() => DefaultVisibility);
            set => SetPropertyData<Visibility>(value, () => DefaultVisibility);
        }

        public string CategoryDefaultListText
        {
            get => GetPropertyData<string>(() => CategoryDefaultListText);
            set => SetPropertyData<string>(value, () => CategoryDefaultListText); 
        }

        public Visibility CatfileVisibility
        {
            get => GetPropertyData<Visibility>(() => CatfileVisibility);
            set => SetPropertyData<Visibility>(value, () => CatfileVisibility);
        }

        /// <summary>
        /// Filled from the open dialog or from CategorySettingData, and sent with every Apply
        /// whatever source is selected.
        /// </summary>
        public string CatFilePathName
        {
            get => GetPropertyData<string>(() => CatFilePathName);
            set => SetPropertyData<string>(value, () => CatFilePathName);
        }

        /// <summary>
        /// Holds one category per line, written by _UpdateView and split on '\n' by
        /// _ApplyCloseCommandHandler.
        /// </summary>
        public string CategoryCatfileListText
        {
            get => GetPropertyData<string>(() => CategoryCatfileListText);
            set => SetPropertyData<string>(value, () => CategoryCatfileListText); 
        }

        public Visibility UserdefVisibility
        {
            get => GetPropertyData<Visibility>(() => UserdefVisibility);
            set => SetPropertyData<Visibility>(value, () => UserdefVisibility);
        }

        public string UserdefCategoryInputText
        {
            get => GetPropertyData<string>(() => UserdefCategoryInputText);
            set => SetPropertyData<string>(value, () => UserdefCategoryInputText); 
        }

        public Visibility ProgramVisibility
        {
            get => GetPropertyData<Visibility>(() => ProgramVisibility);
            set => SetPropertyData<Visibility>(value, () => ProgramVisibility);
        }

        public string CategoryProgramListText
        {
            get => GetPropertyData<string>(() => CategoryProgramListText);
            set => SetPropertyData<string>(value, () => CategoryProgramListText);
        }

        public bool CategoryListEnabled
        {
            get => GetPropertyData<bool>(() => CategoryListEnabled);
            set => SetPropertyData<bool>(value, () => CategoryListEnabled);
        }

        public Visibility CategoryRegisteredVisibility
        {
            get => GetPropertyData<Visibility>(() => CategoryRegisteredVisibility);
            set => SetPropertyData<Visibility>(value, () => CategoryRegisteredVisibility);
        }

        public ObservableCollection<LoggingCategoryData> CategoryUserdefListSource
        {
            get => GetPropertyData<ObservableCollection<LoggingCategoryData>>(() => CategoryUserdefListSource);
            set => SetPropertyData<ObservableCollection<LoggingCategoryData>>(value, () => CategoryUserdefListSource);
        }

        public LoggingCategoryData CategoryUserdefListSelectedItem
        {
            get => GetPropertyData<LoggingCategoryData>(() => CategoryUserdefListSelectedItem);
            set => SetPropertyData<LoggingCategoryData>(value, () => CategoryUserdefListSelectedItem); 
        }

        /// <summary>
        /// Given _CategoryUserdefListSelectedIndexHandler so that the Delete button's enabled state
        /// follows the selection.
        /// </summary>
        public int CategoryUserdefListSelectedIndex
        {
            get => GetPropertyData<int>(() => CategoryUserdefListSelectedIndex);
            set => SetPropertyData<int>(value, () => CategoryUserdefListSelectedIndex, _CategoryUserdefListSelectedIndexHandler);
        }

        public bool DeleteCommandEnabled
        {
            get => GetPropertyData<bool>(() => DeleteCommandEnabled);
            set => SetPropertyData<bool>(value, () => DeleteCommandEnabled);
        }

        public bool ApplyCloseCommandEnabled
        {
            get => GetPropertyData<bool>(() => ApplyCloseCommandEnabled);
            set => SetPropertyData<bool>(value, () => ApplyCloseCommandEnabled);
        }

        #endregion Observable properties...

        #region Observable properties notify...

        /// <summary>
        /// A null value returns before any state changes, so clearing the selection keeps the
        /// current panel and button states.
        /// </summary>
        private void _CategorySourceSelectedItemHandler(CategorySourceTypeData value)
        {
            if (value == null)
            {
                return;
            }

            switch (value.SourceType)
            {
                case EnumDefinitions.CategorySourceType.DEFAULT:
                    DefaultVisibility = Visibility.Visible;
                    CatfileVisibility = Visibility.Collapsed;
                    UserdefVisibility = Visibility.Collapsed;
                    ProgramVisibility = Visibility.Collapsed;
                    break;

                case EnumDefinitions.CategorySourceType.CATFILE:
                    DefaultVisibility = Visibility.Collapsed;
                    CatfileVisibility = Visibility.Visible;
                    UserdefVisibility = Visibility.Collapsed;
                    ProgramVisibility = Visibility.Collapsed;
                    break;

                case EnumDefinitions.CategorySourceType.PROGRAM:
                    DefaultVisibility = Visibility.Collapsed;
                    CatfileVisibility = Visibility.Collapsed;
                    UserdefVisibility = Visibility.Collapsed;
                    ProgramVisibility = Visibility.Visible;
                    break;

                // Only the user-defined source also resets the list selection; setting the index
                // to -1 runs the index handler, which disables Delete.
                case EnumDefinitions.CategorySourceType.USERDEF:
                    DefaultVisibility = Visibility.Collapsed;
                    CatfileVisibility = Visibility.Collapsed;
                    UserdefVisibility = Visibility.Visible;
                    ProgramVisibility = Visibility.Collapsed;

                    CategoryUserdefListSelectedIndex = -1;
                    break;
            }

            CategoryRegisteredVisibility = value.SourceType == EnumDefinitions.CategorySourceType.USERDEF 
                ? Visibility.Visible : Visibility.Collapsed;

            // Apply is disabled only for the PROGRAM source; every other source type enables it.
            ApplyCloseCommandEnabled = !(value.SourceType == EnumDefinitions.CategorySourceType.PROGRAM);

            // Runs on every non-null selection, including selections made by
            // _UpdateView(CategorySettingDataAccessor).
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(new CategorySourceDefaultRequestParam(value.SourceType));
        }

        /// <summary>
        /// Index 0 is excluded as well as -1. Startup puts the built-in LOGGING_CATEGORY_NON entry
        /// at index 0, so selecting it (index 0) leaves Delete disabled, while index 1 enables it.
        /// </summary>
        private void _CategoryUserdefListSelectedIndexHandler(int value)
        {
            DeleteCommandEnabled = (value > 0);
        }

        #endregion Observable properties notify...

        #region Command property register...

        /// <summary>
        /// Each read of these properties builds a new CommandHandler that wraps the matching
        /// private handler.
        /// </summary>
        public ICommand CatFileOpenCommandRegister => new CommandHandler(_CatFileOpenCommandHandler);
        public ICommand UserdefAddCommandRegister => new CommandHandler(_UserdefAddCommandHandler);
        public ICommand DeleteCommandRegister => new CommandHandler(_DeleteCommandHandler);
        public ICommand ExportCatFileCommandRegister => new CommandHandler(_ExportCatFileCommandHandler);
        public ICommand ApplyCloseCommandRegister => new CommandHandler(_ApplyCloseCommandHandler);
        public ICommand CancelCloseCommandRegister => new CommandHandler(_CancelCloseCommandHandler);

        #endregion Command property register...

        #region Command property handler...

        /// <summary>
        /// Uses the shared category file filter. On confirmation it stores the path for display and
        /// for Apply, then asks the domain to load categories from that file.
        /// </summary>
        private void _CatFileOpenCommandHandler(object parameter)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Title = string.Format("{0} - {1}", VmViewDefinitions.ProductName, Language.CAP_FILEDIALOG_TITLE_CATEGORY_OPEN),
                Filter = ConstDefinitions.CATDEF_FILE_DIALOG_FILTER
            };

            if ((bool)dialog.ShowDialog())
            {
                CatFilePathName = dialog.FileName;
                DomainServiceFactory.Instance.LoggingAppSettings.Execute(new CategorySourceInifileRequestParam(dialog.FileName));
            }
        }

        private void _UserdefAddCommandHandler(object parameter)
        {
            // Empty or whitespace-only input is ignored and the text is left as typed.
            if (string.IsNullOrEmpty(UserdefCategoryInputText) || string.IsNullOrWhiteSpace(UserdefCategoryInputText))
            {
                return;
            }

            // Duplicates are found with string.Equals, which is ordinal and case-sensitive and
            // does no trimming, so "Error", "error" and " Error" can all be added.
            if (CategoryUserdefListSource.Count(item => item.Category.Equals(UserdefCategoryInputText)) > 0)
            {
                return;
            }

            CategoryUserdefListSource.Add(new LoggingCategoryData(UserdefCategoryInputText, EnumDefinitions.CategoryDefineTypes.USERDEF));
            // Clearing the input after a successful add lets the next category be typed straight
            // away.
            UserdefCategoryInputText = null;
        }

        /// <summary>
        /// Checks only for a null selection, not DeleteCommandEnabled, so any selected item,
        /// including a built-in one, is removed when this runs.
        /// </summary>
        private void _DeleteCommandHandler(object parameter)
        {
            if (CategoryUserdefListSelectedItem == null)
            {
                return;
            }

            CategoryUserdefListSource.Remove(CategoryUserdefListSelectedItem);
        }

        /// <summary>
        /// Exports the user-defined list as it stands at that moment, including any entry seeded by
        /// Startup or received from the domain.
        /// </summary>
        private void _ExportCatFileCommandHandler(object parameter)
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Title = string.Format("{0} - {1}", VmViewDefinitions.ProductName, Language.CAP_FILEDIALOG_TITLE_CATEGORY_SAVE),
                Filter = ConstDefinitions.CATDEF_FILE_DIALOG_FILTER
            };

            if ((bool)dialog.ShowDialog())
            {
                // Copies the ObservableCollection into a plain List before passing it to
                // CategorySourceExportParam.
                List<LoggingCategoryData> list = new List<LoggingCategoryData>();
                foreach (LoggingCategoryData item in CategoryUserdefListSource)
                {
                    list.Add(item); 
                }

                DomainServiceFactory.Instance.LoggingAppSettings.Execute(new CategorySourceExportParam(dialog.FileName, list));
            }
        }

        /// <summary>
        /// Builds the category names for the selected source and sends them with the source type
        /// and file path as one AdvancedSettingParam.
        /// </summary>
        private void _ApplyCloseCommandHandler(object parameter)
        {
            List<string> list = new List<string>();

            // Needs a selected source item; the method reads its SourceType with no null check.
            EnumDefinitions.CategorySourceType type = CategorySourceTypeListSelectedItem.SourceType;

            switch (type)
            {
                case EnumDefinitions.CategorySourceType.DEFAULT:
                    // RemoveEmptyEntries drops blank lines, so the text "A\n\nB\n" gives ["A",
                    // "B"]; other whitespace in a line is kept.
                    string[] defaultsItems = CategoryDefaultListText.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (defaultsItems.Length > 0)
                    {
                        Array.ForEach(defaultsItems, item => { list.Add(item); });
                    }
                    break;

                case EnumDefinitions.CategorySourceType.CATFILE:
                    string[] catfileItems = CategoryCatfileListText.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (catfileItems.Length > 0)
                    {
                        Array.ForEach(catfileItems, item => { list.Add(item); });
                    }
                    break;

                case EnumDefinitions.CategorySourceType.PROGRAM:
                    string[] programItems = CategoryProgramListText.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (programItems.Length > 0)
                    {
                        Array.ForEach(programItems, item => { list.Add(item); });
                    }
                    break;

                // The user-defined source takes names from the collection's Category values, not
                // from a text box.
                case EnumDefinitions.CategorySourceType.USERDEF:
                    List<LoggingCategoryData> userdefList = CategoryUserdefListSource.ToList();
                    if (userdefList.Count > 0)
                    {
                        userdefList.ForEach(item => { list.Add(item.Category); });
                    }
                    break;
            }

            // CatFilePathName is included for every source type, not only CATFILE.
            AdvancedSettingParam req = new AdvancedSettingParam(type, CatFilePathName, list);
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(req);
        }

        /// <summary>
        /// Cancel sends only the CANCEL command, with no source type or category list.
        /// </summary>
        private void _CancelCloseCommandHandler(object parameter)
        {
            AdvancedSettingParam req = new AdvancedSettingParam(EnumDefinitions.SettingCommand.CANCEL);
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(req);
        }

        #endregion Command property handler...

        #region Protected/Private methods...

        /// <summary>
        /// The context becomes the page's DataContext and is expected to be the VmViewController
        /// that _GetBindingRootPath reads. If CreateView returns null, the page stays unset but the
        /// collections are still created.
        /// </summary>
        public override void Startup(object context)
        {
            Page v = CreateView<Page>(_VIEW_URI);
            if (v != null)
            {
                v.DataContext = context;
                AdvancedSettingPage = v;
            }

            CategorySourceTypeList = new ObservableCollection<CategorySourceTypeData>();

            // The user-defined list starts with the built-in LOGGING_CATEGORY_NON entry at index
            // 0, which the Delete rule in _CategoryUserdefListSelectedIndexHandler relies on.
            CategoryUserdefListSource = new ObservableCollection<LoggingCategoryData>();
            CategoryUserdefListSource.Add(new LoggingCategoryData(ConstDefinitions.LOGGING_CATEGORY_NON, EnumDefinitions.CategoryDefineTypes.BUILTIN));
        }

        /// <summary>
        /// The dynamic cast picks the _UpdateView overload at runtime from the accessor's actual
        /// type. An accessor type with no matching overload throws a RuntimeBinderException.
        /// </summary>
        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            _UpdateView((dynamic)dda);
        }

        /// <summary>
        /// The lambda only names the GeneralSetting property of the controller, giving the binding
        /// root path for this page.
        /// </summary>
        protected override string _GetBindingRootPath()
        {
            VmViewController context = AdvancedSettingPage.DataContext as VmViewController;
            return _GetPropertyName(() => context.GeneralSetting);
        }

        /// <summary>
        /// Refills the existing collection rather than replacing it, so bindings keep the same
        /// ObservableCollection instance.
        /// </summary>
        private void _UpdateView(CategorySourceDataAccessor dda)
        {
            List<CategorySourceTypeData> list = dda.GetAll();
            CategorySourceTypeList.Clear();
            list.ForEach(item => { CategorySourceTypeList.Add(item); });
        }

        /// <summary>
        /// Needs CategorySourceTypeList filled first; if no entry matches the domain's source type,
        /// the current selection is kept.
        /// </summary>
        private void _UpdateView(CategorySettingDataAccessor dda)
        {
            CategorySettingData domaindata = dda.GetData();
            CatFilePathName = domaindata.CatFileName;

            CategorySourceTypeData select = CategorySourceTypeList.FirstOrDefault(f => (f.SourceType == domaindata.SourceType));
            if (select != null)
            {
                // Setting the selection here also runs _CategorySourceSelectedItemHandler, which
                // updates the panels and sends the default request for that source.
                CategorySourceTypeListSelectedItem = select;
            }
        }

        /// <summary>
        /// INTERNAL categories are never shown. The list goes only into the panel of the currently
        /// selected source, so the other panels keep their earlier text.
        /// </summary>
        private void _UpdateView(CurrentCategoryDataAccessor dda)
        {
            List<LoggingCategoryData> list = dda.GetAll().FindAll(f => (f.DefineType != EnumDefinitions.CategoryDefineTypes.INTERNAL));

            switch (CategorySourceTypeListSelectedItem.SourceType)
            {
                case EnumDefinitions.CategorySourceType.DEFAULT:
                    CategoryDefaultListText = string.Empty;
                    list.ForEach(category => 
                    {
                        // Each category takes one line. For example, categories A and B give the
                        // text "A\nB\n", which _ApplyCloseCommandHandler splits on '\n', dropping
                        // the empty entry after the last line.
                        CategoryDefaultListText += $"{category.Category}\n";
                    });
                    break;

                case EnumDefinitions.CategorySourceType.CATFILE:
                    CategoryCatfileListText = string.Empty;
                    list.ForEach(category =>
                    {
                        // Same one-line-per-category format as the default list, so Apply can
                        // split it back the same way.
                        CategoryCatfileListText += $"{category.Category}\n";
                    });
                    break;

                case EnumDefinitions.CategorySourceType.PROGRAM:
                    CategoryProgramListText = string.Empty;
                    list.ForEach(category =>
                    {
                        CategoryProgramListText += $"{category.Category}\n";
                    });
                    break;

                case EnumDefinitions.CategorySourceType.USERDEF:
                    // Replaces the whole user-defined list, including the entry seeded by Startup,
                    // with the non-internal categories sent by the domain.
                    CategoryUserdefListSource.Clear();
                    list.ForEach(category =>
                    {
                        CategoryUserdefListSource.Add(category);
                    });
                    break;
            }
        }

        #endregion Protected/Private methods...
    }
}
