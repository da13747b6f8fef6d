/*
 * Fills a fixed table of four category source types, pairing each enum value with its display
 * label, and then sets IsInitUpdate.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class CategorySourceDataAccessor : ALiteralMultiDataAccessor<CategorySourceDataAccessor, CategorySourceTypeData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init() {
            // Entries go in as DEFAULT, CATFILE, USERDEF and PROGRAM, in that order, each with its
            // own label string.
            AddData(new CategorySourceTypeData(LoggingFoot.Domain.Definitions.EnumDefinitions.CategorySourceType.DEFAULT, "Default"));
            AddData(new CategorySourceTypeData(LoggingFoot.Domain.Definitions.EnumDefinitions.CategorySourceType.CATFILE, "Read File"));
            AddData(new CategorySourceTypeData(LoggingFoot.Domain.Definitions.EnumDefinitions.CategorySourceType.USERDEF, "User Definition"));
            AddData(new CategorySourceTypeData(LoggingFoot.Domain.Definitions.EnumDefinitions.CategorySourceType.PROGRAM, "Programable"));
            // IsInitUpdate is set only after all four entries have been added.
            IsInitUpdate = true;
        }
    }
}
