/*
 * Fills a fixed two-entry table of multi-start permission values, PERMIT followed by DENY, and
 * sets IsInitUpdate once both are present.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ClientTriggerMultiStartPermissionDataAccessor : ALiteralMultiDataAccessor<ClientTriggerMultiStartPermissionDataAccessor, ClientTriggerMultiStartPermissionData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init()
        {
            // Each entry wraps only the enum value; unlike CategorySourceDataAccessor, no label
            // string is passed here.
            AddData(new ClientTriggerMultiStartPermissionData(EnumDefinitions.MultiStartPermissions.PERMIT));
            AddData(new ClientTriggerMultiStartPermissionData(EnumDefinitions.MultiStartPermissions.DENY));
            IsInitUpdate = true;
        }
    }
}
