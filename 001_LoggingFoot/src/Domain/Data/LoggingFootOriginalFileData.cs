/*
 * Groups the visibility filter conditions, the coloring filter conditions and a collection of
 * logging entries into one ADomainData object so they can be passed together. All three are plain
 * settable properties.
 */
using LoggingFoot.Domain.Definitions;
using System.Collections.ObjectModel;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingFootOriginalFileData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public FilterVisibilityConditionFileData VisibilityConditionData
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public FilterColoringConditionFileData ColoringConditionData
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ObservableCollection<LoggingViewData> LoggingViewListSource
        {
            // LoggingViewListSource is an ObservableCollection, which raises change notifications
            // when items are added or removed, so views bound to it see changes made through this
            // reference.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingFootOriginalFileData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="visibilitydata"></param>
        /// <param name="coloringdata"></param>
        /// <param name="loggingdata"></param>
        public LoggingFootOriginalFileData(FilterVisibilityConditionFileData visibilitydata, FilterColoringConditionFileData coloringdata, ObservableCollection<LoggingViewData> loggingdata)
        {
            // The arguments are assigned as given. The parameterless constructor leaves all three
            // properties null, so code reading a default-built instance must check each one before
            // use.
            VisibilityConditionData = visibilitydata;
            ColoringConditionData = coloringdata;
            LoggingViewListSource = loggingdata;
        }
    }
}
