/*
 * Defines two fixed palettes of WPF brushes, FilterColors and SelectedColors. Each palette is a
 * set of static properties that return predefined Brushes members, and each has a GetColorList
 * method that gathers its class's public properties by reflection into a new list. Both palettes
 * hold 24 brushes, start with a transparent NON entry and end with WHITE and BLACK. GetProperties
 * does not guarantee declaration order, so code should not rely on a list position matching a
 * property's position in the source.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace LoggingFoot.Domain.Definitions
{
    /// <summary>
    /// FilterColors is not a static class, but it declares no instance members, so GetColorList
    /// only ever reads static properties.
    /// </summary>
    public class FilterColors
    {
        /// <summary>
        /// Each getter returns the shared predefined brush from Brushes, not a new one. Those
        /// brushes are frozen, so callers cannot change their colour.
        /// </summary>
        public static System.Windows.Media.Brush NON { get => Brushes.Transparent; } // 無色
        public static System.Windows.Media.Brush RED { get => Brushes.Red; }
        public static System.Windows.Media.Brush GREEN { get => Brushes.Green; }
        public static System.Windows.Media.Brush BLUE { get => Brushes.Blue; }
        public static System.Windows.Media.Brush MAGENTA { get => Brushes.Magenta; }
        public static System.Windows.Media.Brush LIME { get => Brushes.Lime; }
        public static System.Windows.Media.Brush AQUA { get => Brushes.Aqua; }
        public static System.Windows.Media.Brush YELLOW { get => Brushes.Yellow; }
        public static System.Windows.Media.Brush DEEPPINK { get => Brushes.DeepPink; }
        public static System.Windows.Media.Brush MEDIUMBLUE { get => Brushes.MediumBlue; }
        public static System.Windows.Media.Brush ORANGERED { get => Brushes.OrangeRed; }
        public static System.Windows.Media.Brush LAWNGREEN { get => Brushes.LawnGreen; }
        public static System.Windows.Media.Brush TEAL { get => Brushes.Teal; }
        public static System.Windows.Media.Brush FIREBRICK { get => Brushes.Firebrick; }
        public static System.Windows.Media.Brush DARKGREEN { get => Brushes.DarkGreen; }
        public static System.Windows.Media.Brush NAVY { get => Brushes.Navy; }
        public static System.Windows.Media.Brush MEDIUMVIOLETRED { get => Brushes.MediumVioletRed; }
        public static System.Windows.Media.Brush LIGHTSEAGREEN { get => Brushes.LightSeaGreen; }
        public static System.Windows.Media.Brush STEELBLUE { get => Brushes.SteelBlue; }
        public static System.Windows.Media.Brush DIMGRAY { get => Brushes.DimGray; }
        public static System.Windows.Media.Brush DARKGRAY { get => Brushes.DarkGray; }
        public static System.Windows.Media.Brush GAINSBOROY { get => Brushes.Gainsboro; }
        public static System.Windows.Media.Brush WHITE { get => Brushes.White; }
        public static System.Windows.Media.Brush BLACK { get => Brushes.Black; }

        /// <summary>
        /// GetProperties with no binding flags returns public static and instance properties. Every
        /// brush property above, and any public property added later, therefore lands in the list,
        /// and a property whose value is not a Brush is added as null because of the as cast.
        /// </summary>
        public static List<Brush> GetColorList()
        {
            PropertyInfo[] propInfos = typeof(FilterColors).GetProperties();
            List<Brush> list = new List<Brush>();

            Array.ForEach<PropertyInfo>(propInfos, prop =>
            {
                // GetValue ignores the Type passed as the target because every property here is
                // static. An instance property would make this call throw.
                list.Add(prop.GetValue(typeof(FilterColors)) as Brush);
            });

            return list;
        }
    }

    /// <summary>
    /// SelectedColors has the same layout as FilterColors: 24 brushes, NON first, WHITE and BLACK
    /// last, and the same reflection-based GetColorList.
    /// </summary>
    public static class SelectedColors
    {
        public static System.Windows.Media.Brush NON { get => Brushes.Transparent; } // 無色
        public static System.Windows.Media.Brush CRIMSON { get => Brushes.Crimson; }
        public static System.Windows.Media.Brush SEAGREEN { get => Brushes.SeaGreen; }
        public static System.Windows.Media.Brush DEEPSKYBLUE { get => Brushes.DeepSkyBlue; }
        public static System.Windows.Media.Brush ORCHID { get => Brushes.Orchid; }
        public static System.Windows.Media.Brush GOLD { get => Brushes.Gold; }
        public static System.Windows.Media.Brush DARKTURQOISE { get => Brushes.DarkTurquoise; }
        public static System.Windows.Media.Brush HOTPINK { get => Brushes.HotPink; }
        public static System.Windows.Media.Brush AQUAMARINE { get => Brushes.Aquamarine; }
        public static System.Windows.Media.Brush DODGERBLUE { get => Brushes.DodgerBlue; }
        public static System.Windows.Media.Brush NAVAJOWHITE { get => Brushes.NavajoWhite; }
        public static System.Windows.Media.Brush PALEGOLDENROD { get => Brushes.PaleGoldenrod; }
        public static System.Windows.Media.Brush PALETURQUOISE { get => Brushes.PaleTurquoise; }
        public static System.Windows.Media.Brush TAN { get => Brushes.Tan; }
        public static System.Windows.Media.Brush OLIVE { get => Brushes.Olive; }
        public static System.Windows.Media.Brush LIGHTYELLOW { get => Brushes.LightYellow; }
        public static System.Windows.Media.Brush VIOLET { get => Brushes.Violet; }
        public static System.Windows.Media.Brush DARKOLIVEGREEN { get => Brushes.DarkOliveGreen; }
        public static System.Windows.Media.Brush DARKBLUE { get => Brushes.DarkBlue; }
        public static System.Windows.Media.Brush GRAY { get => Brushes.Gray; }
        public static System.Windows.Media.Brush SILVER { get => Brushes.Silver; }
        public static System.Windows.Media.Brush WHITESMOKE { get => Brushes.WhiteSmoke; }
        public static System.Windows.Media.Brush WHITE { get => Brushes.White; }
        public static System.Windows.Media.Brush BLACK { get => Brushes.Black; }

        /// <summary>
        /// A new list is built on each call, so callers may reorder or trim the result without
        /// affecting later calls.
        /// </summary>
        public static List<Brush> GetColorList()
        {
            PropertyInfo[] propInfos = typeof(SelectedColors).GetProperties();
            List<Brush> list = new List<Brush>();

            Array.ForEach<PropertyInfo>(propInfos, prop =>
            {
                list.Add(prop.GetValue(typeof(SelectedColors)) as Brush);
            });

            return list;
        }
    }

}
