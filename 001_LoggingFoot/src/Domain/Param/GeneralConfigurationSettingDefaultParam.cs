namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 構成の一般設定のためのデフォルト設定パラメータクラス
    /// </summary>
    public class GeneralConfigurationSettingDefaultParam : Application.IDomainParam
    {
    }
}
