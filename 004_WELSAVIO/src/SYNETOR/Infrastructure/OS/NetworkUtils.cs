using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace SYNETOR.Infrastructure.OS
{
    public class NetworkUtils
    {
        /// <summary>
        /// The IPv4 address of the first working network card other than loopback; "127.0.0.1"
        /// when there is none.
        /// </summary>
        public static string GetIPv4()
        {
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up &&
                            n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return address?.ToString() ?? "127.0.0.1";
        }
    }
}
