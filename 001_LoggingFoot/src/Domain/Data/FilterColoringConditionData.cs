/*
 * Adds a back and a fore brush to the base condition. The brushes are kept out of XML and saved
 * through their string forms. On reading, those strings are matched against the FilterColors list.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Serialization;
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 着色条件フィルタの条件(背景色・文字色つき)
    /// </summary>
    public class FilterColoringConditionData : AFilterConditionData
    {
        [XmlIgnore]
        public Brush FilterBackColor { get; set; } = Brushes.Transparent;

        [XmlIgnore]
        public Brush FilterForeColor { get; set; } = Brushes.Black;

        public string FilterBackColorString
        {
            get => FilterBackColor.ToString();
            // The string is compared with each listed brush's ToString; one that matches none sets
            // the colour to null.
            set => FilterBackColor = _GetColors.Find(color => color.ToString().Equals(value));
        }

        public string FilterForeColorString
        {
            get => FilterForeColor.ToString();
            set => FilterForeColor = _GetColors.Find(color => color.ToString().Equals(value));
        }

        public FilterColoringConditionData()
        {
        }

        public FilterColoringConditionData(int listno)
            : base(listno)
        {
        }

        private List<Brush> _GetColors => FilterColors.GetColorList();
    }
}
