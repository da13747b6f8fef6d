using System;

using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Holds one progress value. The shown code does not clamp it to 0–100.
    /// </summary>
    public class ProgressStatusData : ADomainData
    {// 進捗状況データ

        /// <summary>
        /// 進捗度合い[%]
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProgressStatusData()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="progress">進捗度合い[%]</param>
        public ProgressStatusData(int progress)
        {
            this.Progress = progress;
        }
    }
}
