/*
 * Carries the minimum app version string the service requires.
 */
namespace Ray.Models.Models.App
{
    public class AppVersionModel
    {
		public string RequiredAppVersion { get; set; }
    }
}
