namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// パネル削除操作パラメータクラス
    /// </summary>
    public class AdvancedSearchDeletePaneParam : Application.IDomainParam
    {
        /// <summary>
        /// パネル番号
        /// </summary>
        public int PaneNo { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="pane">パネル番号</param>
        public AdvancedSearchDeletePaneParam(int pane)
        {
            // The pane number is not range-checked here.
            this.PaneNo = pane;
        }
    }
}
