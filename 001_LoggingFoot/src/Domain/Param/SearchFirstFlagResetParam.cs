namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 検索ファーストフラグリセットコマンドのパラメータクラス
    /// </summary>
    public class SearchFirstFlagResetParam : Application.IDomainParam
    {
    }
}
