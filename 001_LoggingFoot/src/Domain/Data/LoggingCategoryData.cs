/*
 * Pairs one category text with its CategoryDefineTypes value; the empty constructor leaves the
 * text null and the enum at default.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// ログカテゴリ
    /// </summary>
    public class LoggingCategoryData : ADomainData
    {
        public string Category { get; set; }

        public CategoryDefineTypes DefineType { get; set; }

        public LoggingCategoryData()
        {
        }

        public LoggingCategoryData(string category, CategoryDefineTypes definetype)
        {
            Category = category;
            DefineType = definetype;
        }
    }
}
