namespace AspxWebSite
{
    public partial class App : System.Windows.Application
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/AspxWebSite;component/App.xaml", System.UriKind.Relative));
        }
    }
}
