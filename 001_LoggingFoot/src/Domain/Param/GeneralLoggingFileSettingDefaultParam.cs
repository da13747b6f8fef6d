namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// ログファイルの一般設定のためのデフォルト設定パラメータクラス
    /// </summary>
    public class GeneralLoggingFileSettingDefaultParam : Application.IDomainParam
    {
    }
}
