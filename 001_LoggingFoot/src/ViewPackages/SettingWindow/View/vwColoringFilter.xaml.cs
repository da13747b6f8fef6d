/*
 * Code-behind for a WPF Page whose constructor only loads the page's XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using LoggingFoot.ViewPackages.Base;
using LoggingFoot.ViewPackages.SettingWindow.ViewModel;


namespace LoggingFoot.ViewPackages.SettingWindow.View
{
    public partial class VwColoringFilter : Page
    {
        public VwColoringFilter()
        {
            InitializeComponent();
        }
    }
}
