using LoggingFoot.Domain.Application;
using LoggingFoot.Domain.Definitions;


namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ライセンス認証処理パラメータクラス
    /// </summary>
    public class LicenseAuthenticationParam : IDomainParam
    {
        /// <summary>
        /// ライセンスファイルフルパス名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">ライセンスファイルフルパス名</param>
        public LicenseAuthenticationParam(string fullname)
        {
            // The path is stored as given, with no check that the file exists.
            this.FullName = fullname;
        }
    }

    /// <summary>
    /// インストール権判定用パラメータクラス
    /// </summary>
    public class AuthenticatedLicenseFileParam : IDomainParam
    {
        /// <summary>
        /// ライセンスファイルフルパス名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname">ライセンスファイルフルパス名</param>
        public AuthenticatedLicenseFileParam(string fullname)
        {
            // Stored unchanged. It holds the same kind of path as LicenseAuthenticationParam but
            // is used for the install-rights check.
            this.FullName = fullname;
        }

    }

    /// <summary>
    /// ライセンス情報状態確認パラメータクラス
    /// </summary>
    public class LicenseInfoCheckInParam : IDomainParam
    {
        /// <summary>
        /// 初期状態に戻すことが指定されているか
        /// </summary>
        public bool IsInitRequire { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isinit">初期状態に戻すか</param>
        public LicenseInfoCheckInParam(bool isinit = false)
        {
            // The default false means a plain status check. Pass true to ask for a reset to the
            // initial state.
            IsInitRequire = isinit;
        }
    }
    
}
