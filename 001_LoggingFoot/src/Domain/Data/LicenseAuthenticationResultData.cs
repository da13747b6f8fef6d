/*
 * Carries a license authentication result: product ID, license key and edition data. The
 * three-argument constructor sets all three together, or callers can set them one by one through
 * the setters.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    public class LicenseAuthenticationResultData : ADomainData
    {// ライセンス認証データ

        /// <summary>
        /// プロダクトID
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// ライセンスキー
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Stores a reference to the LicenseEditionData object it is given, so later changes to
        /// that object show through here.
        /// </summary>
        public Data.LicenseEditionData LicenseEditionData { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseAuthenticationResultData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">プロダクトID</param>
        /// <param name="key">ライセンスキー</param>
        public LicenseAuthenticationResultData(string id, string key, Data.LicenseEditionData editiondata)
        {
            this.ProductID = id;
            this.LicenseKey = key;
            this.LicenseEditionData = editiondata;
        }
    }
}
