/*
 * Handles log-view requests, with each parameter type sent to its own _Execute overload through
 * dynamic dispatch. Copying turns the selected rows into CSV lines and sets the clipboard from a
 * separate STA thread. Clearing empties the log collection and raises a notification. Applying a
 * filter rewrites the visibility and colors of every row. A selection change stores the selected
 * row and sets both "selected is first" flags, so the next plain or bookmark search may match at
 * the selected row itself.
 */
using LoggingFoot.Domain.Param;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using System.Text;
using System.Threading;
using System.Windows;

namespace LoggingFoot.Domain.Service
{
    /// <summary>
    /// ログ表示ドメインサービスクラス
    /// </summary>
    public class DomainLoggingDataView : DomainBase
    {
        /// <summary>
        /// ドメイン実行部
        /// </summary>
        /// <typeparam name="PARAM">ドメインサービスパラメータクラス</typeparam>
        /// <param name="param">ドメインサービスパラメータ</param>
        protected override void _ExecuteDomain<PARAM>(PARAM param)
        {
            // Overload resolution happens at run time on the actual parameter type; a type with no
            // matching overload fails with a binder exception.
            _Execute(param as dynamic);
        }

        /// <summary>
        /// ログデータコピー
        /// </summary>
        /// <param name="param">ログデータコピーパラメータクラス</param>
        private void _Execute(LoggingCopyParam param)
        {
            // CSV形式に変換した内容をクリップボードにコピー
            StringBuilder tempbuf = new StringBuilder();
            foreach (var obj in param.SelectedItems)
            {
                // Items are expected to be LoggingViewData; any other item gives null here, and
                // the next line then throws.
                LoggingViewData logdata = obj as LoggingViewData;
                // Each selected row becomes one CSV line, ending in a newline.
                tempbuf.AppendLine(logdata.CsvFormat);
            }
            // ソフト終了時に例外になったため別スレッドに変更
            Thread sendthread = new Thread(_SendToClipboard);
            // Clipboard access needs a single-threaded apartment thread, so the apartment is set
            // before Start. The handler returns without waiting for the copy to finish.
            sendthread.SetApartmentState(ApartmentState.STA);
            // The text is passed to _SendToClipboard as its object argument.
            sendthread.Start(tempbuf.ToString());
        }
        /// <summary>
        /// ログデータクリア
        /// </summary>
        /// <param name="param">ログデータクリアパラメータクラス</param>
        private void _Execute(LoggingClearParam param)
        {
            // ログデータコレクションのクリア
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.Clear();

            // ログクリア通知
            ASingleDataAccessor<LoggingClearedDataAccessor, LoggingClearedData>.Instance.Update();
        }
        /// <summary>
        /// フィルタ適用
        /// </summary>
        /// <param name="param">フィルタ適用パラメータクラス</param>
        private void _Execute(FilterApplyParam param)
        {
            // Filters are reapplied to all rows, hidden or not, so a row can become visible again.
            _UpdateLogging();
        }
        /// <summary>
        /// ログ選択済更新
        /// </summary>
        /// <param name="param">ログ選択済更新パラメータクラス</param>
        private void _Execute(LoggingViewSelectedParam param)
        {
            // 検索先頭位置指定を有効とする
            ASingleDataAccessor<LoggingViewSelectedFirstForSearchDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(
                new LoggingViewSelectedIsFirstData(true));

            // ブックマーク先頭位置指定を有効とする
            ASingleDataAccessor<LoggingViewSelectedFirstForBookMarkDataAccessor, LoggingViewSelectedIsFirstData>.Instance.UpdateData(
                new LoggingViewSelectedIsFirstData(true));

            // 選択済データ更新（無加工のまま）
            ASingleDataAccessor<LoggingViewSelectedDataAcceessor, LoggingViewData>.Instance.UpdateData(
                param.SelectedViewData, true);
        }

        /// <summary>
        /// ログ更新
        /// </summary>
        private void _UpdateLogging()
        {
            // Rows are changed in place on the objects returned by GetAll; the collection itself
            // is not replaced.
            AMultiDataAccessor<LoggingViewDataAccessor, LoggingViewData>.Instance.GetAll().ForEach(
                data =>
                {
                    bool isVisible  = true;
                    System.Windows.Media.Brush bgcolor    = System.Windows.Media.Brushes.Transparent;
                    System.Windows.Media.Brush fgcolor    = System.Windows.Media.Brushes.Black;
                    DomainUtility.GetFilteredResult(data, out isVisible, out bgcolor, out fgcolor);

                    // FilterVisibility written here is what the plain and bookmark searches use to
                    // pick their candidate rows.
                    data.FilterVisibility       = isVisible;
                    data.FilterBackgroundColor  = bgcolor;
                    data.FilterForegroundColor  = fgcolor;
                }
            );
        }

        /// <summary>
        /// クリップボード向けコピー
        /// ※ソフト終了時に例外になるためスレッドを別にしてみる
        /// </summary>
        /// <param name="arg">送信文字列</param>
        private void _SendToClipboard(object arg)
        {
            // Runs on the STA thread started by the copy handler.
            Clipboard.SetText(arg as string);
        }
    }
}
