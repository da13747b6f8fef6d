namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 表示条件フィルタデフォルト設定ためのパラメータークラス
    /// </summary>
    public class FilterVisibilitySetDetdefaultParam : Application.IDomainParam
    {
    }
}
