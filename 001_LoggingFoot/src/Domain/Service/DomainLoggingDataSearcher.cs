/*
 * Runs the search-related domain requests, each handled by the _Execute overload that matches the
 * parameter's runtime type, with all inputs and results passed through shared singleton data
 * accessors. Plain search and bookmark search each build a list of matching record IDs from the
 * filter-visible log rows. They hand it to _SearchMatchListIndex, which picks the entry to select
 * relative to a start ID, then store the result and flip the two "selected is first" flags. The
 * advanced-search handlers manage numbered panes, restore default match settings, and run a full
 * scan that a separate stop request can cut short.
 */
using LoggingFoot.Domain.Param;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LoggingFoot.Domain.Service
{
    /// <summary>
    /// ログデータ検索ドメインサービスクラス
    /// </summary>
    public class DomainLoggingDataSearcher : DomainBase
    {
        /// <summary>
        /// ドメイン実行部
        /// </summary>
        /// <typeparam name="PARAM">ドメインサービスパラメータクラス</typeparam>
        /// <param name="param">ドメインサービスパラメータ</param>
        protected override void _ExecuteDomain<PARAM>(PARAM param)
        {
            // The cast to dynamic makes overload resolution happen at run time on the actual
            // parameter type, so each parameter class reaches its own private _Execute; a type
            // with no matching overload fails at run time with a binder exception.
            _Execute(param as dynamic);
        }
        /// <summary>
        /// 検索完了リセット
        /// </summary>
        /// <param name="param">検索完了リセットパラメータクラス</param>
        private void _Execute(SearchFirstFlagResetParam param)
        {
            // Setting the flag to true makes the next plain search use offset 0 in
            // _SearchMatchListIndex, so a record whose ID equals the start ID can itself be the
            // hit instead of being stepped over.
            ASingleDataAccessor<LoggingViewSelectedFirstForSearchDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(new LoggingViewSelectedIsFirstData(true));
        }

        /// <summary>
        /// 検索設定更新
        /// </summary>
        /// <param name="param">検索設定更新パラメータクラス</param>
        private void _Execute(SearchSettingParam param)
        {
            // 検索対象設定
            ASingleDataAccessor<SearchIncludingDataAccessor, SearchIncludingData>.Instance.UpdateData(
                new SearchIncludingData
                {
                    HostNameColumnInclude   = param.HostNameColumnInclude,
                    ProcessNameColumnInclude = param.ProcessNameColumnInclude,
                    ProcessIdColumnInclude  = param.ProcessIdColumnInclude,
                    DateTimeColumnInclude   = param.DateTimeColumnInclude,
                    CallerPathColumnInclude = param.CallerPathColumnInclude,
                    CategoryColumnInclude   = param.CategoryColumnInclude,
                    SeverityColumnInclude   = param.SeverityColumnInclude,
                    MessageColumnInclude    = param.MessageColumnInclude,
                });

            // フィルタ用トークン設定
            ASingleDataAccessor<SearchTokenDataAccessor, FilterTokenData>.Instance.UpdateData(
                new FilterTokenData
                {
                    OrSeparator     = param.OrSeparator,
                    AndSeparator    = param.AndSeparator,
                    WildCard        = param.WildCard,
                });

            // 検索結果情報
            EnumDefinitions.SearchResult result = EnumDefinitions.SearchResult.NOTFOUND;
            // These defaults are what gets stored when no row is filter-visible: NOTFOUND, an
            // empty ID list and index -1.
            List<UInt64> searchmatchlist        = new List<UInt64>();
            // -1 marks "no position"; _SearchMatchListIndex always overwrites it through its out
            // parameter.
            Int64 searchmatchindex              = -1;

            // フィルタリング後ログデータ
            List<LoggingViewData> filterdlogdata =
                AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.FindAll(
                    (fil) => {return fil.FilterVisibility;});

            // Only rows that passed the current filter are searched, so a hidden row can never
            // become the search hit.
            if (filterdlogdata != null && filterdlogdata.Count > 0)
            {

                // 検索条件
                SearchIncludingData searchinclude =
                    ASingleDataAccessor<SearchIncludingDataAccessor, SearchIncludingData>.Instance.GetData();
                // Both settings are read back from the accessors that were updated just above, so
                // the matching uses the values from this same request.
                FilterTokenData filtertoken = 
                    ASingleDataAccessor<SearchTokenDataAccessor, FilterTokenData>.Instance.GetData();
                Int32 viewtargetcount =
                    ASingleDataAccessor<DisplaySettingDataAccessor, DisplaySettingData>.Instance.GetData().MaxDisplayedLines;

                // 検索結果候補検索
                searchmatchlist =
                    _FindMatchedRecordIds(param.SearchString, searchinclude, filtertoken, filterdlogdata);

                // True after a selection change or a bookmark hit, false after a previous
                // plain-search hit.
                bool isfirst =
                    ASingleDataAccessor<LoggingViewSelectedFirstForSearchDataAccessor, LoggingViewSelectedIsFirstData>.Instance.GetData().SelectedIsFirst;

                // 検索結果候補から検索実行
                result =
                    _SearchMatchListIndex(param.SearchStartId, isfirst, param.Direction, searchmatchlist, false, out searchmatchindex);

                // The flags change only on a hit of any kind, including the limit results;
                // NOTFOUND leaves both as they were.
                if (result != EnumDefinitions.SearchResult.NOTFOUND)
                {
                    // The next bookmark search will then accept a bookmark at the start ID itself,
                    // since the plain search has moved the position.
                    ASingleDataAccessor<LoggingViewSelectedFirstForBookMarkDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(
                        new LoggingViewSelectedIsFirstData(true));
                    // With false, a repeated plain search steps one entry past the current hit
                    // instead of finding it again.
                    ASingleDataAccessor<LoggingViewSelectedFirstForSearchDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(
                        new LoggingViewSelectedIsFirstData(false));
                }
            }

            // 検索結果更新
            ASingleDataAccessor<SearchResultDataAccessor, SearchResultData>.Instance.UpdateData(
                new SearchResultData{Result = result, MatchedIdsList = searchmatchlist, MatchedIndicesAccessIndex = searchmatchindex});

        }

        /// <summary>
        /// ブックマーク検索
        /// </summary>
        /// <param name="param">ブックマーク検索パラメータクラス</param>
        private void _Execute(BookMarkSearchParam param)
        {
            // 検索候補検索
            List<UInt64> searchmatchlist    = new List<UInt64>();

            // 全ログデータが対象
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.ForEach(
                (viewdata) =>
                { 
                    // フィルタでマッチング かつ ブックマーク設定あり
                    if((true == viewdata.FilterVisibility) && (true == viewdata.BookMark))
                    {
                        // IDs are collected in the accessor's iteration order.
                        // _SearchMatchListIndex compares IDs against the start ID by position, so
                        // it expects this list to be in ascending ID order.
                        searchmatchlist.Add(viewdata.Id);
                    }
                });

            // 検索結果情報
            Int64 searchmatchindex          = -1;
            // The bookmark search passes isloop true, so running off either end wraps to the
            // opposite end and still reports MATCHED.
            EnumDefinitions.SearchResult result =
                _SearchMatchListIndex(
                    param.SearchStartId,
                    ASingleDataAccessor<LoggingViewSelectedFirstForBookMarkDataAccessor, LoggingViewSelectedIsFirstData>.Instance.GetData().SelectedIsFirst,
                    param.Direction,
                    searchmatchlist,
                    true,
                    out searchmatchindex);

            // The flags are set the opposite way from the plain search: the next bookmark search
            // steps past this bookmark, and the next plain search may match at the start ID.
            if(result != EnumDefinitions.SearchResult.NOTFOUND)
            {
                ASingleDataAccessor<LoggingViewSelectedFirstForBookMarkDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(
                    new LoggingViewSelectedIsFirstData(false));
                ASingleDataAccessor<LoggingViewSelectedFirstForSearchDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(
                    new LoggingViewSelectedIsFirstData(true));
            }

            // 検索結果更新
            ASingleDataAccessor<BookMarkResultDataAccessor, SearchResultData>.Instance.UpdateData(
                new SearchResultData{Result = result, MatchedIdsList = searchmatchlist, MatchedIndicesAccessIndex = searchmatchindex});

        }
        
        /// <summary>
        /// ブックマーククリア
        /// </summary>
        /// <param name="param">ブックマーククリアパラメータクラス</param>
        private void _Execute(BookMarkClearParam param)
        {
            // ブックマーク情報のクリア
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetAll()
                .ForEach((data) => {data.ClearBookMark();});

            // ブックマーク状態のクリア
            ASingleDataAccessor<BookMarkStateDataAccessor, BookMarkStateData>.Instance.UpdateData(new BookMarkStateData());
        }

        /// <summary>
        /// 高度検索ウィンドウ起動
        /// </summary>
        /// <param name="param">高度検索ウィンドウ起動パラメータクラス</param>
        private void _Execute(AdvancedSearchWindowLaunchParam param)
        {
            // Update is called with no data object; this request only raises the launch
            // notification.
            ASingleDataAccessor<AdvancedSearchLaunchDataAccessor, AdvancedSearchLaunchData>.Instance.Update();
        }
        /// <summary>
        /// 高度検索選択ペイン更新
        /// </summary>
        /// <param name="param">高度検索選択ペイン更新パラメータクラス</param>
        private void _Execute(AdvancedSearchSelectedPaneParam param)
        {
            // Only the pane number is stored; it is wrapped in the same data type that the
            // deletion handler uses.
            ASingleDataAccessor<AdvancedSearchSelectedPaneAccessor, AdvancedSearchSelectedPaneData>.Instance.UpdateData(
                new AdvancedSearchSelectedPaneData(param.PaneNo));
        }
        /// <summary>
        /// 高度検索ペイン削除
        /// </summary>
        /// <param name="param">高度検索ペイン削除パラメータクラス</param>
        private void _Execute(AdvancedSearchDeletePaneParam param)
        {
            // 削除対象のデータを取得
            AdvancedSearchPaneData removed = AMultiDataAccessor<AdvancedSearchPaneDataAccessor, AdvancedSearchPaneData>.Instance
                .Find((prgdata) => { return prgdata.PaneNo == param.PaneNo; });

            // ペイン情報からデータを削除
            AMultiDataAccessor<AdvancedSearchPaneDataAccessor, AdvancedSearchPaneData>.Instance
                .Remove(removed);

            // 削除したペインのページ番号を通知する
            ASingleDataAccessor<AdvancedSearchDeletePaneAccessor, AdvancedSearchSelectedPaneData>.Instance.UpdateData(
                new AdvancedSearchSelectedPaneData(param.PaneNo));
        }
        /// <summary>
        /// 高度検索表示更新
        /// </summary>
        /// <param name="param">高度検索表示更新パラメータクラス</param>
        private void _Execute(AdvancedSearchAdditionPaneParam param)
        {
            // ペイン情報取得
            List<AdvancedSearchPaneData> panelist = AMultiDataAccessor<AdvancedSearchPaneDataAccessor, AdvancedSearchPaneData>.Instance.GetAll();

            // 新規用ページ番号とペイン情報Index
            int newpageno = 1;
            // Finds the lowest pane number with a gap, numbering from 1. Example: panes 1,2,4 give
            // new number 3 inserted at index 2. Panes 1,2,3 give 4 appended at the end, and no
            // panes give 1.
            int addedindex= 0;
            // Inserting at newpageno - 1 keeps the list ordered by PaneNo, because indices 0 to
            // newpageno-2 hold panes 1 to newpageno-1 when the loop ends.
            int paneCount = panelist.Count;
            
            for (int i = 0; i < paneCount; i++)
            {
                // addedindex is the pane number expected at position i when the numbering has no
                // gaps.
                addedindex = i + 1;
                // This assumes GetAll returns panes sorted by PaneNo.
                if (panelist[i].PaneNo != addedindex)
                {
                    newpageno = addedindex;
                    break;
                }
                // When every pane matches, this leaves newpageno at the last pane number plus one.
                newpageno = panelist[i].PaneNo + 1;
            }
            
            // 作成対象の新規ページ情報
            AdvancedSearchPaneData addedpane = new AdvancedSearchPaneData(newpageno, EnumDefinitions.AdvancedSearchTabItemTypes.ADDED);

            // ペイン情報に新規ページ情報を挿入
            panelist.Insert(newpageno - 1, addedpane);

            // UI通知
            ASingleDataAccessor<AdvancedSearchAddedPaneAccessor, AdvancedSearchPaneData>.Instance.UpdateData(addedpane);
        }

        /// <summary>
        /// 高度検索開始
        /// </summary>
        /// <param name="param">高度検索開始パラメータクラス</param>
        private void _Execute(AdvancedSearchStartParam param)
        {
            // Stays 0 when the search is refused, so the finish notification below is still sent,
            // with a count of 0.
            int matchcount = 0;
            // An advanced search is refused while logging is active: only a warning is posted and
            // no record is scanned.
            EnumDefinitions.LoggingStates currentlogstate = ASingleDataAccessor<CurrentLoggingStateDataAccessor, LoggingStateData>.Instance.GetData().LoggingState;
            bool isviewupdating = ASingleDataAccessor<LoggingMessageQueingDataAccessor, LoggingMessageQueingData>.Instance.GetData().IsViewUpdating;
            if (currentlogstate == EnumDefinitions.LoggingStates.LOGGING)
            {
                // エラー発生(ログ更新中はエラー扱い)
                string message = Language.MSG_ADSEARCH_SEARCH_STATE_ERROR;
                // The warning is tagged with "VmAdvancedSearchWindow" as its source and WARNING as
                // its level.
                ASingleDataAccessor<ErrorInfoDataAccessor, ErrorInfoData>.Instance.UpdateData(
                    new ErrorInfoData("VmAdvancedSearchWindow", EnumDefinitions.ErrorLevels.WARNING, message));
            }
            else
            {
                // ウィンドウ情報を更新
                ASingleDataAccessor<AdvancedSearchProgressDataAccessor, AdvancedSearchProgressData>.Instance.UpdateData(new AdvancedSearchProgressData());

                // 検索条件関連のデータの更新
                ASingleDataAccessor<FilterAdvancedSearchMatchingDataAccessor, FilterMatchingData>.Instance.UpdateData(
                    new FilterMatchingData(param.FilterMatchSetting));
                ASingleDataAccessor<AdvancedSearchTokenDataAccessor, FilterTokenData>.Instance.UpdateData(
                    new FilterTokenData(param.FilterOrSeparator, param.FilterAndSeparator, param.FilterWildcard));
                // The whole condition set from the parameter replaces the stored conditions before
                // the scan starts.
                AMultiDataAccessor<FilterAdvancedSearchConditionDataAccessor, FilterAdvancedSearchConditionData>.Instance.UpdateData(
                    param.FilterConditionSetting.ToList(), false);

                // ログデータ取得
                List<LoggingViewData> logdata = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetAll();

                // The stop handler sets StopRequest on the object returned by this same accessor.
                // It is cleared here so that a stop left over from an earlier run does not end
                // this one.
                AdvancedSearchStopData request = ASingleDataAccessor<AdvancedSearchStopDataAccessor, AdvancedSearchStopData>.Instance.GetData();
                request.StopRequest             = false;    // 停止要求リセット
                // With no log rows the ForEach body never runs, so the division in the progress
                // update cannot see a zero total.
                int totalnum = logdata.Count;
                double countnum = 0.0;
                // The scan covers every log row, not only those visible under the current filter.
                logdata.ForEach(
                    data =>
                    {
                        bool isMatched              = false;
                        System.Windows.Media.Brush bgcolor    = System.Windows.Media.Brushes.Transparent;
                        System.Windows.Media.Brush fgcolor    = System.Windows.Media.Brushes.Black;
                        // The Transparent and Black defaults above are replaced by the out values
                        // for every record.
                        DomainUtility.GetAdvancedSearchResult(data, out isMatched, out bgcolor, out fgcolor);
                        
                        // countnum is incremented for every record, matched or not, so progress
                        // counts records scanned rather than matches.
                        double num = countnum++;
                        // The stop flag is checked only when a record matches. Non-matching
                        // records keep being evaluated after a stop.
                        if (isMatched == true)
                        {
                            // 停止要求チェック
                            if (request.StopRequest)
                            {
                                // The return only leaves the lambda for this record. ForEach goes
                                // on through the remaining rows, but no further result or progress
                                // is posted once a stop is requested.
                                return;
                            }

                            // マッチかつ停止要求なしの場合、結果追加
                            ASingleDataAccessor<AdvancedSearchResultDataAccessor, LoggingViewData>.Instance.UpdateData(data);
                            // matchcount counts only results actually posted, so after a stop it
                            // gives the number delivered before the stop.
                            matchcount++;

                            // プログレスバー更新
                            ASingleDataAccessor<AdvancedSearchProgressDataAccessor, AdvancedSearchProgressData>.Instance.UpdateData(
                                new AdvancedSearchProgressData(((int)(countnum/totalnum * 100.0f))));
                        }
                    }
                );
            }

            // 終了通知
            ASingleDataAccessor<AdvancedSearchFinishedDataAccessor, AdvancedSearchFinishedData>.Instance.UpdateData(
                new AdvancedSearchFinishedData(matchcount));
        }
        /// <summary>
        /// 高度検索停止
        /// </summary>
        /// <param name="param">高度検索停止パラメータクラス</param>
        private void _Execute(AdvancedSearchStopParam param)
        {
            // This sets the flag read inside a running scan; it takes effect at that scan's next
            // matching record.
            ASingleDataAccessor<AdvancedSearchStopDataAccessor, AdvancedSearchStopData>.Instance.GetData().StopRequest = true;
        }
        /// <summary>
        /// 高度検索結果リスト選択
        /// </summary>
        /// <param name="param">高度検索結果リスト選択パラメータクラス</param>
        private void _Execute(AdvancedSearchResultListViewSelectedParam param)
        {
            // Only the selected record is stored, and nothing else changes.
            ASingleDataAccessor<AdvancedSearchResultListViewSelectedDataAccessor, AdvancedSearchResultListViewSelectedData>.Instance.UpdateData(
                new AdvancedSearchResultListViewSelectedData(param.SelectedViewData));
        }
        /// <summary>
        /// 高度検索初期設定適用
        /// </summary>
        /// <param name="param">高度検索初期設定適用パラメータクラス</param>
        private void _Execute(AdvancedSearchSetDetdefaultParam param)
        {
            // The stored defaults for the matching condition and the tokens are copied into the
            // active advanced-search settings; the stored condition list is not reset here.
            EnumDefinitions.FilterMatchingCondition matchset =
                ASingleDataAccessor<FilterAdvancedSearchDefaultMatchingDataAccessor, FilterMatchingData>.Instance.GetData().MatchingCondition;
            ASingleDataAccessor<FilterAdvancedSearchMatchingDataAccessor, FilterMatchingData>.Instance.UpdateData(
                new FilterMatchingData(matchset));
            // The three characters are copied into a new FilterTokenData, so the active token
            // object is separate from the default one.
            FilterTokenData token = ASingleDataAccessor<FilterAdvancedSearchDefaultTokenDataAccessor, FilterTokenData>.Instance.GetData();
            char matchOrSeparator  = token.OrSeparator;
            char matchAndSeparator = token.AndSeparator;
            char matchWildCard     = token.WildCard;
            ASingleDataAccessor<AdvancedSearchTokenDataAccessor, FilterTokenData>.Instance.UpdateData(
                new FilterTokenData(matchOrSeparator, matchAndSeparator, matchWildCard));
        }

        /// <summary>
        /// 検索結果候補選択Index取得
        /// </summary>
        /// <param name="searchStartId">検索の起点ID</param>
        /// <param name="isfirst">最初の検索フラグ</param>
        /// <param name="searchdir">検索方向</param>
        /// <param name="matchlist">検索結果一覧</param>
        /// <param name="isloop">ループ検索フラグ</param>
        /// <param name="accessIndex">検索結果取得Index</param>
        /// <returns>検索結果種別</returns>
        private EnumDefinitions.SearchResult _SearchMatchListIndex( UInt64 searchStartId, bool isfirst, EnumDefinitions.SearchDir searchdir,
                                                                        List<UInt64> matchlist, bool isloop, out Int64 accessIndex)
        {
            // With an empty list, neither branch below runs and the caller gets NOTFOUND with
            // index -1.
            EnumDefinitions.SearchResult result =
                EnumDefinitions.SearchResult.NOTFOUND;

            Int64 accessidx = -1;   //初期は検索ヒットしない範囲を予想

            // 処理対象一覧数
            int matchCount = matchlist.Count;

            // 処理対象一覧数が0を超えている(1回以上一致している)場合
            if (matchCount > 0)
            {
                // The start index sits just outside the list on the search side (Count for NEXT,
                // -1 for PREV), so when nothing passes the start ID the offset below lands out of
                // range on that side and yields its limit result.
                Int64 searchmatchfindindex = (searchdir == EnumDefinitions.SearchDir.NEXT)?
                                                    matchlist.Count : -1;

                    // 次方向で開始位置以降の最初の一致Index
                if (searchdir == EnumDefinitions.SearchDir.NEXT)
                {
                    // NEXT takes the first position whose ID is at or after the start ID.
                    for (int i = 0; i < matchCount; i++)
                    {
                        // 検索開始位置以降での発見
                        if (searchStartId <= matchlist[i])
                        {
                            searchmatchfindindex = i;
                            break;
                        }
                    }
                }
                else
                {
                        // 前方向で開始位置以前の最初の一致Index
                    for (int i = matchCount - 1; i >= 0; i--)
                    {
                        // 検索開始位置以前での発見
                        if (searchStartId >= matchlist[i])
                        {
                            // PREV, scanning from the end, takes the last position whose ID is at
                            // or before the start ID.
                            searchmatchfindindex = i;
                            break;
                        }
                    }
                }

                // アクセス対象コントロール位置の決定
                int offsetindex = isfirst ? 0 : (searchdir == EnumDefinitions.SearchDir.NEXT ? 1 : -1);
                // With isfirst, the found position itself is used; otherwise it moves one step in
                // the search direction. Example: IDs [10,20,30], start 20, NEXT, isfirst false
                // gives 1 + 1 = 2, ID 30. The same with isfirst true gives 1, ID 20.
                accessidx = searchmatchfindindex + offsetindex;

                // アクセス対象コントロール位置の例外
                    // 検索結果候補IDの最小値
                int tempMathcCountMin = 0;
                    // 検索結果候補IDの最大値
                int tempMathcCountMax = matchlist.Count - 1;

                // Example out of range: IDs [10,20,30], start 35, NEXT leaves the found index at
                // 3. Index 3 is past 2, so the result is NEXTLIMIT at index 2, or MATCHED at index
                // 0 when looping.
                if ((accessidx >= tempMathcCountMin) && (accessidx <= tempMathcCountMax))
                {
                    // 例外検索範囲でない場合、返却用アクセス対象コントロール位置データを確定し、検索結果に「該当あり▲」をセット
                    result = EnumDefinitions.SearchResult.MATCHED;
                    // 選択ログデータ更新
                    LoggingViewData selected = AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance
                        .Find((findata) => { return findata.Id == matchlist[(int)accessidx]; });
                    // The selected record is updated only in this in-range case. The limit results
                    // and the wrapped MATCHED results below return an index without changing the
                    // selection here.
                    ASingleDataAccessor<LoggingViewSelectedDataAcceessor, LoggingViewData>.Instance.UpdateData(
                        selected, false);
                        
                }
                else if (accessidx < tempMathcCountMin)
                {
                    // 該当なし検索範囲の場合、「検索位置（前方向）▲」をセット
                    // 返却用アクセス対象コントロール位置データ = ログコレクションの先頭位置 = 0
                    accessidx = tempMathcCountMin;
                    // Example: IDs [10,20,30], start 5, PREV leaves the found index at -1 and
                    // gives PREVLIMIT at index 0.
                    result = EnumDefinitions.SearchResult.PREVLIMIT;
                    if (isloop)
                    {
                        // ループ検索指定の場合、「該当あり▲」をセット
                        // 返却用アクセス対象コントロール位置データ = ログコレクションの最終位置
                        accessidx = matchlist.Count - 1;
                        // With looping, running off the front wraps to the last entry.
                        result = EnumDefinitions.SearchResult.MATCHED;
                    }
                }
                else if (accessidx > (matchlist.Count - 1))
                {
                    // 該当なし検索範囲の場合、「検索位置（後方向）▲」をセット
                    // 返却用アクセス対象コントロール位置データ = ログコレクションの最終位置
                    accessidx = matchlist.Count - 1;
                    // The index is clamped to the last entry so the caller still gets a valid
                    // position.
                    result = EnumDefinitions.SearchResult.NEXTLIMIT;
                    if (isloop)
                    {
                        // ループ検索指定の場合、「該当あり▲」をセット
                        // 返却用アクセス対象コントロール位置データ = ログコレクションの先頭位置
                        accessidx = 0;
                        // With looping, running off the end wraps to the first entry.
                        result = EnumDefinitions.SearchResult.MATCHED;
                    }
                }

            }
            
            // The out value is -1 only when the match list is empty; every other path clamps it
            // into range.
            accessIndex = accessidx;
            return result;
        }
        
        /// <summary>
        /// マッチするレコードの一覧取得
        /// </summary>
        /// <param name="searchString">検索文字列</param>
        /// <param name="include">検索対象項目情報</param>
        /// <param name="token">検索トークン情報</param>
        /// <param name="logdata">検索対象ログコレクション</param>
        /// <returns>検索対象IDリスト</returns>
        private static List<UInt64> _FindMatchedRecordIds(string searchString, SearchIncludingData include, FilterTokenData token, List<LoggingViewData> logdata)
        {
            // IDs are added in the order of logdata, so the result follows the order of the
            // filtered rows.
            List<UInt64> matchlist = new List<UInt64>();
            char orseparator = token.OrSeparator;
            char andseparator = token.AndSeparator;
            char wildcard = token.WildCard;

            logdata.ForEach(record => {
                // A fresh list is built for each record, holding only the columns switched on in
                // the search settings and in a fixed column order.
                List<string> inclist = new List<string>();
                if (include.HostNameColumnInclude)          {inclist.Add(record.HostName);}
                if (include.ProcessNameColumnInclude)       {inclist.Add(record.ProcessName);}
                if (include.ProcessIdColumnInclude)         {inclist.Add(record.ProcessId);}
                if (include.DateTimeColumnInclude)          {inclist.Add(record.LoggingDateTime);}
                if (include.CallerPathColumnInclude)        {inclist.Add(record.CallerPath);}
                if (include.CategoryColumnInclude)          {inclist.Add(record.LoggingCategory);}
                if (include.SeverityColumnInclude)          {inclist.Add(record.LoggingSeverity);}
                if (include.MessageColumnInclude)           {inclist.Add(record.LoggingMessage);}
                
                // マッチング対象かを判断
                if(DomainUtility.IsMatchString(searchString, orseparator, andseparator, wildcard, inclist))
                {
                    // Each matching record adds its ID once.
                    matchlist.Add(record.Id);
                }
            });
            
            return matchlist;
        }

    }
}
