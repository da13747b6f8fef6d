namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 着色条件フィルタ指定を無効状態にするためのコマンドパラメータクラス。
    /// </summary>
    public class FilterColoringClearParam : Application.IDomainParam
    {
    }
}
