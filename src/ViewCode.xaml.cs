/*
 * Detail page for one article. On navigation it takes the selectedItem query value as a zero-based
 * index into App.CodeModel.Codes and makes that item the page's DataContext.
 */
using AspxWebSite.Tool;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace AspxWebSite
{
    public partial class ViewCode : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        public ViewCode()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // 导航到页面时按 NavigationContext.QueryString 中所提供的键/值对设置页面的 DataContext
            string selectedItem;
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // A non-numeric value makes int.Parse throw, and an index past the end of a list
                // that has since been reloaded throws ArgumentOutOfRangeException.
                int index = int.Parse(selectedItem);
                DataContext = App.CodeModel.Codes[index];
            }
        }
    }
}
