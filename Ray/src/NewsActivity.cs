/*
 * Lists the news of one category named by the Intent extras. It reads the items from
 * RayApplication.categoryNews, keyed by category id. The first page loads at offset 0 with
 * AppSettings.NewsTakeNumber items. When that page is full, a scroll listener requests further
 * pages from currentFromIndex and notifies the adapter of each inserted range. Paging stops for
 * good once a page comes back short. Back clears the selected category and closes with a
 * slide-to-right animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Exception = Java.Lang.Exception;
using Ray.Models.Models.Menu;
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Helpers;
using Ray.Services.Api;
using Ray.Adapters;
using Ray.Models.Enums;
using Object = Java.Lang.Object;
using String = Java.Lang.String;
using LinearLayoutManager = AndroidX.RecyclerView.Widget.LinearLayoutManager;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewsActivity : BaseActivity
    {
        int newsCategoryId;
        AndroidX.RecyclerView.Widget.RecyclerView newsRecyclerView;
        AndroidX.RecyclerView.Widget.LinearLayoutManager layoutManager;
        NewsAdapter newsAdapter;
        int currentFromIndex;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // The extras are read before base.OnCreate, and a missing category id reads as 0.
            var newsCategoryId = Intent.GetIntExtra(Extras.NewsCategoryId.ToString(), 0);
            var newsCategoryName = Intent.GetStringExtra(Extras.NewsCategoryName.ToString().Trim());

            //This is by name for static menu
            if (newsCategoryId == 0 && RayApplication.appMenu.Any(x => x.Title.ToLower() == newsCategoryName.ToLower()))
                newsCategoryId = GetCategoryIdByName(newsCategoryName);

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.newsbycategory);

	        SetupActionbar(additionalActionbarTitle: newsCategoryName.FirstCharToUpper());
            AnalyticsHelper.TrackScreen(this, newsCategoryName);

            newsRecyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.newsRecyclerView);            

            if(newsCategoryId != 0)
            {
                // The first request uses offset currentFromIndex, which is still 0 here. The
                // category name is sent with its diacritics removed.
                await ((RayApplication)Application).SetNewsByCategory(newsCategoryId, currentFromIndex, AppSettings.NewsTakeNumber, AppHelper.RemoveDiacritics(newsCategoryName));

                newsAdapter = new NewsAdapter(((RayApplication)Application).categoryNews[newsCategoryId], this, this, new Models.Models.News.NewsAdapterProperties());
                // The next page starts where the first ended. For example, a take number of 10
                // gives an offset of 10.
                currentFromIndex = AppSettings.NewsTakeNumber;
                newsAdapter.NotifyItemRangeInserted(currentFromIndex, ((RayApplication)Application).categoryNews[newsCategoryId].Count);
                newsRecyclerView.SetAdapter(newsAdapter);
                layoutManager = new LinearLayoutManager(this);
                newsRecyclerView.SetLayoutManager(layoutManager);
            }

            // Load-more is set up only when the first page is full. With a take of 10, a category
            // that returned 7 items gets no scroll listener. When the id is 0, this looks up key
            // 0.
            if(((RayApplication)Application).categoryNews[newsCategoryId].Count >= AppSettings.NewsTakeNumber)
            {
                layoutManager = new LinearLayoutManager(this);
                // The handler captures this flag, so it persists across every load-more event on
                // this screen.
                bool noMoreLoad = false;
                newsRecyclerView.SetLayoutManager(layoutManager);
                var onScrollListener = new OnScrollListener(layoutManager);

                onScrollListener.LoadMoreEvent += async (object sender, EventArgs e) =>
                {
                    if(!noMoreLoad)
                    {
                        //fetching data from server
                        List<Models.Models.News.NewsModel> newNews = await ((RayApplication)Application).SetNewsByCategory(newsCategoryId, currentFromIndex, AppSettings.NewsTakeNumber, AppHelper.RemoveDiacritics(newsCategoryName));

                        //is there more data to fetch
                        newsAdapter.NotifyItemRangeInserted(currentFromIndex, newNews.Count);
                        // The offset advances by the take number, not by the count actually
                        // returned.
                        currentFromIndex += AppSettings.NewsTakeNumber;
                        // Resetting the flag lets the listener raise the next load-more event.
                        onScrollListener.IsLoadingMore = false;

                        // A short page marks the end. For example, 4 items against a take of 10
                        // stops all further loads.
                        if(newNews.Count < AppSettings.NewsTakeNumber)
                        {
                            noMoreLoad = true;

                            //Find more button in current view
                            var btnLoadMore = newsRecyclerView.FindViewById<Android.Widget.LinearLayout>(Resource.Id.loadMoreLayout);

                            if (btnLoadMore != null)
                                btnLoadMore.Visibility = ViewStates.Gone;
                        }
                    }
                };

                newsRecyclerView.SetOnScrollListener(onScrollListener);
            }
        }

        public override void OnBackPressed()
        {
            // Clears the selected category before the screen closes.
            CleanSelectedCategory();

            Finish();
            base.OnBackPressed();
            // The exit animation replaces the default transition after finishing.
            OverridePendingTransition(Resource.Animation.no_animation, Resource.Animation.to_right);
        }

        protected override void OnResume()
        {
            // Clears any loading indicator before the base resume logic runs.
            HideLoading();

            base.OnResume();
        }
    }
}
