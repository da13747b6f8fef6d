namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// タブパネル選択イベントパラメータクラス
    /// </summary>
    public class AdvancedSearchSelectedPaneParam : Application.IDomainParam
    {
        /// <summary>
        /// パネル番号
        /// </summary>
        public int PaneNo { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="pane">パネル番号</param>
        public AdvancedSearchSelectedPaneParam(int pane)
        {
            // The pane number is not range-checked here; MAX_TABITEM_NUM bounds how many panes
            // exist.
            this.PaneNo = pane;
        }
    }
}
