/*
 * Volatile category list whose UpdateData discards existing entries, adds the given items in
 * order, then calls Update once.
 */
using System.Collections.Generic;

namespace LoggingFoot.Domain.Data
{
    public class CurrentCategoryDataAccessor : AVolatileMultiDataAccessor<CurrentCategoryDataAccessor, LoggingCategoryData>
    {
        public void UpdateData(List<LoggingCategoryData> data)
        {
            this.Clear();
            data.ForEach(item => this.AddData(item));
            this.Update();
        }
    }
}
