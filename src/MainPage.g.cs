namespace AspxWebSite
{
    public partial class PanoramaPage1 : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.ListBox CodeListBox;
        internal System.Windows.Controls.TextBlock textBlock1;
        internal System.Windows.Controls.TextBlock textBlock2;
        internal System.Windows.Controls.TextBlock textBlock4;
        internal System.Windows.Controls.TextBlock textBlock5;
        internal System.Windows.Controls.TextBlock textBlock7;
        internal System.Windows.Controls.TextBlock textBlock8;
        internal System.Windows.Controls.TextBlock textBlock9;
        internal System.Windows.Controls.TextBlock txtWeibo;
        internal System.Windows.Controls.TextBlock textBlock11;
        internal System.Windows.Controls.TextBlock textBlock13;
        internal System.Windows.Controls.TextBlock txtTel;
        internal System.Windows.Controls.TextBlock tbAbout51aspx;
        internal System.Windows.Controls.TextBlock txtWeb;
        internal System.Windows.Shapes.Rectangle rectangle1;
        internal Coding4Fun.Phone.Controls.ProgressOverlay progressOverlay;
        internal System.Windows.Controls.TextBlock tbProgress;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/AspxWebSite;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.CodeListBox = ((System.Windows.Controls.ListBox)(this.FindName("CodeListBox")));
            this.textBlock1 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock1")));
            this.textBlock2 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock2")));
            this.textBlock4 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock4")));
            this.textBlock5 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock5")));
            this.textBlock7 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock7")));
            this.textBlock8 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock8")));
            this.textBlock9 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock9")));
            this.txtWeibo = ((System.Windows.Controls.TextBlock)(this.FindName("txtWeibo")));
            this.textBlock11 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock11")));
            this.textBlock13 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock13")));
            this.txtTel = ((System.Windows.Controls.TextBlock)(this.FindName("txtTel")));
            this.tbAbout51aspx = ((System.Windows.Controls.TextBlock)(this.FindName("tbAbout51aspx")));
            this.txtWeb = ((System.Windows.Controls.TextBlock)(this.FindName("txtWeb")));
            this.rectangle1 = ((System.Windows.Shapes.Rectangle)(this.FindName("rectangle1")));
            this.progressOverlay = ((Coding4Fun.Phone.Controls.ProgressOverlay)(this.FindName("progressOverlay")));
            this.tbProgress = ((System.Windows.Controls.TextBlock)(this.FindName("tbProgress")));
        }
    }
}
