/*
 * Carries a lock flag and a password as a domain parameter; the password constructor sets Lock to
 * false for changing the lock state, and the parameterless one sets Lock to true for checking it.
 */
using LoggingFoot.Domain.Application;

namespace LoggingFoot.Domain.Param
{
    public class WindowLockShieldStateParam : IDomainParam
    {
        /// <summary>
        /// ロック状態
        /// </summary>
        public bool Lock {get;set;}
        /// <summary>
        /// パスワード文字列
        /// </summary>
        public string Password{get;set;}

        /// <summary>
        /// コンストラクタ(ロック状態変更用)
        /// </summary>
        /// <param name="password">パスワード</param>
        public WindowLockShieldStateParam(string password)
        {
            Lock        = false;
            Password    = password;
        }

        /// <summary>
        /// コンストラクタ(ロック状態確認用)
        /// </summary>
        public WindowLockShieldStateParam()
        {
            // Password is not assigned here, so it stays null in the checking form.
            Lock = true;
        }
    }
}
