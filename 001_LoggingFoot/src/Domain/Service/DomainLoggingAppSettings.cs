/*
 * Handles settings requests: each request object is routed by its run-time type to one private
 * _Execute overload, which reads and writes the shared accessor singletons for display, log file,
 * connection, filter, category, language, firewall, process and window state. The settings dialogs
 * follow one pattern: INIT re-publishes the stored values through Update() and returns, SAVE
 * builds new data objects from the request and writes them, and any other command writes nothing.
 * After SAVE or any non-INIT command, a SettingResultData marked SAVED or CANCELED is published.
 * Requests named for defaults copy values from the default accessors into the live ones, and the
 * category requests read or write a plain text file with one category per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Service
{
    /// <summary>
    /// Declares no fields of its own, so every value it reads or writes lives in the accessor
    /// singletons, which other parts of the application can also read.
    /// </summary>
    public class DomainLoggingAppSettings : DomainBase
    {
        /// <summary>
        /// The cast to dynamic moves overload resolution to run time, so the actual type of param
        /// picks the matching private _Execute below. Supporting a new request type only needs one
        /// more overload. A param type with no matching overload throws a RuntimeBinderException
        /// when the call is made.
        /// </summary>
        protected override void _ExecuteDomain<PARAM>(PARAM param)
        {
            this._Execute((dynamic)param);
        }

        /// <summary>
        /// Covers the general settings dialog: INIT re-publishes all seven stored setting groups,
        /// SAVE writes every group from the request, and any other command only publishes a
        /// CANCELED result.
        /// </summary>
        private void _Execute(Param.GeneralSettingParam param)
        {
            if (param.Command == EnumDefinitions.SettingCommand.INIT)
            {
                // 初期化の場合: 保存済みの設定を再Publishし、ウィンドウは開いたままにする
                Data.ASingleDataAccessor<Data.DisplaySettingDataAccessor, Data.DisplaySettingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.LoggingViewSelectedColorDataAccessor, Data.LoggingViewSelectedColorData>.Instance.Update();
                Data.ASingleDataAccessor<Data.LoggingFileSettingDataAccessor, Data.LoggingFileSettingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.ConfigFileSettingDataAccessor, Data.ConfigFileSettingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.ConnectionSettingDataAccessor, Data.ConnectionSettingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.InternalLogOutputSettingDataAccessor, Data.InternalLogOutputSettingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.OptionSettingDataAccessor, Data.OptionSettingData>.Instance.Update();
                // Returning here means INIT never publishes a SettingResultData; only SAVE and the
                // other commands reach the publish at the end.
                return;
            }
            else if (param.Command == EnumDefinitions.SettingCommand.SAVE)
            {
                // 設定保存の場合
                // ツール再起動メッセージ
                bool lNoEncoding = (Data.ASingleDataAccessor<Data.LoggingFileSettingDataAccessor, Data.LoggingFileSettingData>.Instance.GetData().WriteEncoding != param.WriteEncoding);
                // Both comparisons read the stored values before the UpdateData calls below
                // overwrite them; if they were moved after the writes they would always be equal
                // and the warning would never appear. Example: stored port 514 and request port
                // 515 make lNoPortnum true, so the restart warning is published even when the
                // encoding did not change.
                bool lNoPortnum = (Data.ASingleDataAccessor<Data.ConnectionSettingDataAccessor, Data.ConnectionSettingData>.Instance.GetData().PortNumber != param.PortNumber);
                if (lNoEncoding || lNoPortnum)
                {
                    // The warning only goes to the footer status; the new encoding and port are
                    // still written below, but they need a restart to take effect.
                    Data.ErrorInfoData lErrorInfo = new Data.ErrorInfoData(null, Definitions.EnumDefinitions.ErrorLevels.WARNING, "Restart to apply configuration changes.");
                    Data.ASingleDataAccessor<Data.FooterStatusDataAccessor, Data.ErrorInfoData>.Instance.UpdateData(lErrorInfo, true);
                }

                // 表示設定変更
                Data.DisplaySettingData lDisplaySettingData = new Data.DisplaySettingData(param.MaxDisplayedLines, param.AutoScrollEnabled);
                // Display and color updates pass true as the second argument, while the log file,
                // config, connection, internal log and option updates pass false; what that flag
                // does is defined by the accessor.
                Data.ASingleDataAccessor<Data.DisplaySettingDataAccessor, Data.DisplaySettingData>.Instance.UpdateData(lDisplaySettingData, true);

                // ロギングビュー選択表示変更
                Data.LoggingViewSelectedColorData lLoggingViewSelectedColorData = new Data.LoggingViewSelectedColorData(param.BackgroundColor, param.BorderColor);
                Data.ASingleDataAccessor<Data.LoggingViewSelectedColorDataAccessor, Data.LoggingViewSelectedColorData>.Instance.UpdateData(lLoggingViewSelectedColorData, true);

                // ログファイル設定変更
                Data.LoggingFileSettingData lLoggingFileSettingData = new Data.LoggingFileSettingData(param.CurrentFilePath, param.CurrentFileName, param.ArchivedFilePath, param.ArchivedFileName, param.ArchivingSize, param.ArchivedSizeUnit, param.WriteEncoding, param.ReadEncoding);
                // The eight constructor arguments are positional, so their order has to match the
                // LoggingFileSettingData constructor; the default-copy overload below passes them
                // in the same order.
                Data.ASingleDataAccessor<Data.LoggingFileSettingDataAccessor, Data.LoggingFileSettingData>.Instance.UpdateData(lLoggingFileSettingData, false);

                // コンフィグファイル設定変更
                Data.ConfigFileSettingData lConfigSettingData = new Data.ConfigFileSettingData(param.ConfigurationFilePath);
                Data.ASingleDataAccessor<Data.ConfigFileSettingDataAccessor, Data.ConfigFileSettingData>.Instance.UpdateData(lConfigSettingData, false);

                // ポート番号設定変更
                Data.ConnectionSettingData lConnectionSettingData = new Data.ConnectionSettingData(param.PortNumber);
                Data.ASingleDataAccessor<Data.ConnectionSettingDataAccessor, Data.ConnectionSettingData>.Instance.UpdateData(lConnectionSettingData, false);

                // 内部出力ログ変更
                Data.InternalLogOutputSettingData lInternalLogOutputData = new Data.InternalLogOutputSettingData(param.InternalLogOutputDisplayEnabled, param.InternalLogOutputFileEnalbed);
                Data.ASingleDataAccessor<Data.InternalLogOutputSettingDataAccessor, Data.InternalLogOutputSettingData>.Instance.UpdateData(lInternalLogOutputData, false);

                // その他オプション設定変更（再起動対象）
                string lEncodedPassword = DomainUtility._GetEncryptCode(param.Password);
                // OptionSettingData receives both the password as entered and the value returned
                // by DomainUtility._GetEncryptCode for it.
                Data.OptionSettingData lOptionData = new Data.OptionSettingData(param.WindowState, param.TopMostView, param.LockState, param.PermitState, param.Password, lEncodedPassword);
                Data.ASingleDataAccessor<Data.OptionSettingDataAccessor, Data.OptionSettingData>.Instance.UpdateData(lOptionData, false);
            }

            // 処理結果をＰｕｂｌｉｓｈ
            Data.SettingResultData lResult = new Data.SettingResultData(EnumDefinitions.SettingMode.GENERAL_SETTINGS, (EnumDefinitions.SettingCommand.SAVE == param.Command) ? EnumDefinitions.SettingResult.SAVED : EnumDefinitions.SettingResult.CANCELED);
            Data.ASingleDataAccessor<Data.SettingResultDataAccessor, Data.SettingResultData>.Instance.UpdateData(lResult, true);
        }

        /// <summary>
        /// Resets the display and selection-color settings to their defaults. New data objects are
        /// built from the default values, so the live accessors receive their own instances rather
        /// than the objects the default accessors returned. No SettingResultData is published.
        /// </summary>
        private void _Execute(Param.GeneralLoggingViewSettingDefaultParam param)
        {
            Data.DisplaySettingData lDisplaySettingData = Data.ASingleDataAccessor<Data.DisplaySettingDefaultDataAccessor, Data.DisplaySettingData>.Instance.GetData();
            Data.ASingleDataAccessor<Data.DisplaySettingDataAccessor, Data.DisplaySettingData>.Instance.UpdateData(new Data.DisplaySettingData(lDisplaySettingData.MaxDisplayedLines, lDisplaySettingData.AutoScrollEnabled), true);

            Data.LoggingViewSelectedColorData lLoggingViewSelectedColorData = Data.ASingleDataAccessor<Data.LoggingViewSelectedColorDefaultDataAccessor, Data.LoggingViewSelectedColorData>.Instance.GetData();
            Data.ASingleDataAccessor<Data.LoggingViewSelectedColorDataAccessor, Data.LoggingViewSelectedColorData>.Instance.UpdateData(new Data.LoggingViewSelectedColorData(lLoggingViewSelectedColorData.BackgroundColor, lLoggingViewSelectedColorData.BorderColor), true);
        }

        /// <summary>
        /// Resets the log file settings by copying all eight default fields, in constructor order,
        /// into a new object for the live accessor.
        /// </summary>
        private void _Execute(Param.GeneralLoggingFileSettingDefaultParam param)
        {
            Data.LoggingFileSettingData lLoggingFileSettingData = Data.ASingleDataAccessor<Data.LoggingFileSettingDefaultDataAccessor, Data.LoggingFileSettingData>.Instance.GetData();
            Data.ASingleDataAccessor<Data.LoggingFileSettingDataAccessor, Data.LoggingFileSettingData>.Instance.UpdateData(new Data.LoggingFileSettingData(lLoggingFileSettingData.CurrentLogFilepath, lLoggingFileSettingData.CurrentLogFilename, lLoggingFileSettingData.ArchiveLogFilepath, lLoggingFileSettingData.ArchiveLogFilename, lLoggingFileSettingData.ArchivingSize, lLoggingFileSettingData.ArchivingSizeUnit, lLoggingFileSettingData.WriteEncoding, lLoggingFileSettingData.ReadEncoding), true);
        }

        /// <summary>
        /// One reset covers three groups together (config file root path, connection port and
        /// internal log output flags), each copied into a new object and written with true as the
        /// second argument.
        /// </summary>
        private void _Execute(Param.GeneralConfigurationSettingDefaultParam param)
        {
            Data.ConfigFileSettingData lConfigFileSettingData = Data.ASingleDataAccessor<Data.ConfigFileSettingDefaultDataAccessor, Data.ConfigFileSettingData>.Instance.GetData();
            Data.ASingleDataAccessor<Data.ConfigFileSettingDataAccessor, Data.ConfigFileSettingData>.Instance.UpdateData(new Data.ConfigFileSettingData(lConfigFileSettingData.RootPath), true);

            Data.ConnectionSettingData lConnectionSettingData = Data.ASingleDataAccessor<Data.ConnectionSettingDefaultDataAccessor, Data.ConnectionSettingData>.Instance.GetData();
            Data.ASingleDataAccessor<Data.ConnectionSettingDataAccessor, Data.ConnectionSettingData>.Instance.UpdateData(new Data.ConnectionSettingData(lConnectionSettingData.PortNumber), true);

            Data.InternalLogOutputSettingData lInternalLogOutputSettingData = Data.ASingleDataAccessor<Data.InternalLogOutputSettingDefaultDataAccessor, Data.InternalLogOutputSettingData>.Instance.GetData();
            Data.ASingleDataAccessor<Data.InternalLogOutputSettingDataAccessor, Data.InternalLogOutputSettingData>.Instance.UpdateData(new Data.InternalLogOutputSettingData(lInternalLogOutputSettingData.OutputDisplayEnabled, lInternalLogOutputSettingData.OutputFileEnabled), true);
        }

        /// <summary>
        /// Visibility filter dialog, with the same INIT/SAVE/other pattern as the general settings.
        /// On SAVE, the matching mode, tokens and condition list are written first, and then a
        /// FilterApplyParam is sent to LoggingDataView, so the view is re-filtered using the
        /// conditions just stored. Reversing that order would filter with the previous conditions.
        /// </summary>
        private void _Execute(Param.FilterVisibilityConditionParam param)
        {
            if (param.Command == EnumDefinitions.SettingCommand.INIT)
            {
                // フィルター設定情報更新
                Data.ASingleDataAccessor<Data.FilterVisibilityMatchingDataAccessor, Data.FilterMatchingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.FilterVisibilityTokenDataAccessor, Data.FilterTokenData>.Instance.Update();
                Data.AMultiDataAccessor<Data.FilterVisibilityConditionDataAccessor, Data.FilterVisibilityConditionData>.Instance.Update();
                return;
            }
            else if (param.Command == EnumDefinitions.SettingCommand.SAVE)
            {
                Data.FilterMatchingData lFilterMatchData = new Data.FilterMatchingData(param.FilterMatchSetting);
                Data.ASingleDataAccessor<Data.FilterVisibilityMatchingDataAccessor, Data.FilterMatchingData>.Instance.UpdateData(lFilterMatchData, true);

                // Arguments are the OR separator, the AND separator and the wildcard, in that
                // order.
                Data.FilterTokenData lFilterTokenData = new Data.FilterTokenData(param.FilterOrSeparator, param.FilterAndSeparator, param.FilterWildcard);
                Data.ASingleDataAccessor<Data.FilterVisibilityTokenDataAccessor, Data.FilterTokenData>.Instance.UpdateData(lFilterTokenData, true);

                // フィルター条件情報更新
                Data.AMultiDataAccessor<Data.FilterVisibilityConditionDataAccessor, Data.FilterVisibilityConditionData>.Instance.UpdateData(param.FilterVisibilitySetting.ToList(), false);

                // ロギングデータフィルタリングビュー適用
                DomainServiceFactory.Instance.LoggingDataView.Execute(new Param.FilterApplyParam());
            }

            // 処理結果をＰｕｂｌｉｓｈ
            Data.SettingResultData lResult = new Data.SettingResultData(EnumDefinitions.SettingMode.VISIBLITY_FILTER, (EnumDefinitions.SettingCommand.SAVE == param.Command) ? EnumDefinitions.SettingResult.SAVED : EnumDefinitions.SettingResult.CANCELED);
            // The result is tagged VISIBLITY_FILTER, so listeners can tell it apart from the
            // coloring and general results published through the same accessor.
            Data.ASingleDataAccessor<Data.SettingResultDataAccessor, Data.SettingResultData>.Instance.UpdateData(lResult, true);
        }

        /// <summary>
        /// Only re-publishes the default matching and token accessors through Update(); the live
        /// visibility filter values and the condition list are left as they are.
        /// </summary>
        private void _Execute(Param.FilterVisibilitySetDetdefaultParam param)
        {
            Data.ASingleDataAccessor<Data.FilterVisibilityDefaultMatchingDataAccessor, Data.FilterMatchingData>.Instance.Update();
            Data.ASingleDataAccessor<Data.FilterVisibilityDefaultTokenDataAccessor, Data.FilterTokenData>.Instance.Update();
        }

        /// <summary>
        /// Re-publishes the default condition list for the visibility filter; the live condition
        /// accessor is not written here.
        /// </summary>
        private void _Execute(Param.FilterVisibilityClearParam param)
        {
            Data.AMultiDataAccessor<Data.FilterVisibilityDefaultConditionDataAccessor, Data.FilterVisibilityConditionData>.Instance.Update();
        }

        /// <summary>
        /// Same flow as the visibility filter, using the coloring accessors and a COLORING_FILTER
        /// result. A SAVE also triggers a FilterApplyParam on LoggingDataView after the conditions
        /// are stored.
        /// </summary>
        private void _Execute(Param.FilterColoringConditionParam param)
        {
            if (param.Command == EnumDefinitions.SettingCommand.INIT)
            {
                // フィルター設定情報更新
                Data.ASingleDataAccessor<Data.FilterColoringMatchingDataAccessor, Data.FilterMatchingData>.Instance.Update();
                Data.ASingleDataAccessor<Data.FilterColoringTokenDataAccessor, Data.FilterTokenData>.Instance.Update();
                Data.AMultiDataAccessor<Data.FilterColoringConditionDataAccessor, Data.FilterColoringConditionData>.Instance.Update();
                return;
            }
            else if (param.Command == EnumDefinitions.SettingCommand.SAVE)
            {
                Data.FilterMatchingData lFilterMatchData = new Data.FilterMatchingData(param.FilterMatchSetting);
                Data.ASingleDataAccessor<Data.FilterColoringMatchingDataAccessor, Data.FilterMatchingData>.Instance.UpdateData(lFilterMatchData, true);

                Data.FilterTokenData lFilterTokenData = new Data.FilterTokenData(param.FilterOrSeparator, param.FilterAndSeparator, param.FilterWildcard);
                Data.ASingleDataAccessor<Data.FilterColoringTokenDataAccessor, Data.FilterTokenData>.Instance.UpdateData(lFilterTokenData, true);

                // フィルター条件情報更新
                Data.AMultiDataAccessor<Data.FilterColoringConditionDataAccessor, Data.FilterColoringConditionData>.Instance.UpdateData(param.FilterColoringSetting.ToList(), false);

                // ロギングデータフィルタリングビュー適用
                DomainServiceFactory.Instance.LoggingDataView.Execute(new Param.FilterApplyParam());
            }

            // 処理結果をＰｕｂｌｉｓｈ
            Data.SettingResultData lResult = new Data.SettingResultData(EnumDefinitions.SettingMode.COLORING_FILTER, (EnumDefinitions.SettingCommand.SAVE == param.Command) ? EnumDefinitions.SettingResult.SAVED : EnumDefinitions.SettingResult.CANCELED);
            Data.ASingleDataAccessor<Data.SettingResultDataAccessor, Data.SettingResultData>.Instance.UpdateData(lResult, true);
        }

        /// <summary>
        /// Re-publishes only the default matching and token accessors for coloring; the live
        /// coloring settings are left as they are.
        /// </summary>
        private void _Execute(Param.FilterColoringSetDetdefaultParam param)
        {
            Data.ASingleDataAccessor<Data.FilterColoringDefaultMatchingDataAccessor, Data.FilterMatchingData>.Instance.Update();
            Data.ASingleDataAccessor<Data.FilterColoringDefaultTokenDataAccessor, Data.FilterTokenData>.Instance.Update();
        }

        /// <summary>
        /// Re-publishes the default coloring condition list without writing the live coloring
        /// conditions.
        /// </summary>
        private void _Execute(Param.FilterColoringClearParam param)
        {
            Data.AMultiDataAccessor<Data.FilterColoringDefaultConditionDataAccessor, Data.FilterColoringConditionData>.Instance.Update();
        }

        /// <summary>
        /// Advanced settings dialog: INIT re-publishes the category source types, the category
        /// setting and the saved category list; SAVE stores the category file name, the source type
        /// and the request's category list.
        /// </summary>
        private void _Execute(Param.AdvancedSettingParam param)
        {
            if (param.Command == EnumDefinitions.SettingCommand.INIT)
            {
                // カスタムカテゴリ設定情報更新
                Data.AMultiDataAccessor<Data.CategorySourceDataAccessor, Data.CategorySourceTypeData>.Instance.Update();
                Data.ASingleDataAccessor<Data.CategorySettingDataAccessor, Data.CategorySettingData>.Instance.Update();

                // カスタムカテゴリ情報更新
                Data.AMultiDataAccessor<Data.LoggingCategoryDataAccessor, Data.LoggingCategoryData>.Instance.Update();
                return;
            }
            else if (param.Command == EnumDefinitions.SettingCommand.SAVE)
            {
                // カスタムカテゴリ設定情報更新
                Data.CategorySettingData lCategorySettingData = Data.ASingleDataAccessor<Data.CategorySettingDataAccessor, Data.CategorySettingData>.Instance.GetData();
                // The stored CategorySettingData is edited and written back, not rebuilt, so any
                // of its fields other than CatFileName and SourceType keep their stored values.
                lCategorySettingData.CatFileName= param.CatFileName ;
                lCategorySettingData.SourceType = param.SourceType;
                Data.ASingleDataAccessor<Data.CategorySettingDataAccessor, Data.CategorySettingData>.Instance.UpdateData(lCategorySettingData, true);

                // カスタムカテゴリ情報更新
                Data.AMultiDataAccessor<Data.LoggingCategoryDataAccessor, Data.LoggingCategoryData>.Instance.UpdateData(param.AdvancedCategoryList);
            }

            // 処理結果をＰｕｂｌｉｓｈ
            Data.SettingResultData lResult = new Data.SettingResultData(EnumDefinitions.SettingMode.ADVANCED_SETTINGS, (EnumDefinitions.SettingCommand.SAVE == param.Command) ? EnumDefinitions.SettingResult.SAVED : EnumDefinitions.SettingResult.CANCELED);
            Data.ASingleDataAccessor<Data.SettingResultDataAccessor, Data.SettingResultData>.Instance.UpdateData(lResult, true);
        }

        /// <summary>
        /// A DEFAULT source type loads the default category list; any other source type loads the
        /// saved custom list. Either list becomes the current category list.
        /// </summary>
        private void _Execute(Param.CategorySourceDefaultRequestParam param)
        {
            List<Data.LoggingCategoryData> lCategoryList = (EnumDefinitions.CategorySourceType.DEFAULT == param.SourceType) ? Data.AMultiDataAccessor<Data.LoggingCategoryDefaultDataAccessor, Data.LoggingCategoryData>.Instance.GetAll() : Data.AMultiDataAccessor<Data.LoggingCategoryDataAccessor, Data.LoggingCategoryData>.Instance.GetAll();
            Data.AMultiDataAccessor<Data.CurrentCategoryDataAccessor, Data.LoggingCategoryData>.Instance.UpdateData(lCategoryList);
        }

        /// <summary>
        /// Loads categories from the text file at CatFileName into the current category list. Each
        /// non-empty line that does not start with ';' becomes one USERDEF category, kept exactly
        /// as read. Example: the lines "; note", "" and "Network" give a single category "Network".
        /// A missing file makes the StreamReader constructor throw, and nothing here catches it.
        /// </summary>
        private void _Execute(Param.CategorySourceInifileRequestParam param)
        {
            List<Data.LoggingCategoryData> lCategoryList = new List<Data.LoggingCategoryData>();
            using (System.IO.StreamReader iFileStream = new System.IO.StreamReader(param.CatFileName))
            {
                //ファイルを1行ずつ読み込む
                while (iFileStream.Peek() > -1)
                {
                    string lLine = iFileStream.ReadLine() ;
                    // The Length check comes first so that an empty line never indexes [0], which
                    // would throw IndexOutOfRangeException.
                    if (lLine.Length > 0 && !lLine[0].Equals(';'))
                    {
                        lCategoryList.Add(new Data.LoggingCategoryData(lLine, EnumDefinitions.CategoryDefineTypes.USERDEF));
                    }
                }
            }
            Data.AMultiDataAccessor<Data.CurrentCategoryDataAccessor, Data.LoggingCategoryData>.Instance.UpdateData(lCategoryList);
        }

        /// <summary>
        /// Writes each category's Category text on its own line, replacing any existing file at
        /// CatFileName. On re-import, any exported category that is empty or starts with ';' is
        /// skipped by the reader above.
        /// </summary>
        private void _Execute(Param.CategorySourceExportParam param)
        {
            using (System.IO.StreamWriter categoryFileStream = new System.IO.StreamWriter(param.CatFileName))
            {
                param.CategoryList.ForEach(category => categoryFileStream.WriteLine(category.Category));
            }
        }

        /// <summary>
        /// Stores the language chosen in the request, passing false as the accessor flag.
        /// </summary>
        private void _Execute(Param.SelectedLanguageParam param)
        {
            Data.ASingleDataAccessor<Data.LanguageSettingDataAccessor, Data.LanguageSettingData>.Instance.UpdateData(new Data.LanguageSettingData(param.Lauguage), false);
        }

        /// <summary>
        /// Stores both firewall flags from the request together in one FirewallAllowInfoData.
        /// </summary>
        private void _Execute(Param.FirewallAllowParam param)
        {
            Data.ASingleDataAccessor<Data.FirewallAllowInfoDataAccessor, Data.FirewallAllowInfoData>.Instance.UpdateData(new Data.FirewallAllowInfoData(param.IsFirst, param.IsAllow), false);
        }

        /// <summary>
        /// The ViewStateParam overload reads this ProcessMode to decide the taskbar visibility, so
        /// the mode it sees is the one last written here.
        /// </summary>
        private void _Execute(Param.AppStartProcessParam param)
        {
            // 起動パラメータ更新
            Data.ASingleDataAccessor<Data.AppProcessDataAccessor, Data.AppProcessData>.Instance.UpdateData(new Data.AppProcessData(param.Mode), true);
        }

        /// <summary>
        /// Merges the request into the stored window state: a null TopMostView or WindowState keeps
        /// the stored value, and a non-null one replaces it.
        /// </summary>
        private void _Execute(Param.ViewStateParam param)
        {
            Data.WindowStateData lViewStateData = Data.ASingleDataAccessor<Data.WindowStateDataAccessor, Data.WindowStateData>.Instance.GetData();
            bool lTopMost = lViewStateData.TopMostView;
            Definitions.EnumDefinitions.WindowStates lWndState = lViewStateData.WindowState;

            // トップに表示
            if (param.TopMostView.HasValue)
            {
                lTopMost = param.TopMostView.Value;
            }

            // ウィンドウ状態
            if (param.WindowState.HasValue)
            {
                lWndState = param.WindowState.Value;
            }

            // タスクバーに表示
            Definitions.EnumDefinitions.ProcessModes lProcessMode = Data.ASingleDataAccessor<Data.AppProcessDataAccessor, Data.AppProcessData>.Instance.GetData().ProcessMode;
            // The taskbar starts as Collapsed and becomes Visible only in CLI_PROCESS mode with
            // LockState ENABLE. In every other mode it stays Collapsed, and a WINDOW_HIDDEN state
            // becomes SHOW_WINDOW_NORMALY. Example: outside CLI mode, with a stored hidden state
            // and a null WindowState in the request, the window is published as normal with the
            // taskbar Collapsed.
            Visibility lShowTaskbar = Visibility.Collapsed;
            if (lProcessMode == EnumDefinitions.ProcessModes.CLI_PROCESS)
            {
                Data.OptionSettingData lOptionData = Data.ASingleDataAccessor<Data.OptionSettingDataAccessor, Data.OptionSettingData>.Instance.GetData();
                lShowTaskbar = (lOptionData.LockState == EnumDefinitions.WindowLocks.ENABLE) ? Visibility.Visible : Visibility.Collapsed;
            }
            // コマンドライン指定の場合、起動パラメータからの復帰はしない
            else if (lWndState == EnumDefinitions.WindowStates.WINDOW_HIDDEN)
            {
                lWndState = EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY;
            }

            // 表示状態情報更新
            Data.WindowStateData lViewStateDataNew = new Data.WindowStateData(lTopMost, lWndState, lShowTaskbar);
            Data.ASingleDataAccessor<Data.WindowStateDataAccessor, Data.WindowStateData>.Instance.UpdateData(lViewStateDataNew, true);
        }

        /// <summary>
        /// Packs nine column visibility values into one object in a fixed positional order, so
        /// adding a column means changing the request and this constructor call together.
        /// </summary>
        private void _Execute(Param.ColumnVisibilityParam param)
        {
            Data.ColumnVisibilityData lColumnVisibilityStateData = new Data.ColumnVisibilityData(
                param.BookMarkColumnVisibility,
                param.HostNameColumnVisibility,
                param.ProcessNameColumnVisibility,
                param.ProcessIdColumnVisibility,
                param.DateTimeColumnVisibility,
                param.CallerPathColumnVisibility,
                param.CategoryColumnVisibility,
                param.SeverityColumnVisibility,
                param.MessageColumnVisibility);
            Data.ASingleDataAccessor<Data.ColumnVisibilityDataAccessor, Data.ColumnVisibilityData>.Instance.UpdateData(lColumnVisibilityStateData, true);
        }
    }
}
