/*
 * Process-wide cache of the sidebar menu and of news lists per category. categoryNews maps a
 * category id to its accumulated list, with id 0 standing for home: the service is asked for
 * AppSettings.HomeId but results are stored under 0. SetNews points news at that same home list,
 * so pages added later through SetNewsByCategory(0, ...) appear in it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Ray.Common;
using Ray.Models.Models.Menu;
using Ray.Models.Models.News;
using Ray.Services;

namespace Ray
{
    [Application]
    public class RayApplication : Application
    {
        #region Variables
        public static List<AppMenuModel> appMenu = new List<AppMenuModel>();
        public List<NewsModel> news;
        public Dictionary<int, List<NewsModel>> categoryNews = new Dictionary<int, List<NewsModel>>();
        #endregion

        #region Properties
        public string OneSignalUserId { get; set; }
        #endregion

        public RayApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #region Public Methods
        public void SetNews()
        {
            if (!categoryNews.ContainsKey(0))
                categoryNews[0] = new List<NewsModel>();

            news = categoryNews[0];
        }

        // Fetches the page off the main thread; the list that the adapters hold changes on the caller's (main) thread.
        public async Task<List<NewsModel>> SetNewsByCategory(int id, int from, int take, string name)
        {
            var page = await Task.Run(() => new NewsService().GetByCategory(id == 0 ? AppSettings.HomeId : id, from, take, name)) ?? new List<NewsModel>();

            if (!categoryNews.ContainsKey(id))
                categoryNews[id] = new List<NewsModel>();

            // from 0 replaces the list and later offsets append, e.g. from 0 take 10 then from 10
            // take 10 holds 20 items; Clear keeps the list object that adapters hold.
            if (from == 0)
                categoryNews[id].Clear();

            categoryNews[id].AddRange(page);
            return page;
        }
        #endregion
    }
}
