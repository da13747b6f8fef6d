namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 高度検索停止のパラメータークラス
    /// </summary>
    public class AdvancedSearchStopParam : Application.IDomainParam
    {
    }
}
