namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 着色条件フィルタデフォルト設定ためのパラメータークラス
    /// </summary>
    public class FilterColoringSetDetdefaultParam : Application.IDomainParam
    {
    }
}
