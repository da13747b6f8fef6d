using System.Collections;
using System.Collections.Generic;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ログコピーパラメータクラス
    /// </summary>
    public class LoggingCopyParam : Application.IDomainParam
    {
        /// <summary>
        /// 表示コレクションの選択されたロギングデータ
        /// </summary>
        public IList SelectedItems { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="items">設定する選択データ</param>
        public LoggingCopyParam(IList items)
        {
            // This is a non-generic IList, so the handler must cast the items itself. The list is
            // stored by reference.
            this.SelectedItems = items;
        }
    }
}
