using System.Collections.Generic;
using System.Windows.Media;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.ViewPackages.Base;

namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel
{
    /// <summary>
    /// One row of the coloring filter grid, with the background and text colours it applies.
    /// </summary>
    public class ColoringFilterConditionBindData : AFilterConditionBindData
    {
        private Brush _filterBackColor;
        private Brush _filterForeColor;

        /// <summary>
        /// 背景色: one of the GetColors instances, so the colour list selects it
        /// </summary>
        public Brush FilterBackColor { get => _filterBackColor; set => _SetValue(ref _filterBackColor, value); }

        /// <summary>
        /// 文字色: one of the GetColors instances, so the colour list selects it
        /// </summary>
        public Brush FilterForeColor { get => _filterForeColor; set => _SetValue(ref _filterForeColor, value); }

        /// <summary>
        /// 選択できる色の一覧
        /// </summary>
        public List<Brush> GetColors => FilterColors.GetColorList();

        public ColoringFilterConditionBindData()
        {
        }

        public ColoringFilterConditionBindData(FilterColoringConditionData src) : base(src)
        {
        }
    }
}
