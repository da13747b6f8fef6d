/*
 * Pairs a logging state with a display name; the name is either passed in directly or looked up in
 * LoggingStatesDataAccessor.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingStateData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.LoggingStates LoggingState
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string LoggingStateName
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingStateData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="state"></param>
        public LoggingStateData(EnumDefinitions.LoggingStates state)
        {
            LoggingState = state;
            // The name comes from the table entry whose LoggingState equals state, so
            // LoggingStatesDataAccessor.Init must have run first; for FILEPAU and FILESUS this
            // yields "Logging File".
            LoggingStateName = LoggingStatesDataAccessor.Instance.Find(f => f.LoggingState == state).LoggingStateName;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="name"></param>
        public LoggingStateData(EnumDefinitions.LoggingStates state, string name)
        {
            // LoggingStatesDataAccessor.Init builds its table with this overload, so building the
            // table never depends on looking a name up in that same table.
            LoggingState = state;
            LoggingStateName = name;
        }
    }
}
