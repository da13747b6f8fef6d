/*
 * Holds license information: edition data, product ID, licensed file and authentication state.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    public class LicenseInfoData : ADomainData
    {// ライセンス情報

        public Data.LicenseEditionData LicenseEditionData { get; set; }

        /// <summary>
        /// プロダクトID
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// ライセンスファイル
        /// </summary>
        public string LicensedFile { get; set; }

        /// <summary>
        /// 認証状態
        /// </summary>
        public EnumDefinitions.LicenseState State { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseInfoData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseInfoData(Data.LicenseEditionData data, string id, string file)
        {
            // The three-argument constructor always sets State to NORMAL. The parameterless
            // constructor leaves State at the default value of LicenseState.
            this.LicenseEditionData = data;
            this.ProductID = id;
            this.LicensedFile = file;
            this.State = EnumDefinitions.LicenseState.NORMAL;
        }
    }
}
