namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ロギング終了パラメータクラス
    /// </summary>
    public class LoggingEndParam : Application.IDomainParam
    {

    }
}
