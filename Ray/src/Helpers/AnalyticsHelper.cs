// Stand-in for the analytics service (not rebuilt): tracks nothing, only honours AppSettings.EnableAnalytics.
using Android.Content;
using Ray.Common;

namespace Ray.Helpers
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// Callers pass fixed labels such as "Home" or "Detalle_nota_{id}"; context is not read.
        /// </summary>
        public static void TrackScreen(Context context, string screenName)
        {
            if (!AppSettings.EnableAnalytics)
                return;
        }
    }
}
