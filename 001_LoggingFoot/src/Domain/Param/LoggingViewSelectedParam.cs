namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// メインウィンドウの選択行情報パラメタークラス
    /// </summary>
    public class LoggingViewSelectedParam : Application.IDomainParam
    {
        /// <summary>
        /// 表示コレクションの選択されたロギングデータ
        /// </summary>
        public Data.LoggingViewData SelectedViewData { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="data">設定する選択データ</param>
        public LoggingViewSelectedParam(Data.LoggingViewData data)
        {
            // The reference may be null when no row is selected.
            this.SelectedViewData = data;
        }
    }
}
