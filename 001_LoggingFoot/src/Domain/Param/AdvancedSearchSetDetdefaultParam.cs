namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 高度検索デフォルト設定ためのパラメータークラス
    /// </summary>
    public class AdvancedSearchSetDetdefaultParam : Application.IDomainParam
    {
    }
}
