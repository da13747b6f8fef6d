using System.Collections.Generic;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// カテゴリソースファイルエクスポートのパラメータクラス
    /// </summary>
    public class CategorySourceExportParam : Application.IDomainParam
    {
        /// <summary>
        /// フルパスファイル名
        /// </summary>
        public string CatFileName { get; set; }

        /// <summary>
        /// カテゴリリスト
        /// </summary>
        public List<Data.LoggingCategoryData> CategoryList { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="catfile">フルパスファイル名</param>
        /// <param name="list">カテゴリのリスト</param>
        public CategorySourceExportParam(string catfile, List<Data.LoggingCategoryData> list)
        {
            // The category list is stored by reference, so changes made to it before export runs
            // are included in the export.
            this.CatFileName = catfile;
            this.CategoryList = list;
        }
    }
}
