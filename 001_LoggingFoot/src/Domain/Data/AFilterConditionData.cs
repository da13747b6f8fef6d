/*
 * Holds the fields shared by one filter condition row (enable flag, host, process, from/to
 * date-time parts, path, category, severity, message) for visibility, colouring and advanced
 * search conditions. The stored values are auto-properties that are written to XML. The category
 * and severity choice lists are computed on each read and kept out of the XML. SetData and
 * CopyCondition copy values by reflection over IFilterConditionData, so an interface property with
 * a setter is copied without changes here. The two colours are matched by name instead.
 * GetAvailable reports whether any condition is filled in.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// フィルタ条件(表示・着色・高度検索)の基底クラス
    /// </summary>
    public abstract class AFilterConditionData : ADomainData, IFilterConditionData
    {
        public int ListNo { get; set; }

        public bool FilterEnable { get; set; }

        public string FilterHostName { get; set; }

        public string FilterProcessName { get; set; }

        public string FilterProcessId { get; set; }

        public string FilterFromYear { get; set; }

        public string FilterFromMonth { get; set; }

        public string FilterFromDay { get; set; }

        public string FilterFromHour { get; set; }

        public string FilterFromMinutes { get; set; }

        public string FilterFromSecond { get; set; }

        public string FilterToYear { get; set; }

        public string FilterToMonth { get; set; }

        public string FilterToDay { get; set; }

        public string FilterToHour { get; set; }

        public string FilterToMinutes { get; set; }

        public string FilterToSecond { get; set; }

        public string FilterPath { get; set; }

        /// <summary>
        /// "NON" は指定なし
        /// </summary>
        public string FilterCategory { get; set; }

        /// <summary>
        /// Not stored: each read asks SharedDefinition again, and XmlIgnore keeps the list out of
        /// the saved file.
        /// </summary>
        [XmlIgnore]
        public List<string> FilterCategories => SharedDefinition.GetLoggingCategory();

        /// <summary>
        /// "NON" は指定なし
        /// </summary>
        public string FilterSeverity { get; set; }

        [XmlIgnore]
        public List<string> FilterSeverities => SharedDefinition.GetLoggingSeverity();

        public string FilterMessage { get; set; }

        /// <summary>
        /// Leaves category and severity null rather than the NON marker; GetAvailable treats null
        /// the same as NON.
        /// </summary>
        protected AFilterConditionData()
        {
        }

        /// <summary>
        /// A new row starts with category and severity set to the NON marker, meaning nothing is
        /// selected.
        /// </summary>
        protected AFilterConditionData(int listno)
        {
            ListNo = listno;
            FilterCategory = ConstDefinitions.LOGGING_CATEGORY_NON;
            FilterSeverity = ConstDefinitions.LOGGING_SEVERITY_NON;
        }

        /// <summary>
        /// IFilterConditionData の各項目(両者にあれば色も)をコピーする
        /// </summary>
        public void SetData<TYPE>(TYPE data)
        {
            // A source that is not an IFilterConditionData, null included, is ignored and this row
            // stays unchanged.
            IFilterConditionData src = data as IFilterConditionData;
            if (src != null)
            {
                CopyCondition(src, this);
            }
        }

        /// <summary>
        /// IFilterConditionData の各項目と、両者にあれば背景色・文字色を src から dst へコピーする
        /// (ドメインデータとフィルタ一覧の行の間で共用)
        /// </summary>
        internal static void CopyCondition(IFilterConditionData src, IFilterConditionData dst)
        {
            // Only members declared on the interface are walked, and getter-only ones are skipped
            // by CanWrite.
            foreach (PropertyInfo prop in typeof(IFilterConditionData).GetProperties())
            {
                if (prop.CanWrite)
                {
                    prop.SetValue(dst, prop.GetValue(src));
                }
            }
            // The colours are not on the interface, so they are looked up by name on the runtime
            // types; copying from a visibility condition leaves a colouring row's colours
            // untouched.
            foreach (string name in new string[] { "FilterBackColor", "FilterForeColor" })
            {
                PropertyInfo srcprop = src.GetType().GetProperty(name);
                PropertyInfo dstprop = dst.GetType().GetProperty(name);
                if (srcprop != null && dstprop != null)
                {
                    dstprop.SetValue(dst, srcprop.GetValue(src));
                }
            }
        }

        /// <summary>
        /// 条件が一つでも指定されているか
        /// </summary>
        public bool GetAvailable()
        {
            // Any non-empty text counts as a condition, even whitespace only.
            string[] texts =
            {
                FilterHostName, FilterProcessName, FilterProcessId,
                FilterFromYear, FilterFromMonth, FilterFromDay, FilterFromHour, FilterFromMinutes, FilterFromSecond,
                FilterToYear, FilterToMonth, FilterToDay, FilterToHour, FilterToMinutes, FilterToSecond,
                FilterPath, FilterMessage,
            };
            foreach (string text in texts)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    return true;
                }
            }
            // Example: all texts empty, category "NON" and severity null gives false; changing the
            // category to any other value gives true.
            return (!string.IsNullOrEmpty(FilterCategory) && !FilterCategory.Equals(ConstDefinitions.LOGGING_CATEGORY_NON))
                || (!string.IsNullOrEmpty(FilterSeverity) && !FilterSeverity.Equals(ConstDefinitions.LOGGING_SEVERITY_NON));
        }
    }
}
