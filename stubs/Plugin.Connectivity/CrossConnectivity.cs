// Stand-in for Plugin.Connectivity: reports whether this machine has a network interface that is up.
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        /// <summary>
        /// True when an interface is up; loopback counts, because the app's server may run on this
        /// machine. Linux reports the loopback interface's state as Unknown.
        /// </summary>
        public bool IsConnected =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                || (n.NetworkInterfaceType == NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Unknown));
    }
}
