/*
 * Names one category source type and passes it on as an Application.IDomainParam.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// カテゴリソースパラメータクラス
    /// </summary>
    public class CategorySourceDefaultRequestParam : Application.IDomainParam
    {
        /// <summary>
        /// カテゴリソース
        /// </summary>
        public Definitions.EnumDefinitions.CategorySourceType SourceType { get; set; }

        public CategorySourceDefaultRequestParam(Definitions.EnumDefinitions.CategorySourceType type)
        {
            // Any CategorySourceType value is stored without a check.
            this.SourceType = type;
        }
    }
}
