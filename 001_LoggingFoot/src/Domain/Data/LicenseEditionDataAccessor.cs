using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LicenseEditionDataAccessor : ALiteralMultiDataAccessor<LicenseEditionDataAccessor, LicenseEditionData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init()
        {
            // -1 for non-trial editions, against a day count for trials (7, 30, 60).
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.FREE, -1));
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.PRIVATE, -1));
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.BUSINESS, -1));
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.PROFESSIONAL, -1));
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.ENTERPRISE, -1));
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.TRIAL07, 7));
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.TRIAL30, 30));
            // No IsInitUpdate, unlike the other fixed lists, so no update flag is raised.
            AddData(new LicenseEditionData(EnumDefinitions.LicenseEditions.TRIAL60, 60));
        }
    }
}
