/*
 * Preferences screen with a push-notification switch and one checkbox per menu section. The switch
 * starts from the saved flag, and each change updates the OneSignal subscription before saving the
 * flag. Subscribed topics live in one list loaded from JSON in preferences; every checkbox change
 * edits that list and calls SaveTopics, which writes the whole list back as JSON and then sends
 * it, with the OneSignal user id and app id, to the segment service off the main thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Com.OneSignal;
using Newtonsoft.Json;
using Ray.Common;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.Notifications;
using Ray.Services.Api;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PreferencesActivity : BaseActivity
    {
        List<string> topics;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_preferences);
            SetupActionbar(true, GetString(Resource.String.preferences));
            AnalyticsHelper.TrackScreen(this, "Preferencias");

            var swPush = FindViewById<Switch>(Resource.Id.swPush);
            swPush.Checked = sharedPreferences.GetKey<bool>(SharedPreferencesKey.IsPushNotificationEnabled.ToString());
            swPush.CheckedChange += delegate
            {
                OneSignal.Current.SetSubscription(swPush.Checked);
                sharedPreferences.SaveKey(SharedPreferencesKey.IsPushNotificationEnabled.ToString(), swPush.Checked);
            };

            var json = sharedPreferences.GetKey<string>(SharedPreferencesKey.SubscriptedCategories.ToString());
            // A missing or empty entry starts an empty topic list.
            topics = string.IsNullOrEmpty(json) ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(json);

            var laySections = FindViewById<LinearLayout>(Resource.Id.laySections);
            // Sections skip the home node and entries whose URL contains "http"; a null URL counts
            // as empty.
            foreach (var item in RayApplication.appMenu.Where(m => m.NodeId != AppSettings.HomeId && !(m.Url ?? "").Contains("http")))
            {
                // Topics are lowercased, accent-free titles, e.g. "Economía" becomes "economia".
                var topic = item.Title.ToLower().RemoveDiacritics();
                var chkSection = new CheckBox(this);
                chkSection.Text = item.Title;
                chkSection.Checked = topics.Contains(topic);
                chkSection.CheckedChange += delegate
                {
                    // Removing first, then adding only when checked, keeps each topic in the list
                    // at most once; Remove on a missing topic just returns false.
                    topics.Remove(topic);
                    if (chkSection.Checked)
                        topics.Add(topic);
                    SaveTopics();
                };
                laySections.AddView(chkSection);
            }
            HideLoading();
        }

        async void SaveTopics()
        {
            sharedPreferences.SaveKey(SharedPreferencesKey.SubscriptedCategories.ToString(), JsonConvert.SerializeObject(topics));
            var segment = new SegmentModel
            {
                UserId = ((RayApplication)Application).OneSignalUserId,
                AppId = AppSettings.OneSignalAppId,
                Topics = topics
            };
            await Task.Run(() => new SendService().SetSegments(segment));
        }
    }
}
