namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// カラムの表示非表示情報を持つパラメータクラス
    /// </summary>
    public class ColumnVisibilityParam : Application.IDomainParam
    {
        /// <summary>
        /// ブックマーク列の表示状態
        /// </summary>
        public bool BookMarkColumnVisibility { get; set; }

        /// <summary>
        /// ホスト列の列の表示状態
        /// </summary>
        public bool HostNameColumnVisibility { get; set; }

        /// <summary>
        /// プロセス列の表示状態
        /// </summary>
        public bool ProcessNameColumnVisibility { get; set; }

        /// <summary>
        /// プロセスID列の表示状態
        /// </summary>
        public bool ProcessIdColumnVisibility { get; set; }

        /// <summary>
        /// 時刻列の表示状態
        /// </summary>
        public bool DateTimeColumnVisibility { get; set; }

        /// <summary>
        /// 送信元列の表示状態
        /// </summary>
        public bool CallerPathColumnVisibility { get; set; }

        /// <summary>
        /// カテゴリ列の表示状態
        /// </summary>
        public bool CategoryColumnVisibility { get; set; }

        /// <summary>
        /// 重要度列の表示状態
        /// </summary>
        public bool SeverityColumnVisibility { get; set; }

        /// <summary>
        /// メッセージ列の表示状態
        /// </summary>
        public bool MessageColumnVisibility { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="bookmark">ブックマーク列の表示状態</param>
        /// <param name="hostname">ホスト列の列の表示状態</param>
        /// <param name="processname">プロセス列の表示状態</param>
        /// <param name="processid">プロセスID列の表示状態</param>
        /// <param name="datetime">時刻列の表示状態</param>
        /// <param name="path">送信元列の表示状態</param>
        /// <param name="category">カテゴリ列の表示状態</param>
        /// <param name="Severity">重要度列の表示状態</param>
        /// <param name="message">メッセージ列の表示状態</param>
        public ColumnVisibilityParam(bool bookmark, bool hostname, bool processname, bool processid, bool datetime, bool path, bool category, bool Severity, bool message)
        {
            // Arguments are assigned in the same order as the parameter list. Callers must pass
            // the nine flags in exactly this order, because every argument is a bool and a swap
            // still compiles.
            this.BookMarkColumnVisibility = bookmark;
            this.HostNameColumnVisibility = hostname;
            this.ProcessNameColumnVisibility = processname;
            this.ProcessIdColumnVisibility = processid;
            this.DateTimeColumnVisibility = datetime;
            this.CallerPathColumnVisibility = path;
            this.CategoryColumnVisibility = category;
            this.SeverityColumnVisibility = Severity;
            // The last flag belongs to the message column. A call with one flag missing or shifted
            // would move every later column by one place.
            this.MessageColumnVisibility = message;
        }
    }
}
