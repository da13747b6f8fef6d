/*
 * Carries one requested logging state, such as LOGGING or PAUSING.
 */
namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ロギング状態指定パラメータクラス
    /// </summary>
    public class LoggingStateParam : Application.IDomainParam
    {
        /// <summary>
        /// 状態状態種別
        /// </summary>
        public Definitions.EnumDefinitions.LoggingStates State { get; set; }

        public LoggingStateParam(Definitions.EnumDefinitions.LoggingStates state)
        {
            // The value is stored unchecked.
            this.State = state;
        }
    }
}
