/*
 * Pairs a category source type with the text shown for it as one choice; the empty constructor
 * leaves the enum at default and the name null.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 選択肢としてのカテゴリ取得元と表示名
    /// </summary>
    public class CategorySourceTypeData : ADomainData
    {
        public CategorySourceType SourceType { get; set; }

        public string DisplayName { get; set; }

        public CategorySourceTypeData()
        {
        }

        public CategorySourceTypeData(CategorySourceType sourcetype, string displayname)
        {
            SourceType = sourcetype;
            DisplayName = displayname;
        }
    }
}
