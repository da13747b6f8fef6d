namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// フィルタ再設定操作パラメータ
    /// </summary>
    public class FilterApplyParam : Application.IDomainParam
    {
    }
}
