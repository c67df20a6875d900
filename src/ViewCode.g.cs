namespace AspxWebSite
{
    public partial class ViewCode : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal Microsoft.Phone.Controls.WebBrowser WebBro;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/AspxWebSite;component/ViewCode.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.WebBro = ((Microsoft.Phone.Controls.WebBrowser)(this.FindName("WebBro")));
        }
    }
}
