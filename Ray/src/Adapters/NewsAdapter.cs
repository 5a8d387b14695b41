/*
 * Binds a list of news items to a RecyclerView: position 0 uses the featured layout, later
 * positions the small layout, and when WithLoadMore is set one extra loading row follows the last
 * item. Each holder remembers the item last bound to it, so the click handler attached once at
 * creation opens whatever item the holder shows at click time. A click starts NewsDetailActivity
 * with the item id plus the template and cover URL from the shared properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BumpTech.GlideLib;
using Ray.Common.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.News;
using TimeAgo;

namespace Ray.Adapters
{
    public class NewsAdapter : RecyclerView.Adapter
    {
        #region Variables
        private readonly List<NewsModel> news;
        private readonly Context context;
        private readonly Activity activity;
        private readonly NewsAdapterProperties properties;
        #endregion

        public NewsAdapter(List<NewsModel> news, Context context, Activity activity, NewsAdapterProperties properties)
        {
            this.news = news;
            this.context = context;
            this.activity = activity;
            this.properties = properties;
        }

        /// <summary>
        /// Example: 10 items with WithLoadMore gives 11 rows, the last being the loading row at
        /// position 10.
        /// </summary>
        public override int ItemCount => news.Count + (properties.WithLoadMore ? 1 : 0);

        public override int GetItemViewType(int position)
        {
            // Only reachable with WithLoadMore, since otherwise the last position is news.Count -
            // 1; with an empty list and WithLoadMore the single row is the loading row, not a
            // featured one.
            if (position == news.Count)
                return (int)ViewType.ViewTypeLoading;

            return (int)(position == 0 ? ViewType.ViewTypeFeaturedItem : ViewType.ViewTypeSmallItem);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(context);

            if (viewType == (int)ViewType.ViewTypeLoading)
                return new NewsViewHolder(inflater.Inflate(Resource.Layout.news_loading_item, parent, false));

            var holder = new NewsViewHolder(inflater.Inflate(viewType == (int)ViewType.ViewTypeFeaturedItem ? Resource.Layout.news_featured_item : Resource.Layout.news_small_item, parent, false));
            // Reads holder.News at click time, so a recycled holder opens its current item;
            // loading holders get no handler.
            holder.ItemView.Click += (sender, e) => OpenNewsDetail(holder.News);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The loading row has no item to bind, and its holder keeps a null News.
            if (position >= news.Count)
                return;

            var item = news[position];
            var view = holder.ItemView;
            ((NewsViewHolder)holder).News = item;

            view.FindViewById<TextView>(Resource.Id.txtNewsTitle).Text = item.Title_en;
            view.FindViewById<TextView>(Resource.Id.txtNewsCategory).Text = item.Nodes_slug?.FirstOrDefault()?.GetParsedLastCategoryName()?.ToUpper();
            // Relative publication time is worded with the Spanish culture.
            view.FindViewById<TextView>(Resource.Id.txtNewsDate).Text = Convert.ToDateTime(item.PublicationDate).TimeAgo(CultureInfo.GetCultureInfo("es"));
            Glide.With(context).Load(item.GetImage(ImageType.ListImage)).Into(view.FindViewById<ImageView>(Resource.Id.imgNews));
        }

        private void OpenNewsDetail(NewsModel item)
        {
            var intent = new Intent(activity, typeof(NewsDetailActivity));
            intent.PutExtra(Extras.NewsId.ToString(), item.Id);
            intent.PutExtra(Extras.NewsDetailType.ToString(), properties.NewsListTemplate.ToString());
            intent.PutExtra(Extras.NewsCoverImageUrl.ToString(), properties.PrintEditionCoverUrl);
            activity.StartActivity(intent);
        }

        private class NewsViewHolder : RecyclerView.ViewHolder
        {
            public NewsModel News;

            public NewsViewHolder(View itemView) : base(itemView)
            {
            }
        }
    }
}
