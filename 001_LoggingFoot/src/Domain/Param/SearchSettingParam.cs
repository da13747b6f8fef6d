namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 検索設定パラメータクラス
    /// </summary>
    public class SearchSettingParam : Application.IDomainParam
    {
        /// <summary>
        /// 検索方向
        /// </summary>
        public Definitions.EnumDefinitions.SearchDir Direction { get; set; }

        /// <summary>
        /// 検索開始番号
        /// </summary>
        public ulong SearchStartId { get; set; }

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
        /// <param name="dir">検索方向</param>
        /// <param name="startid">検索開始番号</param>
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
        public SearchSettingParam(Definitions.EnumDefinitions.SearchDir dir, ulong startid, string search,
            char orseparator, char andseparator, char wildcard,
            bool hostname, bool processname, bool processid, bool datetime, bool path, bool category, bool Severity, bool message)
        {
            // SearchStartId is unsigned, so a start ID can never be negative.
            this.Direction = dir;
            this.SearchStartId = startid;
            this.SearchString = search;
            // The separators and wildcard are passed per search rather than read from the filter
            // settings.
            this.OrSeparator = orseparator;
            this.AndSeparator = andseparator;
            this.WildCard = wildcard;

            // The eight include flags are positional bools; their order must match the parameter
            // list, because a swap still compiles.
            this.HostNameColumnInclude = hostname;
            this.ProcessNameColumnInclude = processname;
            this.ProcessIdColumnInclude = processid;
            this.DateTimeColumnInclude = datetime;
            this.CallerPathColumnInclude = path;
            this.CategoryColumnInclude = category;
            this.SeverityColumnInclude = Severity;
            // With every include flag false, no column is selected for the search.
            this.MessageColumnInclude = message;
        }

    }
}
