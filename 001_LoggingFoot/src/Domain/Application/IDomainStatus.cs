namespace LoggingFoot.Domain.Application
{
    /// <summary>
    /// ドメインサービスが通知するステータス
    /// </summary>
    public interface IDomainStatus
    {
    }
}
