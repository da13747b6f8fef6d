namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ブックマーククリアパラメータクラス
    /// </summary>
    public class BookMarkClearParam : Application.IDomainParam
    {

    }
}
