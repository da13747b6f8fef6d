/*
 * Pairs a category source type with a category file name; the empty constructor leaves the enum at
 * its default and the name null.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// カテゴリ設定(取得元とカテゴリファイル名)
    /// </summary>
    public class CategorySettingData : ADomainData
    {
        public CategorySourceType SourceType { get; set; }

        public string CatFileName { get; set; }

        public CategorySettingData()
        {
        }

        public CategorySettingData(CategorySourceType sourcetype, string catfilename)
        {
            SourceType = sourcetype;
            CatFileName = catfilename;
        }
    }
}
