using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.ViewPackages.Base
{
    /// <summary>
    /// Base of the rows of the filter condition grids (visibility, coloring, advanced search).
    /// Every field notifies its change, so edits made in code reach the grid and edits in the
    /// grid reach the row.
    /// </summary>
    public abstract class AFilterConditionBindData : BindingBase, IFilterConditionData
    {
        #region Fields...

        /// <summary>
        /// Category choices shared by the rows of every grid. The view models write a category
        /// update to a throwaway row only, so the storage must be common to all rows.
        /// </summary>
        private static List<string> _filterCategories = new List<string>();

        private int _listNo;
        private bool _filterEnable;
        private string _filterHostName;
        private string _filterProcessName;
        private string _filterProcessId;
        private string _filterFromYear;
        private string _filterFromMonth;
        private string _filterFromDay;
        private string _filterFromHour;
        private string _filterFromMinutes;
        private string _filterFromSecond;
        private string _filterToYear;
        private string _filterToMonth;
        private string _filterToDay;
        private string _filterToHour;
        private string _filterToMinutes;
        private string _filterToSecond;
        private string _filterPath;
        private string _filterCategory;
        private string _filterSeverity;
        private string _filterMessage;

        #endregion Fields...

        #region Bindable properties...

        public int ListNo { get => _listNo; set => _SetValue(ref _listNo, value); }

        public bool FilterEnable { get => _filterEnable; set => _SetValue(ref _filterEnable, value); }

        public string FilterHostName { get => _filterHostName; set => _SetValue(ref _filterHostName, value); }

        public string FilterProcessName { get => _filterProcessName; set => _SetValue(ref _filterProcessName, value); }

        public string FilterProcessId { get => _filterProcessId; set => _SetValue(ref _filterProcessId, value); }

        public string FilterFromYear { get => _filterFromYear; set => _SetValue(ref _filterFromYear, value); }

        public string FilterFromMonth { get => _filterFromMonth; set => _SetValue(ref _filterFromMonth, value); }

        public string FilterFromDay { get => _filterFromDay; set => _SetValue(ref _filterFromDay, value); }

        public string FilterFromHour { get => _filterFromHour; set => _SetValue(ref _filterFromHour, value); }

        public string FilterFromMinutes { get => _filterFromMinutes; set => _SetValue(ref _filterFromMinutes, value); }

        public string FilterFromSecond { get => _filterFromSecond; set => _SetValue(ref _filterFromSecond, value); }

        public string FilterToYear { get => _filterToYear; set => _SetValue(ref _filterToYear, value); }

        public string FilterToMonth { get => _filterToMonth; set => _SetValue(ref _filterToMonth, value); }

        public string FilterToDay { get => _filterToDay; set => _SetValue(ref _filterToDay, value); }

        public string FilterToHour { get => _filterToHour; set => _SetValue(ref _filterToHour, value); }

        public string FilterToMinutes { get => _filterToMinutes; set => _SetValue(ref _filterToMinutes, value); }

        public string FilterToSecond { get => _filterToSecond; set => _SetValue(ref _filterToSecond, value); }

        public string FilterPath { get => _filterPath; set => _SetValue(ref _filterPath, value); }

        /// <summary>
        /// "NON" は指定なし
        /// </summary>
        public string FilterCategory { get => _filterCategory; set => _SetValue(ref _filterCategory, value); }

        /// <summary>
        /// Setting it on any row replaces the choices of all rows; rows already bound see the new
        /// list when they bind again.
        /// </summary>
        public List<string> FilterCategories { get => _filterCategories; set => _SetValue(ref _filterCategories, value); }

        /// <summary>
        /// "NON" は指定なし
        /// </summary>
        public string FilterSeverity { get => _filterSeverity; set => _SetValue(ref _filterSeverity, value); }

        public List<string> FilterSeverities => SharedDefinition.GetLoggingSeverity();

        public string FilterMessage { get => _filterMessage; set => _SetValue(ref _filterMessage, value); }

        #endregion Bindable properties...

        #region Constructors...

        protected AFilterConditionBindData()
        {
        }

        protected AFilterConditionBindData(IFilterConditionData src)
        {
            SetData(src);
        }

        #endregion Constructors...

        #region Public methods...

        /// <summary>
        /// Copies every settable field of the IFilterConditionData source into this row, and the
        /// two colours when both sides have them, each with its notification.
        /// </summary>
        public void SetData<TYPE>(TYPE data)
        {
            AFilterConditionData.CopyCondition((IFilterConditionData)data, this);
        }

        #endregion Public methods...

        #region Protected methods...

        protected void _SetValue<TYPE>(ref TYPE field, TYPE value, [CallerMemberName] string property = null)
        {
            field = value;
            _OnPropertyChanged(property);
        }

        #endregion Protected methods...
    }
}
