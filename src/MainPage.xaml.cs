/*
 * Main panorama page bound to the app-wide CodeViewModel. It starts the feed download when a
 * network is found and hides the progress overlay when the model reports the list loaded. A tapped
 * entry opens the detail page, which gets the entry's list position in the query string. Other
 * taps hand off to the phone's browser and dialer tasks.
 */
using AspxWebSite.Tool;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AspxWebSite
{
    public partial class PanoramaPage1 : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        public PanoramaPage1()
        {
            InitializeComponent();
            this.DataContext = App.CodeModel;
            // BeginInvoke defers the network check and load until after the constructor returns.
            // The handler is attached to the shared model, so each new page instance adds another
            // subscription.
            this.Dispatcher.BeginInvoke(() =>
            {
                if (App.CodeModel.IsNetworkAvailable)
                {
                    App.CodeModel.DataLoaded += CodeModel_DataLoaded;
                    App.CodeModel.LoadData();//每次进入的时候加载数据  
                }
                else
                {
                    // Without a network no load starts here and the overlay stays up; only the
                    // status text changes and turns red.
                    this.tbProgress.Text = "当前网络不可用，请检查～";
                    this.tbProgress.Foreground = new SolidColorBrush(Colors.Red);
                }
            });
            
        }

        void CodeModel_DataLoaded()
        {
            progressOverlay.Hide();
        }
        private string myTask = "taskReload";
        /// <summary>
        /// This starts a second download besides the constructor's, and each completed download
        /// replaces the whole list.
        /// </summary>
        private void PanoramaPage1_Loaded(object sender, RoutedEventArgs e)
        {
            //加载的时候再次刷新，以防系统一开始检测网络的状态失败！
            App.CodeModel.LoadData();
        }
        private void CodeListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedIndex to -1 below raises this event again, and this check makes that
            // pass return at once.
            if (CodeListBox.SelectedIndex == -1)
                return;

            // SelectedIndex matches the item's position in Codes, which ViewCode uses as its
            // index.
            NavigationService.Navigate(new Uri("/ViewCode.xaml?selectedItem=" + CodeListBox.SelectedIndex, UriKind.Relative));
            // 重置所选项目，以防止更改后返回到此页面
            CodeListBox.SelectedIndex = -1;
        }

        private void txtWeibo_Tap(object sender, GestureEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://weibo.com/codesite";
            webBrowserTask.Show();
        }

        private void txtWeb_Tap(object sender, GestureEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.codesite.example";
            webBrowserTask.Show();
        }

        private void txtTel_Tap(object sender, GestureEventArgs e)
        {
            PhoneCallTask task = new PhoneCallTask();
            task.DisplayName = "CodeSite";
            task.PhoneNumber = "4000000000";
            task.Show();
        }
    }
}
