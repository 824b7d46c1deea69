using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace RenroTec.Utils
{
    /// <summary>
    /// Interfaces that are down are not skipped, and Distinct drops an address that several
    /// interfaces report.
    /// </summary>
    public static class MachineInfoUtils
    {
        /// <summary>
        /// This machine's IPv4 addresses as text, loopback included.
        /// </summary>
        public static List<string> GetLocalIP()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(item => item.GetIPProperties().UnicastAddresses)
                .Where(item => item.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(item => item.Address.ToString())
                .Distinct()
                .ToList();
        }
    }
}
