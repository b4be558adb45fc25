using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DS5000LibraryForRemoteApp
{
    public class IPHelper
    {
        /// <summary>
        /// Walks interfaces in the order the OS returns them, keeps Ethernet ones that are Up,
        /// flattens their IPv4 unicast addresses and takes the first; returns null when none
        /// exists, e.g. on a machine with only Wi-Fi or only IPv6.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            var host = NetworkInterface.GetAllNetworkInterfaces()
                .Where(item =>
                    item.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
                    item.OperationalStatus == OperationalStatus.Up)
                .SelectMany(item => item.GetIPProperties().UnicastAddresses
                    .Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork))
                .FirstOrDefault();
            return host?.Address?.ToString();
        }

        public const string LocalIPAddress = "127.0.0.1";
        public const string LocalHostName = "localhost";
        public const string LocaURLFormat = "http://{0}:{1}/";
        /// <summary>
        /// Here {0} takes the port and {1} the IP address, the reverse of LocaURLFormat.
        /// </summary>
        public const string URLBindingFormatWithIP = "http/*:{0}:{1}";
        public const string URLBindingFormatWithoutIP = "http/*:{0}:";
        public const ushort PortTCP = 51111;
        public  const ushort PortWeb = 45999;
        public const ushort PortWebHttps = 5001;
        public const ushort PortWebSignalR = 46999;
        /// <summary>Path of the relay server's hub, appended to GetUrlHostWebSignalR.</summary>
        public const string SignalRHubPath = "RelayServerHub";
        public const ushort PortWebApiService = 47999;

        public static string GetUrlHostWeb(bool usingIP = false, int portNo = PortWeb)
        {
            if (usingIP)
            {
                return string.Format(LocaURLFormat, GetLocalIPAddress(), portNo);
            }
            return string.Format(LocaURLFormat, LocalHostName, portNo);
        }

        public static string GetUrlBinding(bool usingIP = false, int portNo = PortWeb)
        {
            if (usingIP)
            {
                return string.Format(URLBindingFormatWithIP, portNo, GetLocalIPAddress());
            }
            return string.Format(URLBindingFormatWithoutIP, portNo);
        }

        public static string GetUrlHostWebSignalR( int portNo = PortWebSignalR)
        {

            return string.Format(LocaURLFormat, LocalHostName, portNo);
        }

        public static string GetUrlSignalRBinding(bool usingIP = false, int portNo = PortWebSignalR)
        {
            if (usingIP)
            {
                return string.Format(URLBindingFormatWithIP, portNo, GetLocalIPAddress());
            }
            return string.Format(URLBindingFormatWithoutIP, portNo);
        }

        /// <summary>
        /// Same logic as GetUrlHostWeb, but defaulting to port 47999.
        /// </summary>
        public static string GetUrlHostWebApiService(bool usingIP = false, int portNo = PortWebApiService)
        {
            if (usingIP)
            {
                return string.Format(LocaURLFormat, GetLocalIPAddress(), portNo);
            }
            return string.Format(LocaURLFormat, LocalHostName, portNo);
        }

        public static string GetUrlApiServiceBinding(bool usingIP = false, int portNo = PortWebApiService)
        {
            if (usingIP)
            {
                return string.Format(URLBindingFormatWithIP, portNo, GetLocalIPAddress());
            }
            return string.Format(URLBindingFormatWithoutIP, portNo);
        }
    }
}
