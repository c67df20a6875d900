// Stand-in for the phone's shell: starts the app as the phone does, prints the screen as text and
// takes touches as typed lines: show, select N, tap NAME, back.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using AspxWebSite;
using Coding4Fun.Phone.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Shell
    {
        // On the UI thread: creates App, raises Launching and navigates to the manifest's start page.
        public static App Start()
        {
            var app = new App();
            Service.Launch();
            var manifest = XDocument.Load(typeof(App).Assembly.GetManifestResourceStream("Properties/WMAppManifest.xml"));
            var page = manifest.Descendants().Single(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
            app.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative));
            return app;
        }

        public static void Main()
        {
            var app = Dispatcher.UI.Invoke(Start);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                var words = line.Trim().Split(' ', 2);
                var closing = Dispatcher.UI.Invoke(() => Touch(app, words[0], words.ElementAtOrDefault(1)));
                if (closing) break;
            }
            Dispatcher.UI.Invoke(() => Service.Close());
        }

        private static PhoneApplicationService Service =>
            Application.Current.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().Single();

        // Does one typed touch on the UI thread; true when Back leaves the first page.
        private static bool Touch(App app, string command, string argument)
        {
            var page = app.RootFrame.Children.Single();
            switch (command)
            {
                case "show":
                    Print(page, "");
                    break;
                case "select":
                    var list = Descendants(page).OfType<ListBox>().First();
                    var index = int.Parse(argument);
                    if (index < list.Children.Count) list.SelectedIndex = index;
                    else Console.WriteLine("no item " + argument);
                    break;
                case "tap":
                    // Taps even a collapsed element or one under an overlay, which a finger on the
                    // phone could not reach.
                    if (page.FindName(argument) is UIElement element) element.RaiseTap();
                    else Console.WriteLine("no element " + argument);
                    break;
                case "back":
                    if (!app.RootFrame.CanGoBack) return true;
                    app.RootFrame.GoBack();
                    break;
                default:
                    Console.WriteLine("commands: show, select N, tap NAME, back");
                    break;
            }
            return false;
        }

        private static System.Collections.Generic.IEnumerable<FrameworkElement> Descendants(FrameworkElement element) =>
            element.Children.SelectMany(Descendants).Prepend(element);

        private static void Print(FrameworkElement element, string indent)
        {
            var shown = element switch
            {
                TextBlock text => text.Text + (text.Foreground is System.Windows.Media.SolidColorBrush brush ? " " + brush.Color : ""),
                WebBrowser browser => "Source " + browser.Source,
                ProgressOverlay overlay => overlay.Visibility == Visibility.Visible ? "up" : "hidden",
                ListBox list => "selected " + list.SelectedIndex,
                _ when element.Parent is ListBox list => "item " + list.Children.IndexOf(element),
                _ => null
            };
            if (element.Name != null || shown != null || indent == "")
                Console.WriteLine(indent + element.GetType().Name + " " + element.Name + ": " + shown);
            foreach (var child in element.Children)
                Print(child, indent + "  ");
        }
    }
}
