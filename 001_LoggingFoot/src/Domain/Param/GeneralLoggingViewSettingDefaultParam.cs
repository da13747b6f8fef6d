namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ログ表示領域の一般設定のためのデフォルト設定パラメータクラス
    /// </summary>
    public class GeneralLoggingViewSettingDefaultParam : Application.IDomainParam
    {
    }
}
