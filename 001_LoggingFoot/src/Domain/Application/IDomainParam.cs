namespace LoggingFoot.Domain.Application
{
    /// <summary>
    /// ドメインサービスに渡すパラメータ
    /// </summary>
    public interface IDomainParam
    {
    }
}
