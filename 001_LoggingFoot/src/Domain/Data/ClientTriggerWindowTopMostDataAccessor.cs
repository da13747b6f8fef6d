/*
 * Fills a fixed two-entry table of top-most choices, false before true, and sets IsInitUpdate.
 * False matches the TopMostView default that WindowStateDataAccessor stores when ReadXml reports
 * false.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ClientTriggerWindowTopMostDataAccessor : ALiteralMultiDataAccessor<ClientTriggerWindowTopMostDataAccessor, ClientTriggerWindowTopMostData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init()
        {
            AddData(new ClientTriggerWindowTopMostData(false));
            AddData(new ClientTriggerWindowTopMostData(true));
            IsInitUpdate = true;
        }
    }
}
