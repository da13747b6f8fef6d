/*
 * Volatile list accessor whose Init adds the built-in LOGGING_CATEGORY_NON entry first, then one
 * DEFAULT entry per LoggingCategory name, then one INTERNAL entry per InternalCategory name.
 */
using System.Linq;

using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using static LoggingFoot.Domain.Definitions.ConstDefinitions;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;
using static LoggingFoot.Domain.Definitions.SharedDefinition;

namespace LoggingFoot.Domain.Data
{
    public class LoggingCategoryDefaultDataAccessor : AVolatileMultiDataAccessor<LoggingCategoryDefaultDataAccessor, LoggingCategoryData>
    {
        public override void Init()
        {
            AddData(new LoggingCategoryData(LOGGING_CATEGORY_NON, CategoryDefineTypes.BUILTIN));

            // Names rather than values are stored, in the order Enum.GetNames returns them, so
            // renaming an enum member changes the stored category text.
            System.Enum.GetNames(typeof(LoggingCategory)).ToList()
                .ForEach(category => AddData(new LoggingCategoryData(category, CategoryDefineTypes.DEFAULT)));

            System.Enum.GetNames(typeof(InternalCategory)).ToList()
                .ForEach(category => AddData(new LoggingCategoryData(category, CategoryDefineTypes.INTERNAL)));
        }
    }
}
