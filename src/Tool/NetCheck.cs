/*
 * Reports whether the phone has a usable network by classifying the current network interface
 * type. The listed wired, wireless, DSL, ISDN and mobile broadband types count as connected. None,
 * Unknown, Loopback and any type not named in either group fall to the default and give false.
 */
using Microsoft.Phone.Net.NetworkInformation;

namespace AspxWebSite.Tool
{
    public class NetCheck
    {
        public static bool IsAvailable()
        {
            var isNetAvailable = false;
            // The type is read once per call, so the result is a snapshot that does not change if
            // the connection changes later.
            switch (NetworkInterface.NetworkInterfaceType)
            { 
                case NetworkInterfaceType.None:
                case NetworkInterfaceType.Unknown:
                case NetworkInterfaceType.Loopback:
                default:
                    isNetAvailable = false;break;
                case NetworkInterfaceType.Ethernet :
                case NetworkInterfaceType.TokenRing:
                case NetworkInterfaceType.Fddi:
                case NetworkInterfaceType.PrimaryIsdn:
                case NetworkInterfaceType.Ppp:
                case NetworkInterfaceType.Ethernet3Megabit:
                case NetworkInterfaceType.Slip:
                case NetworkInterfaceType.GenericModem:
                case NetworkInterfaceType.FastEthernetT:
                case NetworkInterfaceType.Isdn:
                case NetworkInterfaceType.FastEthernetFx:
                // For example, on Wi-Fi the type is Wireless80211 and the method returns true;
                // MobileBroadbandGsm or MobileBroadbandCdma on a cellular link also return true.
                case NetworkInterfaceType.Wireless80211://Wi-Fi
                case NetworkInterfaceType.RateAdaptDsl:
                case NetworkInterfaceType.VeryHighSpeedDsl:
                case NetworkInterfaceType.IPOverAtm:
                case NetworkInterfaceType.GigabitEthernet:
                case NetworkInterfaceType.Tunnel:
                case NetworkInterfaceType.HighPerformanceSerialBus:
                case NetworkInterfaceType.MobileBroadbandGsm://Mobile
                case NetworkInterfaceType.MobileBroadbandCdma:
                    isNetAvailable = true;break;

            }
            return isNetAvailable;
        }
    }
}
