/*
 * Numbered keys 0 to 6 for user data, login, city, push-notification, initialization and
 * subscribed-category settings.
 */
namespace Ray.Models.Enums
{
    public enum SharedPreferencesKey
    {
        UserData = 0,

        AvoidLogin = 1,

        DefaultCity = 2,

        LoginType = 3,

        IsPushNotificationEnabled = 4,

		AppAlreadyInitialized = 5,

        SubscriptedCategories = 6
    }
}
