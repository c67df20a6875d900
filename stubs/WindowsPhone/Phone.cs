// Stand-in for the Windows Phone 7.1 SDK (Microsoft.Phone.*, System.Windows.Navigation) and for
// Coding4Fun.Phone.Controls' ProgressOverlay: only what src/ calls or its XAML names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<(Uri Source, PhoneApplicationPage Page)> history = new();

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack => history.Count > 1;

        // Makes the page of the XAML at source's path in the app's assembly (its x:Class) and shows it.
        public bool Navigate(Uri source)
        {
            // Builds and shows the page and raises Navigated before returning, where Silverlight's
            // frame navigates asynchronously and raises Navigated later.
            var assembly = Application.Current.GetType().Assembly;
            var xaml = XamlReader.Read(assembly, source.OriginalString.Split('?')[0].TrimStart('/'));
            if (xaml == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs { Uri = source });
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(xaml.Attribute(XamlReader.X + "Class").Value));
            history.Push((source, page));
            Show(source, page);
            return true;
        }

        public void GoBack()
        {
            history.Pop();
            Show(history.Peek().Source, history.Peek().Page);
        }

        private void Show(Uri source, PhoneApplicationPage page)
        {
            var query = source.OriginalString.Split('?').Skip(1).SelectMany(q => q.Split('&')).Select(pair => pair.Split('=', 2));
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext
            {
                QueryString = query.ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => Uri.UnescapeDataString(pair.ElementAtOrDefault(1) ?? ""))
            };
            Children.Clear();
            Add(page);
            var args = new NavigationEventArgs { Uri = source, Content = page };
            Navigated?.Invoke(this, args);
            page.OnNavigatedTo(args);
            page.RaiseLoaded();
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class WebBrowser : FrameworkElement
    {
        /// <summary>
        /// Setting Source only stores the address here, where the phone's WebBrowser loads and
        /// shows that page.
        /// </summary>
        public Uri Source { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public Uri Uri { get; init; }
        public object Content { get; init; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public Uri Uri { get; init; }
        public bool Handled { get; set; }
    }

    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source) => frame.Navigate(source);

        public void GoBack() => frame.GoBack();
    }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; init; }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;
        /// <summary>
        /// Activated and Deactivated are never raised here, where the phone raises them when the
        /// app is resumed and when it is left.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        // The shell's calls: the app started from Start, and closed by Back on its first page.
        public void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());

        public void Close() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class LaunchingEventArgs : EventArgs { }

    public class ActivatedEventArgs : EventArgs { }

    public class DeactivatedEventArgs : EventArgs { }

    public class ClosingEventArgs : EventArgs { }
}

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public string URL { get; set; }

        /// <summary>
        /// Prints the address instead of opening the phone's browser.
        /// </summary>
        public void Show() => Console.WriteLine("[browser] " + URL);
    }

    public class PhoneCallTask
    {
        public string DisplayName { get; set; }
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Prints the name and number instead of asking the user to place the call.
        /// </summary>
        public void Show() => Console.WriteLine("[call] " + DisplayName + " " + PhoneNumber);
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        None, Unknown, Loopback, Ethernet, TokenRing, Fddi, PrimaryIsdn, Ppp, Ethernet3Megabit, Slip,
        GenericModem, FastEthernetT, Isdn, FastEthernetFx, Wireless80211, RateAdaptDsl, VeryHighSpeedDsl,
        IPOverAtm, GigabitEthernet, Tunnel, HighPerformanceSerialBus, MobileBroadbandGsm, MobileBroadbandCdma
    }

    public static class NetworkInterface
    {
        // The phone's setting PHONE_NETWORK names the type (None is flight mode); without it, the type
        // of this machine's first interface that is up and not loopback, by the phone's name for it.
        public static NetworkInterfaceType NetworkInterfaceType
        {
            get
            {
                var name = Environment.GetEnvironmentVariable("PHONE_NETWORK")
                    ?? System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                        .FirstOrDefault(n => n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up
                            && n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                        ?.NetworkInterfaceType.ToString()
                    ?? "None";
                return Enum.TryParse(name, out NetworkInterfaceType type) ? type : NetworkInterfaceType.Unknown;
            }
        }
    }
}

namespace Coding4Fun.Phone.Controls
{
    // Shows its content until Hide().
    public class ProgressOverlay : FrameworkElement
    {
        public void Hide() => Visibility = Visibility.Collapsed;
    }
}
