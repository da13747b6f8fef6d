namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 高度検索パネル追加操作パラメータクラス
    /// </summary>
    public class AdvancedSearchAdditionPaneParam : Application.IDomainParam
    {

    }
}
