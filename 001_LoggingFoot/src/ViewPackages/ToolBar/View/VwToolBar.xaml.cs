using System.Windows.Controls;

namespace LoggingFoot.ViewPackages.ToolBar.View
{
    /// <summary>
    /// Interaction logic for VwToolBar.xaml
    /// </summary>
    public partial class VwToolBar : Page
    {
        /// <summary>
        /// This is a plain XAML page, and its behaviour comes from bindings in the markup.
        /// </summary>
        public VwToolBar()
        {
            InitializeComponent();
        }
    }
}
