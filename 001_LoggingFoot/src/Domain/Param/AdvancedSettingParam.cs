/*
 * Carries the advanced category settings: the category source type, the category file name and a
 * list of category names. The full constructor always implies SAVE; the other constructor carries
 * only a command.
 */
using System.Collections.Generic;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 拡張設定のための設定パラメータクラス
    /// </summary>
    public class AdvancedSettingParam : ASettingParam, Application.IDomainParam
    {
        /// <summary>
        /// カテゴリソース
        /// </summary>
        public Definitions.EnumDefinitions.CategorySourceType SourceType { get; set; }

        /// <summary>
        /// カテゴリファイルパス
        /// </summary>
        public string CatFileName { get; set; }

        /// <summary>
        /// カテゴリリスト
        /// </summary>
        public List<string> AdvancedCategoryList { get; set; }

        /// <summary>
        /// The command is set to SAVE regardless of the arguments.
        /// </summary>
        public AdvancedSettingParam(Definitions.EnumDefinitions.CategorySourceType type, string filename, List<string> category) : base(Definitions.EnumDefinitions.SettingCommand.SAVE)
        {
            this.AdvancedCategoryList = category;
            this.SourceType = type;
            this.CatFileName = filename;
        }

        /// <summary>
        /// With this constructor, SourceType keeps its default value, CategorySourceType.DEFAULT,
        /// and CatFileName and AdvancedCategoryList stay null.
        /// </summary>
        public AdvancedSettingParam(Definitions.EnumDefinitions.SettingCommand command) : base(command)
        {
        }
    }
}
