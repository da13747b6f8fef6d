using LoggingFoot.Domain.Application;
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// アプリケーション起動処理パラメータクラス
    /// </summary>
    public class AppStartProcessParam : IDomainParam
    {
        /// <summary>
        /// 起動モード
        /// </summary>
        public EnumDefinitions.ProcessModes Mode {get;set;}
 
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">起動モード</param>
        public AppStartProcessParam(EnumDefinitions.ProcessModes mode)
        {
            // Only stores the mode. The parameter has no behaviour of its own.
            this.Mode = mode;
        }

    }
}
