/*
 * Fills a fixed table of five window states and sets IsInitUpdate after the last one is added.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ClientTriggerWindowStateDataAccessor : ALiteralMultiDataAccessor<ClientTriggerWindowStateDataAccessor, ClientTriggerWindowStateData>
    {
        /// <summary>
        /// 
        /// </summary>
        public override void Init()
        {
            // Entries go in as SHOW_WINDOW_NORMALY, SHOW_WINDOW_MAXIMIZE, MINIMIZE_IN_TASKBAR,
            // HIDE_IN_TASKTRAY and WINDOW_HIDDEN. SHOW_WINDOW_NORMALY is also the state
            // WindowStateDataAccessor stores when ReadXml reports false.
            AddData(new ClientTriggerWindowStateData(EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY));
            AddData(new ClientTriggerWindowStateData(EnumDefinitions.WindowStates.SHOW_WINDOW_MAXIMIZE));
            AddData(new ClientTriggerWindowStateData(EnumDefinitions.WindowStates.MINIMIZE_IN_TASKBAR));
            AddData(new ClientTriggerWindowStateData(EnumDefinitions.WindowStates.HIDE_IN_TASKTRAY));
            AddData(new ClientTriggerWindowStateData(EnumDefinitions.WindowStates.WINDOW_HIDDEN));
            IsInitUpdate = true;
        }
    }
}
