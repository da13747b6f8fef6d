namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Holds only the name entered for a trial license.
    /// </summary>
    public class TrialLicenseInfoData : ADomainData
    {// 体験用ライセンス情報

        /// <summary>
        /// 名前
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TrialLicenseInfoData()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fullname"></param>
        public TrialLicenseInfoData(string fullname)
        {
            this.FullName = fullname;
        }
    }
}
