using System.Windows.Controls;
using LoggingFoot.ViewPackages.SearchWindow.ViewModel;

namespace LoggingFoot.ViewPackages.SearchWindow.View
{
    /// <summary>
    /// Content of one search-result tab. Its view model adds the result ListView to Children; a
    /// Grid with a single cell lets that ListView fill the whole tab.
    /// </summary>
    public class VwSearchResultTabItem : Grid
    {
        /// <summary>
        /// 検索ペインのペイン番号
        /// </summary>
        public int PaneNo { get; private set; }

        /// <summary>
        /// The cells bind by path from the view model, so it becomes the DataContext here.
        /// </summary>
        /// <param name="vm">このタブのビューモデル</param>
        /// <param name="paneNo">検索ペインのペイン番号</param>
        public VwSearchResultTabItem(VmSearchResultTabItem vm, int paneNo)
        {
            DataContext = vm;
            PaneNo = paneNo;
        }
    }
}
