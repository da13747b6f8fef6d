/*
 * Volatile single-value accessor whose Init stores the default internal log output setting, built
 * from true and false.
 */
using LoggingFoot.Domain.Data;

namespace LoggingFoot.Domain.Data
{
    public class InternalLogOutputSettingDefaultDataAccessor : AVolatileSingleDataAccessor<InternalLogOutputSettingDefaultDataAccessor, InternalLogOutputSettingData>
    {
        public override void Init()
        {
            SetData(new InternalLogOutputSettingData(true, false));
        }
    }
}
