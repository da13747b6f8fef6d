namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ログクリアパラメータクラス
    /// </summary>
    public class LoggingClearParam : Application.IDomainParam
    {

    }
}
