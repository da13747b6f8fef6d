/*
 * Holds the background and border brushes for the selected logging row and makes them storable as
 * text. Both Brush properties are excluded from XML serialization. Their string counterparts write
 * Brush.ToString(). When read back, they pick the brush from SelectedColors.GetColorList() whose
 * ToString() matches the stored text.
 */
using LoggingFoot.Domain.Definitions;
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Serialization;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingViewSelectedColorData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public Brush BackgroundColor
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public Brush BorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string BackgroundColorString
        {
            get
            {
                // The getter calls ToString on the brush, so BackgroundColor must be set before
                // this string is read.
                return BackgroundColor.ToString();
            }
            set
            {
                // List.Find returns null when no brush matches, so a string that no listed brush
                // produces sets BackgroundColor to null.
                BackgroundColor = _GetColors.Find(color => color.ToString().Equals(value));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string BorderColorString
        {
            get
            {
                return BorderColor.ToString();
            }
            set
            {
                // BorderColor follows the same matching rule, and an unmatched string sets it to
                // null in the same way.
                BorderColor = _GetColors.Find(color => color.ToString().Equals(value));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingViewSelectedColorData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="back"></param>
        /// <param name="border"></param>
        public LoggingViewSelectedColorData (Brush back, Brush border)
        {
            BackgroundColor = back;
            BorderColor = border;
        }

        /// <summary>
        /// 
        /// </summary>
        private List<Brush> _GetColors
        {
            get
            {
                // Each read calls SelectedColors.GetColorList() again rather than keeping a cached
                // list, so every string assignment fetches the list anew.
                return SelectedColors.GetColorList();
            }
        }
    }
}
