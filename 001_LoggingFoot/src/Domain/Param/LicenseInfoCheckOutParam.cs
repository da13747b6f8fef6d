namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// LICENSE情報取得のパラメータクラス
    /// </summary>
    public class LicenseInfoCheckOutParam : Application.IDomainParam
    {
    }
}
