/*
 * Fills a fixed two-entry table of window lock values, DISABLE first and ENABLE second, and then
 * sets IsInitUpdate.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ClientTriggerWindowLockDataAccessor : ALiteralMultiDataAccessor<ClientTriggerWindowLockDataAccessor, ClientTriggerWindowLockData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init()
        {
            AddData(new ClientTriggerWindowLockData(EnumDefinitions.WindowLocks.DISABLE));
            AddData(new ClientTriggerWindowLockData(EnumDefinitions.WindowLocks.ENABLE));
            IsInitUpdate = true;
        }
    }
}
