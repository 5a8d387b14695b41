// Stand-in for Xam.Plugin.Connectivity (not served here): asks the machine's network interfaces.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }

    public static class CrossConnectivity
    {
        class Connectivity : IConnectivity
        {
            public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
        }

        static IConnectivity current;

        /// <summary>
        /// This stub is fixed at true, whereas the plugin reports false where it has no
        /// implementation.
        /// </summary>
        public static bool IsSupported => true;

        public static IConnectivity Current => current ??= new Connectivity();

        public static void Dispose() => current = null;
    }
}
