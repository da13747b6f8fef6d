using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Trial license status. IsInitFlag defaults to false unless the caller passes true, marking
    /// the first run.
    /// </summary>
    public class TrialLicenseRemainingDaysData : ADomainData
    {// 体験用ライセンス残日数データ

        /// <summary>
        /// プロダクトID
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// ライセンスキー
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// エディションデータ
        /// </summary>
        public LicenseEditionData LicenseEditionData { get; set; }

        /// <summary>
        /// 残日数
        /// </summary>
        public int RemainingDays { get; set; }

        /// <summary>
        /// 初期実行かどうか
        /// </summary>
        public bool IsInitFlag { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TrialLicenseRemainingDaysData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">プロダクトID</param>
        /// <param name="key">ライセンスキー</param>
        public TrialLicenseRemainingDaysData(string id, string key, LicenseEditionData editiondata, int days, bool isinit = false)
        {
            this.ProductID = id;
            this.LicenseKey = key;
            this.LicenseEditionData = editiondata;
            this.RemainingDays = days;
            this.IsInitFlag = isinit;
        }
    }
}
