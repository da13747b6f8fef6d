namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 高度検索ダイアログ起動パラメータクラス
    /// </summary>
    public class AdvancedSearchWindowLaunchParam : Application.IDomainParam
    {
        /// <summary>
        /// 検索文字列
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// Or区切文字
        /// </summary>
        public char OrSeparator { get; set; }

        /// <summary>
        /// And区切文字
        /// </summary>
        public char AndSeparator { get; set; }

        /// <summary>
        /// Wildcard文字
        /// </summary>
        public char WildCard { get; set; }

        /// <summary>
        /// ホスト検索設定
        /// </summary>
        public bool HostNameColumnInclude { get; set; }

        /// <summary>
        /// プロセス検索設定
        /// </summary>
        public bool ProcessNameColumnInclude { get; set; }

        /// <summary>
        /// プロセスID検索設定
        /// </summary>
        public bool ProcessIdColumnInclude { get; set; }

        /// <summary>
        /// 時刻検索設定
        /// </summary>
        public bool DateTimeColumnInclude { get; set; }

        /// <summary>
        /// 送信元検索設定
        /// </summary>
        public bool CallerPathColumnInclude { get; set; }

        /// <summary>
        /// カテゴリ検索設定
        /// </summary>
        public bool CategoryColumnInclude { get; set; }

        /// <summary>
        /// 重要度検索設定
        /// </summary>
        public bool SeverityColumnInclude { get; set; }

        /// <summary>
        /// メッセージ検索設定
        /// </summary>
        public bool MessageColumnInclude { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="search">検索文字列</param>
        /// <param name="orseparator">Orセパレータ</param>
        /// <param name="andseparator">Andセパレータ</param>
        /// <param name="wildcard">Wildcard文字</param>
        /// <param name="hostname">ホスト検索設定</param>
        /// <param name="processname">プロセス検索設定</param>
        /// <param name="processid">プロセスID検索設定</param>
        /// <param name="datetime">時刻検索設定</param>
        /// <param name="path">送信元検索設定</param>
        /// <param name="category">カテゴリ検索設定</param>
        /// <param name="Severity">重要度検索設定</param>
        /// <param name="message">メッセージ検索設定</param>
        public AdvancedSearchWindowLaunchParam(string search,
            char orseparator, char andseparator, char wildcard,
            bool hostname, bool processname, bool processid, bool datetime, bool path, bool category, bool Severity, bool message)
        {
            // This takes the same fields as SearchSettingParam minus direction and start ID, so
            // that the dialog opens with the current search terms.
            this.SearchString = search;
            this.OrSeparator = orseparator;
            this.AndSeparator = andseparator;
            this.WildCard = wildcard;

            // The eight include flags are positional bools in the same order as
            // SearchSettingParam; keep the two classes in step.
            this.HostNameColumnInclude = hostname;
            this.ProcessNameColumnInclude = processname;
            this.ProcessIdColumnInclude = processid;
            this.DateTimeColumnInclude = datetime;
            this.CallerPathColumnInclude = path;
            this.CategoryColumnInclude = category;
            this.SeverityColumnInclude = Severity;
            this.MessageColumnInclude = message;
        }
    }
}
