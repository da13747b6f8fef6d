namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// LICENSE変更コマンドのパラメータクラス
    /// </summary>
    public class LicenseChangeToFreeParam : Application.IDomainParam
    {
    }
}
