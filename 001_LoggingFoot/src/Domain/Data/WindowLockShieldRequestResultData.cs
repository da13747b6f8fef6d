/*
 * Carries the boolean result of a WindowLockShield request and does nothing beyond storing it. The
 * parameterless constructor leaves Result false.
 */
namespace LoggingFoot.Domain.Data
{
    public class WindowLockShieldRequestResultData : ADomainData
    {// WindowLockShield要求結果データ

        public bool Result { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WindowLockShieldRequestResultData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WindowLockShieldRequestResultData(bool result)
        {
            this.Result = result;
        }
    }
}
