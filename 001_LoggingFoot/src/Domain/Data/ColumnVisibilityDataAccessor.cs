/*
 * Loads the column visibility settings from the given path at start-up, falls back to built-in
 * defaults when nothing is read, and passes the data to WriteXml on exit.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ColumnVisibilityDataAccessor : APersistentSingleDataAccessor<ColumnVisibilityDataAccessor, ColumnVisibilityData>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Init(string path)
        {
            if (!ReadXml(path))
            {
                // The default shows only the date-time, caller path, category, severity and
                // message columns.
                SetData(new ColumnVisibilityData(false, false, false, false, true, true, true, true, true));
            }
            // IsInitUpdate is set on both paths, after loading and after defaulting.
            IsInitUpdate = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="path"></param>
        public override void Exit(string path)
        {
            WriteXml(path);
        }
    }
}
