using System.Collections.ObjectModel;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 独自フォーマットファイル保存のパラメータクラス
    /// </summary>
    public class OriginalFileSaveParam : Application.IDomainParam
    {
        /// <summary>
        /// フルパスファイル名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 保存対象データ
        /// </summary>
        public ObservableCollection<Data.LoggingViewData> ResultViewListSource { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="fullname">フルパスファイル名</param>
        /// <param name="source">ログ表示データ</param>
        public OriginalFileSaveParam(string fullname, ObservableCollection<Data.LoggingViewData> source)
        {
            // The source collection is stored by reference, not copied, so rows added before the
            // save runs are written too.
            this.FullName = fullname;
            this.ResultViewListSource = source;
        }
    }
}
