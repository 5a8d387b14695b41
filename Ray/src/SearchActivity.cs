/*
 * Search screen: the button runs Search, which trims the query, does nothing when it is blank, and
 * otherwise fetches matching news off the main thread behind the loading view. Results show in a
 * list with a fresh NewsAdapter, or the no-results text shows instead.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ray.Adapters;
using Ray.Helpers;
using Ray.Models.Models.News;
using Ray.Services;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SearchActivity : BaseActivity
    {
        EditText txtSearch;
        TextView txtNoResults;
        RecyclerView searchRecyclerView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_search);
            SetupActionbar(true, GetString(Resource.String.search_title));
            AnalyticsHelper.TrackScreen(this, "Buscar");

            txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);
            txtNoResults = FindViewById<TextView>(Resource.Id.txtNoResults);
            searchRecyclerView = FindViewById<RecyclerView>(Resource.Id.searchRecyclerView);
            searchRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            FindViewById<Button>(Resource.Id.btnSearch).Click += delegate { Search(); };
            HideLoading();
        }

        async void Search()
        {
            var text = txtSearch.Text?.Trim();
            // Blank input returns before ShowLoading, so nothing changes on screen.
            if (string.IsNullOrEmpty(text))
                return;

            ShowLoading(false);
            List<NewsModel> news = await Task.Run(() => new NewsService().SearchNews(text));

            // A null result counts as no results, the same as an empty list.
            bool found = news != null && news.Count > 0;
            txtNoResults.Visibility = found ? ViewStates.Gone : ViewStates.Visible;
            searchRecyclerView.Visibility = found ? ViewStates.Visible : ViewStates.Gone;
            // Each search sets a new adapter, replacing earlier results; without load more there
            // is no trailing loading row.
            if (found)
                searchRecyclerView.SetAdapter(new NewsAdapter(news, this, this, new NewsAdapterProperties { WithLoadMore = false }));
            HideLoading();
        }
    }
}
