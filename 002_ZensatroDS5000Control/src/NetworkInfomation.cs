using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// PC側ネットワークの情報
    /// </summary>
    internal class NetworkInfomation
    {
        /// <summary>IPv6リンクローカルアドレス(スコープ付き、例 "fe80::1%2")</summary>
        public string IpAddress { get; private set; }

        /// <summary>
        /// The units answer on the IPv6 link, so every link-local address of an interface that is
        /// up is a place to search from.
        /// </summary>
        public static List<NetworkInfomation> GetNetworkInfomationList()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(network => network.OperationalStatus == OperationalStatus.Up)
                .SelectMany(network => network.GetIPProperties().UnicastAddresses)
                .Where(ip => ip.Address.IsIPv6LinkLocal)
                .Select(ip => new NetworkInfomation { IpAddress = ip.Address.ToString() })
                .ToList();
        }
    }
}
