/*
 * Shows one news article on its own screen. OnCreate reads the article id, the list template and
 * the cover URL from the intent, then fetches the article and its first gallery from Solr-style
 * endpoints on a background thread. It then fills the text views, the gallery pager and a web
 * view. The article HTML passes through UpdateImageSizes, RemoveRelatedNotesAndCleanHtml and
 * StripStyles in that order before loading. Only for the printed-edition template, scrolling
 * slides the cover image out or in through two shared animators, and a downward drag on the
 * content closes the screen through ReturnPreviousActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Widget;
using BumpTech.GlideLib;
using Google.Android.Material.FloatingActionButton;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Ray.Adapters;
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Controls;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.Gallery;
using Ray.Models.Models.News;
using Ray.Services;
using Ray.Services.Api;
using Android.OS;
using Android.Views;
using System;
using System.Linq;
using AndroidX.Core.Widget;
using System.Collections.Generic;
using TimeAgo;
using System.Globalization;
using Android.Animation;
using System.Threading.Tasks;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = false, NoHistory = true)]
    public class NewsDetailActivity : BaseActivity, NestedScrollView.IOnScrollChangeListener, View.IOnTouchListener
    {
        /// <summary>
        /// Falls back to 0 when the intent carries no id extra.
        /// </summary>
        int newsId;
        TextView txtNewsTitle;
        TextView txtNewsDescription;
        TextView txtNewsDate;
        TextView txtNewsAuthor;
        TextView txtNewsCategory;
        TextView txtNewsSeparator;
        TextView txtNewsDetail;
        LinearLayout layoutAuthorInfo;
        LinearLayout scrollLayout;
        Android.Webkit.WebView wbNewsDetail;
        ImageView imgNewsCover;
        NestedScrollView scrollView;
        View separatorView;
        /// <summary>
        /// Starts non-null but is replaced by the fetch result, which can be null; OnCreate
        /// finishes the activity in that case.
        /// </summary>
        NewsModel newsModel = new NewsModel();
        NewsListTemplate newsDetailType;
        GalleryModel galleryModel = new GalleryModel();
        /// <summary>
        /// Raw screen Y of the last Down event, compared on Up or Cancel to detect a downward drag.
        /// </summary>
        float initialDownYCoord;
        /// <summary>
        /// Visible X of the cover image; the hidden position is minus four times this, e.g. 16px
        /// visible gives -64px hidden.
        /// </summary>
        float marginInFloat;
        Animator ShowImageCover;
        /// <summary>
        /// Both animators are built in OnCreate before the scroll listener is registered, so
        /// OnScrollChange always finds them set.
        /// </summary>
        Animator HideImageCover;

        string newsCoverImageUrl = string.Empty;
        CustomViewPager imageGalleryViewpager;
        FloatingActionButton shareButton;
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.fragment_news_detail);

            newsId = Intent.GetIntExtra(nameof(Extras.NewsId), 0);
            // If parsing fails, newsDetailType keeps the enum's default value.
            Enum.TryParse(Intent.GetStringExtra(nameof(Extras.NewsDetailType)), out newsDetailType);
            newsCoverImageUrl = Intent.GetStringExtra(nameof(Extras.NewsCoverImageUrl));

            txtNewsTitle = FindViewById<TextView>(Resource.Id.txtNewsDetailTitle);
            txtNewsDescription = FindViewById<TextView>(Resource.Id.txtNewsDetailDescription);
            txtNewsDate = FindViewById<TextView>(Resource.Id.txtNewsDetailDate);
            txtNewsAuthor = FindViewById<TextView>(Resource.Id.txtNewsDetailAuthor);
            txtNewsCategory = FindViewById<TextView>(Resource.Id.txtNewsDetailCategory);
            txtNewsSeparator = FindViewById<TextView>(Resource.Id.txtNewsDetailSeparator);
            layoutAuthorInfo = FindViewById<LinearLayout>(Resource.Id.layoutNewsAuthorInfo);
            imgNewsCover = FindViewById<ImageView>(Resource.Id.imgDetailNewsCover);
            scrollLayout = FindViewById<LinearLayout>(Resource.Id.layoutScroll);
            scrollView = FindViewById<NestedScrollView>(Resource.Id.scroller);
            imageGalleryViewpager = FindViewById<CustomViewPager>(Resource.Id.imageGalleryViewpager);
            shareButton = FindViewById<FloatingActionButton>(Resource.Id.fabShare);
            separatorView = FindViewById<View>(Resource.Id.newsDet_separatorView);
            wbNewsDetail = FindViewById<Android.Webkit.WebView>(Resource.Id.webViewNewsDetail);
            // Network calls run off the UI thread; the fields assigned inside are read on the UI
            // thread after the await.
            await Task.Run(() =>
            {
                var solrNews = new NewsService().GetAllSolr(new ParamService
                {
                    Url = AppSettings.ApiUrl + string.Format(AppSettings.GetNewsDetail, newsId.ToString())
                });

                // Null when any link in the response chain is missing or docs is empty.
                newsModel = solrNews?.response?.docs?.FirstOrDefault();
                if (newsModel == null)
                    return;

                Models.Models.Solr.SolrResponse<GalleryModel> galleryResult = new GalleryService()
                    .GetAllSolr(new ParamService
                    {
                        Url = string.Format(AppSettings.GetGalleries, newsModel.Galleries.FirstOrDefault())
                    });

                // A null result leaves the empty initial GalleryModel in place, while a result
                // with no docs sets galleryModel to null.
                if (galleryResult != null)
                {
                    galleryModel = galleryResult.response?.docs?.FirstOrDefault();
                }
            });

            // The return inside the lambda only leaves the lambda, so the missing article has to
            // be checked again here.
            if (newsModel == null)
            {
                Finish();
                return;
            }

            txtNewsTitle.Text = newsModel.Title_en;
            txtNewsTitle.SetTypeface(RobotoBlack, TypefaceStyle.Bold);

            txtNewsDescription.Text = newsModel.Description_en;
            txtNewsDescription.SetTypeface(RobotoLight, TypefaceStyle.Normal);

            txtNewsAuthor.Text = newsModel.GetAuthors().ToUpper();
            txtNewsAuthor.SetTypeface(RobotoBold, TypefaceStyle.Bold);

            AnalyticsHelper.TrackScreen(this, $"Detalle_nota_{newsModel.Id}");

            // Category text and colour are set only when the first slug is non-empty; otherwise
            // the views keep their layout defaults.
            if (!string.IsNullOrEmpty(newsModel.Nodes_slug?.FirstOrDefault()))
            {
                txtNewsCategory.Text = newsModel.Nodes_slug.FirstOrDefault().GetParsedLastCategoryName().ToUpper();
                txtNewsCategory.SetTypeface(RobotoBlack, TypefaceStyle.Bold);
                txtNewsCategory.SetTextColor(Color.ParseColor(AppHelper.GetCategoryColor(newsModel.Nodes_slug.FirstOrDefault().GetParsedFirstCategoryName())));
                separatorView.SetBackgroundColor(Color.ParseColor(AppHelper.GetCategoryColor(newsModel.Nodes_slug.FirstOrDefault().GetParsedFirstCategoryName())));
            }

            txtNewsDate.SetTypeface(RobotoRegular, TypefaceStyle.Normal);
            txtNewsDate.Text = Convert.ToDateTime(newsModel.PublicationDate).TimeAgo(CultureInfo.GetCultureInfo("es"));

            txtNewsSeparator.SetTypeface(RobotoRegular, TypefaceStyle.Normal);

            // Order matters: related blocks are hidden with an inline display:none, and
            // StripStyles keeps exactly that value while dropping other style attributes, so they
            // stay hidden.
            newsModel.Content_en = RemoveRelatedNotesAndCleanHtml(UpdateImageSizes(newsModel.Content_en));

            newsModel.Content_en = StripStyles(newsModel.Content_en);

            // Both branches switch justified text to left-aligned; dark mode also wraps the body
            // in a font element and changes the web view background.
            if (IsDarkModeEnabled())
            {
                newsModel.Content_en = newsModel.Content_en.Replace("text-align:justify", "text-align:left");
                // This wrapper is added after RemoveRelatedNotesAndCleanHtml replaced the existing
                // font elements, so it survives.
                newsModel.Content_en = "<font color='ffffff'>" + newsModel.Content_en + "</font>";
                wbNewsDetail.SetBackgroundColor(Color.ParseColor(GetString(Resource.Color.white)));
            }
            else
            {
                newsModel.Content_en = newsModel.Content_en.Replace("text-align:justify", "text-align:left");
            }
            // The base URL lets relative links and image paths in the content resolve against the
            // site.
            wbNewsDetail.LoadDataWithBaseURL("https://www.news-site.example", newsModel.Content_en, "text/html; charset=utf-8", "UTF-8", null);
            wbNewsDetail.Settings.JavaScriptEnabled = true;

            marginInFloat = Resources.GetDimension(Resource.Dimension.detailMarginOrigen);
            // Hide moves the cover from marginInFloat to minus four times it over 500 ms; Show
            // runs the reverse path.
            HideImageCover = ObjectAnimator.OfFloat(imgNewsCover, View.X, marginInFloat, -(marginInFloat * 4))
               .SetDuration(500);
            ShowImageCover = ObjectAnimator.OfFloat(imgNewsCover, View.X, -(marginInFloat * 4), marginInFloat)
                .SetDuration(500);

            // The cover appears only when the caller passed its URL; tapping it closes the screen
            // with a slide transition, and Show slides it in from off-screen.
            if (!string.IsNullOrEmpty(newsCoverImageUrl))
            {
                imgNewsCover.Visibility = ViewStates.Visible;
                Glide.With(this).Load(newsCoverImageUrl).Into(imgNewsCover);
                imgNewsCover.Click += (sender, e) =>
                {
                    this.Finish();
                    this.OverridePendingTransition(Resource.Animation.pull_in_left, Resource.Animation.push_out_right);
                };
                ShowImageCover.Start();
            }
            else
            {
                imgNewsCover.Visibility = ViewStates.Gone;
                // With no cover, the title and category get transition names so they can act as
                // shared elements in an activity transition.
                txtNewsTitle.TransitionName = GetString(Resource.String.transitionNewsTitle);
                txtNewsCategory.TransitionName = GetString(Resource.String.transitionNewsCategory);
            }

            // Only the printed-edition template gets the scroll and touch listeners, so the cover
            // animation and drag-to-close work only there; its title uses the raw first slug with
            // hyphens turned into spaces.
            if (newsDetailType == NewsListTemplate.PrintedEdition)
            {
                SetupActionbar(false, newsModel.Nodes_slug?.FirstOrDefault()?.Replace("-", " ")?.FirstCharToUpper());
                scrollView.SetOnScrollChangeListener(this);
                scrollLayout.SetOnTouchListener(this);
            }
            else
            {
                SetupActionbar(true, newsModel.Nodes_slug?.FirstOrDefault()?.GetParsedLastCategoryName()?.Replace("-", " ")?.FirstCharToUpper());
            }

            shareButton.Click += (sender, e) =>
            {
                StartShareIntent();
            };

            // A null galleryModel makes this false. A gallery with no media gets the article's own
            // media sizes as one image entry, so the pager has something to show.
            if (galleryModel?.MediaSizesPaths?.Count == 0)
            {
                galleryModel.MediaSizesPaths.Add(JsonConvert.SerializeObject(newsModel.MediaSizesPaths));
                galleryModel.Discriminator.Add("image");
            }

            ImageGalleryAdapter gallerAdapter = new ImageGalleryAdapter(SupportFragmentManager, galleryModel, this);
            imageGalleryViewpager.Adapter = gallerAdapter;
        }

        /// <summary>
        /// Walks every node and removes each style attribute unless its value is exactly
        /// display:none; a variant such as display: none with a space is removed too.
        /// </summary>
        public string StripStyles(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            foreach (HtmlNode node in doc.DocumentNode.DescendantsAndSelf())
            {
                var attribute_to_remove = node.Attributes.Where(x => x.Name == "style");
                if (attribute_to_remove.Any())
                {
                    // ToList snapshots the lazy Where so attributes can be removed without
                    // changing the collection being enumerated.
                    foreach (var attribute in attribute_to_remove.ToList())
                    {
                        if ((attribute.Name == "style" || attribute.Name == "width") && (attribute.Value != "display:none"))
                            attribute.Remove();
                    }
                }
            }
            return doc.DocumentNode.OuterHtml;
        }

        /// <summary>
        /// The Up button runs the back behaviour; every item returns true, so all menu selections
        /// count as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;

            if (id == Android.Resource.Id.Home)
            {
                base.OnBackPressed();
                ReturnPreviousActivity();
                return true;
            }

            return true;
        }

        void StartShareIntent()
        {
            // For id 42 and title Big Storm, this gives SiteUrl + /42_ +
            // BuildUrlForSharing(Big-Storm).
            string shareUrl = AppSettings.SiteUrl + $"/{newsModel.Id}_" + AppHelper.BuildUrlForSharing(newsModel.Title_en.Replace(" ", "-"));
            Intent sharingIntent = new Intent(Intent.ActionSend);
            sharingIntent.SetType("text/plain");
            sharingIntent.PutExtra(Intent.ExtraSubject, "");
            sharingIntent.PutExtra(Intent.ExtraText, newsModel.Title_en + ". Vea la nota aquí: " + shareUrl);
            sharingIntent.PutExtra(Intent.ExtraTitle, newsModel.Title_en);

            // The chooser lets the user pick the target app for each share.
            StartActivity(Intent.CreateChooser(sharingIntent, GetString(Resource.String.txtNewsShare)));
        }

        /// <summary>
        /// After the base back handling, ReturnPreviousActivity adds the slide transition, but only
        /// for the printed-edition template.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            ReturnPreviousActivity();
        }

        /// <summary>
        /// Prepends a style head that sizes every image to a third of the screen width, e.g. a
        /// 1080px screen gives 360px images; dark mode also colours links.
        /// </summary>
        string UpdateImageSizes(string html)
        {
            Android.Util.DisplayMetrics metrics = Resources.DisplayMetrics;

            if (IsDarkModeEnabled())
                return $"<head><style>img{{width:{(metrics.WidthPixels / 3).ToString()}px; height:auto;}} figure{{margin-left:-5px;}}a:link{{color:Cyan;}}</style></head>" + html;
            else
                return $"<head><style>img{{width:{(metrics.WidthPixels / 3).ToString()}px; height:auto;}} figure{{margin-left:-5px;}}</style></head>" + html;
        }
        /// <summary>
        /// Hides related blocks by exact string match on the opening div tag, so other attribute
        /// orders or spacing are not caught, then replaces every font element and its contents with
        /// a single space.
        /// </summary>
        string RemoveRelatedNotesAndCleanHtml(string html)
        {
            string result = html.Replace("<div class=\"related\">", "<div class=\"related\" style=\"display:none\">");
            var doc = new HtmlDocument();
            doc.LoadHtml(result);

            // HtmlAgilityPack returns null, not an empty list, when nothing matches; the unparsed
            // string is returned in that case.
            if (doc.DocumentNode.SelectNodes("//font") == null)
                return result;

            // ToArray snapshots the nodes before the tree is changed by ReplaceChild.
            foreach (var nd in doc.DocumentNode.SelectNodes("//font").ToArray())
            {
                var textNode = doc.CreateTextNode(" ");
                nd.ParentNode.ReplaceChild(textNode, nd);
            }

            return doc.DocumentNode.InnerHtml;
        }
        /// <summary>
        /// Records Y on Down; on Up or Cancel, a finger lower than where it started closes the
        /// screen. For example, down at 300 and up at 420 closes, up at 250 does nothing. It
        /// returns true, consuming every touch on the scroll layout.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                initialDownYCoord = e.RawY;
            }
            if (e.Action == MotionEventActions.Cancel)
            {
                if (e.RawY > initialDownYCoord)
                {
                    ReturnPreviousActivity();
                }
            }
            else if (e.Action == MotionEventActions.Up)
            {
                if (e.RawY > initialDownYCoord)
                {
                    ReturnPreviousActivity();
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing for other templates; the reset keeps a stale Y from carrying over.
        /// </summary>
        void ReturnPreviousActivity()
        {
            if (newsDetailType == NewsListTemplate.PrintedEdition)
            {
                initialDownYCoord = 0;
                this.Finish();
                this.OverridePendingTransition(Resource.Animation.pull_in_left, Resource.Animation.push_out_right);
            }
        }

        /// <summary>
        /// Scrolling down, with scrollY growing, hides the cover and scrolling up shows it. Each is
        /// skipped while its animator runs or when the cover already sits at the exact target X.
        /// </summary>
        public void OnScrollChange(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            var xCoordinate = imgNewsCover.GetX();
            if (oldScrollY < scrollY)
            {
                if (!HideImageCover.IsRunning && xCoordinate != -(marginInFloat * 4))
                {
                    HideImageCover.Start();
                }
            }
            else if (oldScrollY > scrollY)
            {
                if (!ShowImageCover.IsRunning && xCoordinate != marginInFloat)
                {
                    ShowImageCover.Start();
                }
            }
        }

        /// <summary>
        /// Prefers MediaUrl, then the first non-empty gallery media URL, and returns an empty
        /// string when neither exists.
        /// </summary>
        private string GetVideoFromSelectedNew(NewsModel newModel)
        {
            string galleryMediaUrl = newModel.GalleryMediaUrls.FirstOrDefault(x => !string.IsNullOrEmpty(x));
            if (string.IsNullOrEmpty(newModel.MediaUrl))
            {
                if (string.IsNullOrEmpty(galleryMediaUrl))
                    return string.Empty;

                return galleryMediaUrl;
            }

            return newModel.MediaUrl;
        }

    }

}
