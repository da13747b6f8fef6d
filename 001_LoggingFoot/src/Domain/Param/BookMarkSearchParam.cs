namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 任意検索パラメータクラス
    /// </summary>
    public class BookMarkSearchParam : Application.IDomainParam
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
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="dir">検索方向</param>
        /// <param name="id">検索開始番号</param>
        public BookMarkSearchParam(Definitions.EnumDefinitions.SearchDir dir, ulong id)
        {
            // Searches through bookmarks from row ID id in the given direction.
            this.Direction = dir;
            this.SearchStartId = id;
        }

    }
}
