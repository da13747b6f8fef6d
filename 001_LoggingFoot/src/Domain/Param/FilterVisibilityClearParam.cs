namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 表示条件フィルタ指定を無効状態にするためのコマンドパラメータクラス。
    /// </summary>
    public class FilterVisibilityClearParam : Application.IDomainParam
    {
    }
}
