/*
 * Launcher screen that loads the sidebar menu off the main thread into RayApplication.appMenu,
 * loads the saved user and then routes once. A pending push notification opens NewsDetailActivity
 * for type "note" and NewsActivity for a category otherwise; a saved user or the AvoidLogin flag
 * opens MainActivity; else LoginActivity. NoHistory and Finish keep the splash off the back stack.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Ray.Models.Enums;
using Ray.Models.Models.Menu;
using Ray.Services.Api;

namespace Ray
{
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/AppTheme")]
    public class SplashActivity : BaseActivity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            MenuModel sidebarMenu = await Task.Run(() => new MenuService().GetByCategory((int)MenuType.Sidebar));

            // A null menu gives an empty list, and an item without Menu gets NodeId 0 and a null
            // Url.
            RayApplication.appMenu = sidebarMenu?.Items?.Select(x => new AppMenuModel { Title = x.Title, NodeId = x.Menu?.NodeId ?? 0, Url = x.Menu?.Url }).ToList() ?? new List<AppMenuModel>();
            bool userSaved = LoadUserData();

            Intent intent;
            if (IsPushNotificationPending())
            {
                if (Intent.GetStringExtra(Extras.NotificationType.ToString()) == "note")
                {
                    intent = new Intent(this, typeof(NewsDetailActivity));
                    // Forwards the news id, 0 when the extra is missing.
                    intent.PutExtra(Extras.NewsId.ToString(), Intent.GetIntExtra(Extras.NewsId.ToString(), 0));
                }
                else
                {
                    intent = new Intent(this, typeof(NewsActivity));
                    intent.PutExtra(Extras.NewsCategoryName.ToString(), Intent.GetStringExtra(Extras.NewsCategoryName.ToString()));
                }
            }
            else if (userSaved || sharedPreferences.GetKey<bool>(SharedPreferencesKey.AvoidLogin.ToString()))
                intent = new Intent(this, typeof(MainActivity));
            else
                intent = new Intent(this, typeof(LoginActivity));

            StartActivity(intent);
            Finish();
        }
    }
}
