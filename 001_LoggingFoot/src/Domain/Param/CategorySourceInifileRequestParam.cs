/*
 * Passes the path of a category file on as an Application.IDomainParam.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// カテゴリソースパラメータクラス
    /// </summary>
    public class CategorySourceInifileRequestParam : Application.IDomainParam
    {
        /// <summary>
        /// カテゴリファイル
        /// </summary>
        public string CatFileName { get; set; }

        public CategorySourceInifileRequestParam(string catfile)
        {
            // The path is stored as given; no null or existence check is made here.
            this.CatFileName = catfile;
        }
    }
}
