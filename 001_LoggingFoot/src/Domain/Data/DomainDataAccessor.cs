/*
 * Defines the domain's data accessors. Each binds one data type to a generic base class and names
 * its own class as the first type argument. Persistent accessors take a path in Init, call
 * ReadXml, and build hard-coded defaults only when that call returns false; their Exit passes a
 * path to WriteXml. Volatile accessors take no path: most create a fresh default object in Init,
 * and a few start empty and grow through an UpdateData method. Several Default accessors repeat
 * the fallback values of a persistent counterpart, so a default changed in one should be changed
 * in its twin. LicenseInfoDataAccessor reads from LicenseEditionDataAccessor during its own Init,
 * so that accessor has to be loaded first.
 */
using LoggingFoot.Domain.Definitions;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Persists the token characters for the visibility filter. The fallback triple '|', '&amp;',
    /// '*' is the same one every token accessor in this namespace uses, including
    /// FilterVisibilityDefaultTokenDataAccessor.
    /// </summary>
    public class FilterVisibilityTokenDataAccessor : APersistentSingleDataAccessor<FilterVisibilityTokenDataAccessor, FilterTokenData>
    {
        public override void Init(string path)
        {
            // Defaults are applied only when ReadXml returns false. A file that reads successfully
            // keeps its stored values even when they differ from the ones below.
            if (!ReadXml(path))
            {
                SetData(new FilterTokenData('|', '&', '*'));
            }
        }
        /// <summary>
        /// The path is handed straight to WriteXml. It must point where Init read from for saved
        /// settings to come back on the next start.
        /// </summary>
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    /// <summary>
    /// Persists the list of coloring filter conditions rather than a single object, so defaults are
    /// added one entry at a time with AddData.
    /// </summary>
    public class FilterColoringConditionDataAccessor : APersistentMultiDataAccessor<FilterColoringConditionDataAccessor, FilterColoringConditionData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Builds COLORING_FILTER_SETTING_NUM entries numbered from 1; a count of 3 gives
                // conditions 1, 2 and 3. FilterColoringDefaultConditionDataAccessor builds the
                // same numbering, so the two stay comparable only while this loop matches that
                // one.
                for (int ct = 0; ct < ConstDefinitions.COLORING_FILTER_SETTING_NUM; ct++)
                {
                    AddData(new FilterColoringConditionData(ct + 1));
                }

            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class FilterColoringMatchingDataAccessor : APersistentSingleDataAccessor<FilterColoringMatchingDataAccessor, FilterMatchingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Defaults to partial matching, the same value
                // FilterColoringDefaultMatchingDataAccessor sets.
                SetData(new FilterMatchingData(FilterMatchingCondition.PARTIAL_MATCH));
            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class FilterColoringTokenDataAccessor : APersistentSingleDataAccessor<FilterColoringTokenDataAccessor, FilterTokenData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                SetData(new FilterTokenData('|', '&', '*'));
            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class SearchIncludingDataAccessor : APersistentSingleDataAccessor<SearchIncludingDataAccessor, SearchIncludingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback has eight flags, of which only the last is true. Their order has to
                // follow the SearchIncludingData constructor's parameter order.
                SetData(new SearchIncludingData(false, false, false, false, false, false, false, true));
            }
            // Set after either branch, whether the data came from the file or from defaults. The
            // filter visibility and coloring accessors above never set it.
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class SearchTokenDataAccessor : APersistentSingleDataAccessor<SearchTokenDataAccessor, FilterTokenData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                SetData(new FilterTokenData('|', '&', '*'));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    /// <summary>
    /// Persists the advanced search tab panes as a list keyed by a pane number and a tab item type.
    /// </summary>
    public class AdvancedSearchPaneDataAccessor : APersistentMultiDataAccessor<AdvancedSearchPaneDataAccessor, AdvancedSearchPaneData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback layout has four entries: pane 1 is BUILTIN, panes 2 and 3 are
                // ADDED, and a final ADDABLE entry carries MAX_TABITEM_NUM as its number instead
                // of the next number in sequence.
                AddData(new AdvancedSearchPaneData(1, AdvancedSearchTabItemTypes.BUILTIN));
                AddData(new AdvancedSearchPaneData(2, AdvancedSearchTabItemTypes.ADDED));
                AddData(new AdvancedSearchPaneData(3, AdvancedSearchTabItemTypes.ADDED));
                AddData(new AdvancedSearchPaneData(ConstDefinitions.MAX_TABITEM_NUM, AdvancedSearchTabItemTypes.ADDABLE));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class FilterAdvancedSearchMatchingDataAccessor : APersistentSingleDataAccessor<FilterAdvancedSearchMatchingDataAccessor, FilterMatchingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Same partial-match fallback as FilterAdvancedSearchDefaultMatchingDataAccessor.
                SetData(new FilterMatchingData(FilterMatchingCondition.PARTIAL_MATCH));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class AdvancedSearchColumnVisibilityDataAccessor : APersistentSingleDataAccessor<AdvancedSearchColumnVisibilityDataAccessor, ColumnVisibilityData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Nine visibility flags are passed in the constructor's parameter order: the first
                // is true, the next three are false, and the remaining five are true.
                SetData(new ColumnVisibilityData(true, false, false, false, true, true, true, true, true));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class AdvancedSearchTokenDataAccessor : APersistentSingleDataAccessor<AdvancedSearchTokenDataAccessor, FilterTokenData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                SetData(new FilterTokenData('|', '&', '*'));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class FilterAdvancedSearchConditionDataAccessor
        : APersistentMultiDataAccessor<FilterAdvancedSearchConditionDataAccessor, FilterAdvancedSearchConditionData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Creates ADVANCEDSERACH_FILTER_SETTING_NUM conditions numbered from 1, using the
                // same pattern as the coloring conditions.
                for (int ct = 0; ct < ConstDefinitions.ADVANCEDSERACH_FILTER_SETTING_NUM; ct++)
                {
                    AddData(new FilterAdvancedSearchConditionData(ct + 1));
                }
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class FirewallAllowInfoDataAccessor : APersistentSingleDataAccessor<FirewallAllowInfoDataAccessor, FirewallAllowInfoData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback passes false then true, in the order of FirewallAllowInfoData's
                // constructor parameters.
                SetData(new FirewallAllowInfoData(false, true));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class ConnectionSettingDataAccessor : APersistentSingleDataAccessor<ConnectionSettingDataAccessor, ConnectionSettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // 50500 is also the value ConnectionSettingDefaultDataAccessor sets, so the
                // persisted fallback and the volatile default agree only while both literals
                // match.
                SetData(new ConnectionSettingData(50500));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class DisplaySettingDataAccessor : APersistentSingleDataAccessor<DisplaySettingDataAccessor, DisplaySettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Mirrors DisplaySettingDefaultDataAccessor, which sets the same 1000 and true.
                SetData(new DisplaySettingData(1000, true));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class LoggingViewSelectedColorDataAccessor : APersistentSingleDataAccessor<LoggingViewSelectedColorDataAccessor, LoggingViewSelectedColorData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Both colors default to the same brush. Brushes.DeepSkyBlue is a shared, frozen
                // WPF brush, so it can be handed to both slots without a copy.
                SetData(new LoggingViewSelectedColorData(Brushes.DeepSkyBlue, Brushes.DeepSkyBlue));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class LoggingFileSettingDataAccessor : APersistentSingleDataAccessor<LoggingFileSettingDataAccessor, LoggingFileSettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Current and archive files share DEFAULT_STOREDPATH and differ only by file name.
                // The size limit is 2 with UnitSize.MB. Both encodings come from Encoding.Default,
                // which depends on the runtime and system settings, so a fresh install can pick a
                // different encoding on different machines.
                SetData(new LoggingFileSettingData(
                            ConstDefinitions.DEFAULT_STOREDPATH,
                            ConstDefinitions.DEFAULT_CURRENT_FILENAME,
                            ConstDefinitions.DEFAULT_STOREDPATH,
                            ConstDefinitions.DEFAULT_ARCHIVE_FILENAME,
                            2,
                            UnitSize.MB,
                            Encoding.Default,
                            Encoding.Default));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class ConfigFileSettingDataAccessor : APersistentSingleDataAccessor<ConfigFileSettingDataAccessor, ConfigFileSettingData>
    {
        public override void Init(string path)
        {
            // Unlike most persistent accessors in this file, this Init never sets IsInitUpdate.
            if (!ReadXml(path))
            {
                // The fallback is built from the same path Init was given to read from, so the
                // stored setting starts out pointing at its own location.
                SetData(new ConfigFileSettingData(path));
            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    /// <summary>
    /// Holds a configuration object for the given path that is rebuilt on every Init. It never
    /// calls ReadXml and does not override Exit, so nothing from a file affects it.
    /// </summary>
    public class ConfigFileSettingDefaultDataAccessor : APersistentSingleDataAccessor<ConfigFileSettingDefaultDataAccessor, ConfigFileSettingData>
    {
        public override void Init(string path)
        {
            SetData(new ConfigFileSettingData(path));
        }
    }

    public class InternalLogOutputSettingDataAccessor : APersistentSingleDataAccessor<InternalLogOutputSettingDataAccessor, InternalLogOutputSettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback passes true then false, and IsInitUpdate is not set in either
                // branch.
                SetData(new InternalLogOutputSettingData(true, false));
            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class OptionSettingDataAccessor : APersistentSingleDataAccessor<OptionSettingDataAccessor, OptionSettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The two trailing string.Empty arguments start the text fields of the option data
                // empty. The window state defaults to HIDE_IN_TASKTRAY, window lock to DISABLE and
                // multiple starts to DENY.
                SetData(new OptionSettingData(WindowStates.HIDE_IN_TASKTRAY, false, 
                        WindowLocks.DISABLE, MultiStartPermissions.DENY, string.Empty, string.Empty));
                // IsInitUpdate is set only when defaults were built. A successful read leaves it
                // as the base class left it, unlike the other accessors here, which set it after
                // both branches.
                IsInitUpdate = true;
            }

            // Runs after both branches, so a value read from file and a default value are handled
            // alike. When the stored encrypted value is null or empty, the raw value is left as it
            // was and no decryption call is made.
            if (!string.IsNullOrEmpty(DomainData.WindowUnLockEncPassword))
            {
                DomainData.WindowUnLockRawPassword = DomainUtility._GetDecryptCode(DomainData.WindowUnLockEncPassword);
            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class LoggingCategoryDataAccessor : APersistentMultiDataAccessor<LoggingCategoryDataAccessor, LoggingCategoryData>
    {
        /// <summary>
        /// Keeps the ordered list of logging categories, each tagged with how it was defined:
        /// BUILTIN, DEFAULT, INTERNAL or USERDEF.
        /// </summary>
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback order is the LOGGING_CATEGORY_NON entry first, then every
                // LoggingCategory name as DEFAULT, then every InternalCategory name as INTERNAL.
                // Enum.GetNames returns names in the order of their underlying values.
                AddData(new LoggingCategoryData(ConstDefinitions.LOGGING_CATEGORY_NON,
                                        CategoryDefineTypes.BUILTIN));
                Array.ForEach(Enum.GetNames(typeof(SharedDefinition.LoggingCategory)),
                              category => AddData(new LoggingCategoryData(category,
                                        CategoryDefineTypes.DEFAULT)));
                Array.ForEach(Enum.GetNames(typeof(SharedDefinition.InternalCategory)),
                              category => AddData(new LoggingCategoryData(category,
                                        CategoryDefineTypes.INTERNAL)));
            }
            IsInitUpdate = true;
        }

        /// <summary>
        /// Rebuilds the whole category list from the names passed in and then calls Update. The
        /// entries built from the LoggingCategory enum are not re-added here; only the given names,
        /// the NON entry and the internal names remain.
        /// </summary>
        public void UpdateData(List<string> categories)
        {
            // Clearing first means the call replaces the list rather than merging into it. Any
            // DEFAULT entries from Init disappear unless their names are in the given list, where
            // they return tagged USERDEF.
            DomainData.Clear();

            // Drops any NON name from the input so the builtin entry added next appears only once.
            // Other duplicates in the input are not removed and are all added.
            List<string> userCategories = categories.FindAll(f => !f.Equals(ConstDefinitions.LOGGING_CATEGORY_NON));

            // Worked example: the input ["NON", "A", "B"] produces the NON entry as BUILTIN, A and
            // B as USERDEF, and then each InternalCategory name as INTERNAL.
            AddData(new LoggingCategoryData(ConstDefinitions.LOGGING_CATEGORY_NON,
                                        CategoryDefineTypes.BUILTIN));
            // User entries go directly into DomainData, while the builtin and internal entries go
            // through AddData.
            userCategories.ForEach(item => DomainData.Add(new LoggingCategoryData(item, CategoryDefineTypes.USERDEF)));
            Array.ForEach(Enum.GetNames(typeof(SharedDefinition.InternalCategory)),
                          item => AddData(new LoggingCategoryData(item, CategoryDefineTypes.INTERNAL)));
            // Update is called once, after the whole list has been rebuilt, not per added entry.
            Update();
        }

        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class LoggingSeverityDataAccessor : APersistentMultiDataAccessor<LoggingSeverityDataAccessor, LoggingSeverityData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The builtin severity uses the literal "NON" rather than
                // ConstDefinitions.LOGGING_CATEGORY_NON, which the category accessor uses.
                AddData(new LoggingSeverityData("NON", CategoryDefineTypes.BUILTIN));
                Array.ForEach(Enum.GetNames(typeof(SharedDefinition.LoggingSeverity)),
                              severity => AddData(new LoggingSeverityData(severity, CategoryDefineTypes.DEFAULT)));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class CategorySettingDataAccessor : APersistentSingleDataAccessor<CategorySettingDataAccessor, CategorySettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback source is CategorySourceType.DEFAULT with an empty string as its
                // second value.
                SetData(new CategorySettingData(CategorySourceType.DEFAULT, string.Empty));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }

    public class LanguageSettingDataAccessor : APersistentSingleDataAccessor<LanguageSettingDataAccessor, LanguageSettingData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Only a culture name exactly equal to "ja-JP" selects Japanese. Any other name,
                // including other Japanese culture names, falls back to English.
                SelectedLanguage language = System.Globalization.CultureInfo.CurrentCulture.Name.Equals("ja-JP")
                                            ? SelectedLanguage.JAPANESE
                                            : SelectedLanguage.ENGLISH;
                SetData(new LanguageSettingData(language));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }
    public class LicenseInfoDataAccessor : APersistentSingleDataAccessor<LicenseInfoDataAccessor, LicenseInfoData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // Looks up the FREE edition in LicenseEditionDataAccessor. That accessor must
                // already hold its data, because this runs inside this accessor's own Init.
                LicenseEditionData edition = LicenseEditionDataAccessor.Instance.Find(f => f.Edition == LicenseEditions.FREE);
                // Guid.ToString() gives the 36-character hyphenated form with lowercase hex
                // digits. ToUpper turns its letters a to f into A to F, so each fresh install gets
                // a new uppercase serial number.
                string serialNumber = Guid.NewGuid().ToString().ToUpper();
                // The third argument is null in the fallback, and this Init does not set
                // IsInitUpdate.
                SetData(new LicenseInfoData(edition, serialNumber, null));
            }
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }
    public class TrialLicenseInfoDataAccessor : APersistentSingleDataAccessor<TrialLicenseInfoDataAccessor, TrialLicenseInfoData>
    {
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The fallback trial information is constructed with null.
                SetData(new TrialLicenseInfoData(null));
            }
            IsInitUpdate = true;
        }
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }



    /// <summary>
    /// From here on the accessors are volatile: Init takes no path and there is no Exit, so their
    /// data starts from the values below on every run.
    /// </summary>
    public class ErrorInfoDataAccessor : AVolatileSingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>
    {
        public override void Init()
        {
            SetData(new ErrorInfoData());
        }
    }

    /// <summary>
    /// Holds ErrorInfoData just as ErrorInfoDataAccessor does, but as a separate accessor type, so
    /// footer status and error information are held apart.
    /// </summary>
    public class FooterStatusDataAccessor : AVolatileSingleDataAccessor<FooterStatusDataAccessor, ErrorInfoData>
    {
        public override void Init()
        {
            SetData(new ErrorInfoData());
        }
    }

    public class ApplicationExitDataAccessor : AVolatileSingleDataAccessor<ApplicationExitDataAccessor, ApplicationExitData>
    {
        public override void Init()
        {
            SetData(new ApplicationExitData());
        }
    }

    public class CurrentLoggingStateDataAccessor : AVolatileSingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>
    {
        public override void Init()
        {
            SetData(new LoggingStateData());
        }
    }

    public class AppProcessDataAccessor : AVolatileSingleDataAccessor<AppProcessDataAccessor, AppProcessData>
    {
        public override void Init()
        {
            // The process mode starts as GUI_PROCESS and is not read from any file.
            SetData(new AppProcessData(ProcessModes.GUI_PROCESS));
        }
    }

    public class SettingResultDataAccessor : AVolatileSingleDataAccessor<SettingResultDataAccessor, SettingResultData>
    {
        public override void Init()
        {
            SetData(new SettingResultData());
        }
    }
    public class LicenseAuthenticationResultDataAccessor : AVolatileSingleDataAccessor<LicenseAuthenticationResultDataAccessor, LicenseAuthenticationResultData>
    {
        public override void Init()
        {
            SetData(new LicenseAuthenticationResultData());
        }
    }

    public class TrialLicenseRemainingDaysDataAccessor : AVolatileSingleDataAccessor<TrialLicenseRemainingDaysDataAccessor, TrialLicenseRemainingDaysData>
    {
        public override void Init()
        {
            SetData(new TrialLicenseRemainingDaysData());

        }
    }
    public class WindowLockShieldRequestResultDataAccessor : AVolatileSingleDataAccessor<WindowLockShieldRequestResultDataAccessor, WindowLockShieldRequestResultData>
    {
        public override void Init()
        {
            SetData(new WindowLockShieldRequestResultData());

        }
    }

    public class ProgressStatusDataAccessor : AVolatileSingleDataAccessor<ProgressStatusDataAccessor, ProgressStatusData>
    {
        public override void Init()
        {
            SetData(new ProgressStatusData());
        }
    }

    public class LoggingViewSelectedDataAcceessor : AVolatileSingleDataAccessor<LoggingViewSelectedDataAcceessor, LoggingViewData>
    {
        public override void Init()
        {
            SetData(new LoggingViewData());
        }
    }

    /// <summary>
    /// This accessor and the bookmark variant below both hold LoggingViewSelectedIsFirstData. As
    /// two accessor types, they track search and bookmark selection separately.
    /// </summary>
    public class LoggingViewSelectedFirstForSearchDataAccessor : AVolatileSingleDataAccessor<LoggingViewSelectedFirstForSearchDataAccessor, LoggingViewSelectedIsFirstData>
    {
        public override void Init()
        {
            SetData(new LoggingViewSelectedIsFirstData());
        }
    }

    public class LoggingViewSelectedFirstForBookMarkDataAccessor : AVolatileSingleDataAccessor<LoggingViewSelectedFirstForBookMarkDataAccessor, LoggingViewSelectedIsFirstData>
    {
        public override void Init()
        {
            SetData(new LoggingViewSelectedIsFirstData());
        }
    }

    public class BookMarkStateDataAccessor : AVolatileSingleDataAccessor<BookMarkStateDataAccessor, BookMarkStateData>
    {
        public override void Init()
        {
            SetData(new BookMarkStateData());
        }
    }

    /// <summary>
    /// Bookmark results reuse SearchResultData, the same type SearchResultDataAccessor holds, but
    /// in their own accessor.
    /// </summary>
    public class BookMarkResultDataAccessor : AVolatileSingleDataAccessor<BookMarkResultDataAccessor, SearchResultData>
    {
        public override void Init()
        {
            SetData(new SearchResultData());
        }
    }

    /// <summary>
    /// Starts with no entries and grows as records arrive through UpdateData.
    /// </summary>
    public class LoggingViewDataAccessor : AVolatileMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>
    {
        /// <summary>
        /// Appends one entry and calls Update immediately, so every single record added triggers
        /// its own update.
        /// </summary>
        public void UpdateData(LoggingViewData data)
        {
            AddData(data);
            Update();
        }
    }

    public class LoggingClearedDataAccessor : AVolatileSingleDataAccessor<LoggingClearedDataAccessor, LoggingClearedData>
    {
    }

    public class LoggingMessageQueingDataAccessor : AVolatileSingleDataAccessor<LoggingMessageQueingDataAccessor, LoggingMessageQueingData>
    {
        public override void Init()
        {
            SetData(new LoggingMessageQueingData());
        }
    }

    public class SearchResultDataAccessor : AVolatileSingleDataAccessor<SearchResultDataAccessor, SearchResultData>
    {
        public override void Init()
        {
            SetData(new SearchResultData());
        }
    }
    public class AdvancedSearchSelectedPaneAccessor : AVolatileSingleDataAccessor<AdvancedSearchSelectedPaneAccessor, AdvancedSearchSelectedPaneData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchSelectedPaneData());
        }
    }

    /// <summary>
    /// Stores the pane chosen for deletion in the same data type that
    /// AdvancedSearchSelectedPaneAccessor uses for the selected pane.
    /// </summary>
    public class AdvancedSearchDeletePaneAccessor : AVolatileSingleDataAccessor<AdvancedSearchDeletePaneAccessor, AdvancedSearchSelectedPaneData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchSelectedPaneData());
        }
    }

    public class AdvancedSearchAddedPaneAccessor : AVolatileSingleDataAccessor<AdvancedSearchAddedPaneAccessor, AdvancedSearchPaneData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchPaneData());
        }
    }

    public class AdvancedSearchResultDataAccessor : AVolatileSingleDataAccessor<AdvancedSearchResultDataAccessor, LoggingViewData>
    {
        /// <summary>
        /// Replaces the single stored result rather than appending, then calls Update, so only the
        /// most recently passed result is held.
        /// </summary>
        public void UpdateData(LoggingViewData data)
        {
            SetData(data);
            Update();
        }
    }

    public class AdvancedSearchStopDataAccessor : AVolatileSingleDataAccessor<AdvancedSearchStopDataAccessor, AdvancedSearchStopData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchStopData());
        }

    }
    public class AdvancedSearchFinishedDataAccessor : AVolatileSingleDataAccessor<AdvancedSearchFinishedDataAccessor, AdvancedSearchFinishedData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchFinishedData());
        }
    }

    public class AdvancedSearchResultListViewSelectedDataAccessor : AVolatileSingleDataAccessor<AdvancedSearchResultListViewSelectedDataAccessor, AdvancedSearchResultListViewSelectedData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchResultListViewSelectedData());
        }
    }

    public class AdvancedSearchProgressDataAccessor : AVolatileSingleDataAccessor<AdvancedSearchProgressDataAccessor, AdvancedSearchProgressData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchProgressData());
        }
    }

    public class AdvancedSearchLaunchDataAccessor : AVolatileSingleDataAccessor<AdvancedSearchLaunchDataAccessor, AdvancedSearchLaunchData>
    {
        public override void Init()
        {
            SetData(new AdvancedSearchLaunchData());
        }
    }

    public class FilterAdvancedSearchDefaultMatchingDataAccessor : AVolatileSingleDataAccessor<FilterAdvancedSearchDefaultMatchingDataAccessor, FilterMatchingData>
    {
        public override void Init()
        {
            // Mirrors the persistent advanced search matching fallback of PARTIAL_MATCH.
            SetData(new FilterMatchingData(FilterMatchingCondition.PARTIAL_MATCH));
        }
    }

    public class FilterAdvancedSearchDefaultTokenDataAccessor : AVolatileSingleDataAccessor<FilterAdvancedSearchDefaultTokenDataAccessor, FilterTokenData>
    {
        public override void Init()
        {
            // Mirrors the persistent advanced search token fallback.
            SetData(new FilterTokenData('|', '&', '*'));
        }
    }

    public class ArchivingSizeInfoDataAccessor : AVolatileSingleDataAccessor<ArchivingSizeInfoDataAccessor, ArchivingSizeInfoData>
    {
        public override void Init()
        {
            SetData(new ArchivingSizeInfoData());
        }
        /// <summary>
        /// Accumulates archived sizes into the object already held instead of replacing it.
        /// </summary>
        public override void UpdateData(ArchivingSizeInfoData data, bool isupdate = true)
        {
            //シリアルアクセスの為、直接値の更新
            ArchivingSizeInfoData currentData = GetData();
            currentData.RecordId = data.RecordId;
            // Without ResetFlag, sizes add up: with 300 held and 200 passed, the result is 500.
            // With ResetFlag set, the passed 200 overwrites the total. RecordId is always taken
            // from the latest call.
            currentData.ArchivingSize = (data.ResetFlag) ? data.ArchivingSize : currentData.ArchivingSize + data.ArchivingSize;
        }
    }

    public class LoggingArchiveDataAccessor : AVolatileMultiDataAccessor<LoggingArchiveDataAccessor, LoggingViewData>
    {
        /// <summary>
        /// Appends without calling Update, unlike LoggingViewDataAccessor and
        /// LoggingRecordDataAccessor, so adding an entry here does not trigger an update.
        /// </summary>
        public void UpdateData(LoggingViewData data)
        {
            AddData(data);
        }
    }
    public class LoggingFileReadResultDataAccessor : AVolatileSingleDataAccessor<LoggingFileReadResultDataAccessor, LoggingFileReadResultData>
    {
        public override void Init()
        {
            SetData(new LoggingFileReadResultData());
        }
    }

    public class LoggingRecordDataAccessor : AVolatileMultiDataAccessor<LoggingRecordDataAccessor, LoggingRecordData>
    {
        public void UpdateData(LoggingRecordData data)
        {
            // Appends the record and then calls Update, following the same per-record pattern as
            // LoggingViewDataAccessor.
            AddData(data);
            Update();
        }
    }

    public class FilterVisibilityDefaultConditionDataAccessor
        : AVolatileMultiDataAccessor<FilterVisibilityDefaultConditionDataAccessor, FilterVisibilityConditionData>
    {
        public override void Init()
        {
            // Builds VISIVILITY_FILTER_SETTING_NUM conditions numbered from 1, one per visibility
            // filter slot.
            for (int ct = 0; ct < ConstDefinitions.VISIVILITY_FILTER_SETTING_NUM; ct++)
            {
                AddData(new FilterVisibilityConditionData(ct + 1));
            }
        }
    }

    public class FilterVisibilityDefaultMatchingDataAccessor : AVolatileSingleDataAccessor<FilterVisibilityDefaultMatchingDataAccessor, FilterMatchingData>
    {
        public override void Init()
        {
            // Partial matching is the default here as well, matching the coloring and advanced
            // search defaults.
            SetData(new FilterMatchingData(FilterMatchingCondition.PARTIAL_MATCH));
        }
    }

    public class FilterVisibilityDefaultTokenDataAccessor : AVolatileSingleDataAccessor<FilterVisibilityDefaultTokenDataAccessor, FilterTokenData>
    {
        public override void Init()
        {
            SetData(new FilterTokenData('|', '&', '*'));
        }
    }

    public class FilterVisibilityConditionFileDataAccessor : AVolatileSingleDataAccessor<FilterVisibilityConditionFileDataAccessor, FilterVisibilityConditionFileData>
    {
        public override void Init()
        {
            SetData(new FilterVisibilityConditionFileData());
        }
    }

    public class FilterColoringDefaultConditionDataAccessor
        : AVolatileMultiDataAccessor<FilterColoringDefaultConditionDataAccessor, FilterColoringConditionData>
    {
        public override void Init()
        {
            // Uses the same count and numbering as the persisted coloring fallback, so both lists
            // line up by condition number.
            for (int ct = 0; ct < ConstDefinitions.COLORING_FILTER_SETTING_NUM; ct++)
            {
                AddData(new FilterColoringConditionData(ct + 1));
            }
        }
    }

    public class FilterColoringDefaultMatchingDataAccessor : AVolatileSingleDataAccessor<FilterColoringDefaultMatchingDataAccessor, FilterMatchingData>
    {
        public override void Init()
        {
            SetData(new FilterMatchingData(FilterMatchingCondition.PARTIAL_MATCH));
        }
    }

    public class FilterColoringDefaultTokenDataAccessor : AVolatileSingleDataAccessor<FilterColoringDefaultTokenDataAccessor, FilterTokenData>
    {
        public override void Init()
        {
            SetData(new FilterTokenData('|', '&', '*'));
        }
    }

    public class FilterColoringConditionFileDataAccessor : AVolatileSingleDataAccessor<FilterColoringConditionFileDataAccessor, FilterColoringConditionFileData>
    {
        public override void Init()
        {
            SetData(new FilterColoringConditionFileData());
        }
    }

    public class ConnectionSettingDefaultDataAccessor : AVolatileSingleDataAccessor<ConnectionSettingDefaultDataAccessor, ConnectionSettingData>
    {
        public override void Init()
        {
            // Matches the 50500 fallback of ConnectionSettingDataAccessor.
            SetData(new ConnectionSettingData(50500));
        }
    }

    public class DisplaySettingDefaultDataAccessor : AVolatileSingleDataAccessor<DisplaySettingDefaultDataAccessor, DisplaySettingData>
    {
        public override void Init()
        {
            // Matches the 1000 and true fallback of DisplaySettingDataAccessor; changing one value
            // without the other makes the two disagree.
            SetData(new DisplaySettingData(1000, true));
        }
    }
}
