using LoggingFoot.Domain.Application;

namespace LoggingFoot.Domain.Service
{
    /// <summary>
    /// エラー発生ステータス
    /// </summary>
    public interface IErrorStatus : IDomainStatus
    {
        /// <summary>
        /// エラー情報
        /// </summary>
        string ErrorInfo { get; set; }

        /// <summary>
        /// エラー発生場所
        /// </summary>
        string ErrorLocation { get; set; }
    }
}
