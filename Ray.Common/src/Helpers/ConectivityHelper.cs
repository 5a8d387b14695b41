/*
 * Reports whether the device has a network connection through the Connectivity plugin, disposing
 * the plugin's current instance after each read and assuming a connection where the plugin is
 * unsupported.
 */
using Plugin.Connectivity;

namespace Ray.Common.Helpers
{
    public class ConectivityHelper
    {
        public static bool CheckForInternetConnection()
        {
            if (CrossConnectivity.IsSupported)
            {
                var connectivity = CrossConnectivity.Current;
                try
                {
                    return connectivity.IsConnected;
                }
                finally
                {
                    CrossConnectivity.Dispose();
                }
            }

            return true;
        }
    }
}
