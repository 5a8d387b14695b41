/*
 * Shows the home news list. LoadNews asks RayApplication to fill its news collection with category
 * 0, offset 0 and AppSettings.NewsTakeNumber items. It then binds a NewsAdapter without load-more
 * to the application's news list. Pull-to-refresh reloads the list after a short delay.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Exception = Java.Lang.Exception;
using Ray.Models.Models.Menu;
using Ray.Common;
using Ray.Helpers;
using Ray.Services.Api;
using Ray.Adapters;
using Ray.Models.Enums;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : BaseActivity
    {
        AndroidX.RecyclerView.Widget.RecyclerView newsRecyclerView;
        AndroidX.RecyclerView.Widget.LinearLayoutManager layoutManager;
        NewsAdapter newsAdapter;
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.news);


            SetupActionbar();
            AnalyticsHelper.TrackScreen(this, "Home");

            newsRecyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.newsRecyclerView);
            swipeLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.swipe_container);
            // The layout manager is attached here, and LoadNews later supplies the adapter.
            layoutManager = new LinearLayoutManager(this);
            newsRecyclerView.SetLayoutManager(layoutManager);
            LoadNews();

            swipeLayout.Refresh += delegate
            {
                // The reload starts 500 ms after the pull. The refresh spinner stays visible until
                // LoadNews sets Refreshing to false.
                new Handler().PostDelayed(() =>
                {
                    LoadNews();
                }, 500);
            };
        }

        /// <summary>
        /// Because this is async void, OnCreate does not wait for it. The list stays empty until
        /// the fetch completes.
        /// </summary>
        async void LoadNews()
        {
            ((RayApplication)Application).SetNews();
            await ((RayApplication)Application).SetNewsByCategory(0, 0, AppSettings.NewsTakeNumber, string.Empty);

            // Each load builds a new adapter over the application's news list and replaces the old
            // one instead of updating it.
            newsAdapter = new NewsAdapter(((RayApplication)Application).news, this, this, new Models.Models.News.NewsAdapterProperties { WithLoadMore = false });
            newsRecyclerView.SetAdapter(newsAdapter);
            swipeLayout.Refreshing = false;
        }

        protected override void OnResume()
        {
            // Clears any loading indicator left over from the screen that opened this one.
            HideLoading();

            base.OnResume();
        }
    }
}
