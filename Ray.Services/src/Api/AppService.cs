/*
 * Fetches the minimum app version setting and returns its RequiredAppVersion, or null when the
 * request or parsing fails and no model comes back.
 */
using Ray.Common;
using Ray.Models.Models.App;
using Ray.Models.Models.Theme;

namespace Ray.Services.Api
{
    public class AppService
    {
        public string GetAppVersionRequired()
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.GetMinimumAppVersion;
            var result = new Services().Get<AppVersionModel>(parameters);
            return result?.RequiredAppVersion;
        }
    }
}
