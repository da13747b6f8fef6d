/*
 * Carries the language the user chose, JAPANESE or ENGLISH. The static using lets SelectedLanguage
 * be named without its EnumDefinitions prefix.
 */
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 言語設定パラメータ
    /// </summary>
    public class SelectedLanguageParam : Application.IDomainParam
    {

        /// <summary>
        /// 選択された言語設定
        /// </summary>
        public SelectedLanguage Lauguage { get; set; }

        public SelectedLanguageParam(SelectedLanguage language)
        {
            this.Lauguage = language;
        }
    }
}
