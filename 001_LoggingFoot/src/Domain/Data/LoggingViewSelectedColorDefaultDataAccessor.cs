/*
 * Volatile single-value accessor whose Init stores DeepSkyBlue for both selected-color values,
 * using the shared frozen WPF brushes.
 */
using System.Windows.Media;

using LoggingFoot.Domain.Data;

namespace LoggingFoot.Domain.Data
{
    public class LoggingViewSelectedColorDefaultDataAccessor : AVolatileSingleDataAccessor<LoggingViewSelectedColorDefaultDataAccessor, LoggingViewSelectedColorData>
    {
        public override void Init()
        {
            SetData(new LoggingViewSelectedColorData(Brushes.DeepSkyBlue, Brushes.DeepSkyBlue));
        }
    }
}
