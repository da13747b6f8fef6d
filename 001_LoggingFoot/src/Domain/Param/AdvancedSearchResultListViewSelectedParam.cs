/*
 * Wraps the logging row selected in the advanced-search result list so it can be passed on as an
 * Application.IDomainParam.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 高度検索結果リスト選択イベントパラメータクラス
    /// </summary>
    public class AdvancedSearchResultListViewSelectedParam : Application.IDomainParam
    {
        /// <summary>
        /// 検索結果リストの選択されたロギングデータ
        /// </summary>
        public Data.LoggingViewData SelectedViewData { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="data">設定する選択データ</param>
        public AdvancedSearchResultListViewSelectedParam(Data.LoggingViewData data)
        {
            // The reference is stored as given; a null selection is accepted and not checked here.
            this.SelectedViewData = data;
        }
    }
}
