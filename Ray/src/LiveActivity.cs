/*
 * Builds a screen listing the programs that are currently live. After a short delay it fetches the
 * header off the UI thread, inflates one row for each program whose Live flag is set, and wires
 * each row's image to open that program's stream. Each row's data is stored on its image view as
 * tags keyed by resource ids, and the click handler reads them back. Titles containing "radio", or
 * URLs on one specific domain, open in an external viewer; all others go to VideoActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Ray.Services.Api;
using System;
using System.Threading.Tasks;
using BumpTech.GlideLib;
using Android.Views;
using Android.Net;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.Header;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LiveActivity : BaseActivity
    {
        /// <summary>
        /// Starts non-null, so the field is never null before the fetch, but the fetch may replace
        /// it with null.
        /// </summary>
        HeaderModel header = new HeaderModel();
        LinearLayout layPrograms;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_live);
            SetupActionbar(false, GetString(Resource.String.video), true);
            AnalyticsHelper.TrackScreen(this, "En vivo");
            // Container that receives one inflated row per live program.
            layPrograms = FindViewById<LinearLayout>(Resource.Id.layFix);
            ShowLoading(false);
            Handler handler = new Handler();
            // Runs 500 ms later. The loading indicator stays visible until HideLoading runs on
            // either exit path.
            handler.PostDelayed(async () =>
            {
                // The service call is blocking, so it runs on a pool thread.
                await Task.Run(() => {
                    header = new MenuService().GetHeader();
                });

                if (header == null)
                {
                    HideLoading();
                    return;
                }

                foreach (var item in header.Program)
                {
                    if (item.Live)
                    {
                        var inflater = LayoutInflater;
                        View view = inflater.Inflate(Resource.Layout.live_list_item, null);
                        var image = view.FindViewById<ImageView>(Resource.Id.imgProfile);
                        Glide.With(this).Load(item.Image).Into(image);
                        var textName = view.FindViewById<TextView>(Resource.Id.txtName);
                        textName.Text = item.Title;
                        // Falls back to su when Url is null or empty.
                        image.SetTag(Resource.Id.tag, string.IsNullOrEmpty(item.Url) ? item.su : item.Url);
                        image.SetTag(Resource.Id.isRadio, item.Title);
                        image.SetTag(Resource.Id.isLoop, item.WifiRequired);
                        var isRadioTitle = item.Title?.ToLower().Contains("radio");
                        // Stored as a Java Boolean, or as null when Title is null. The click
                        // handler reads it back through ToString.
                        image.SetTag(Resource.Id.webView, isRadioTitle.HasValue ? (Java.Lang.Object)isRadioTitle.Value : null);
                        image.Click += delegate
                        {
                            // Example: a title "Morning Radio" stores true, so the tag text "True"
                            // parses to true and the link opens externally, whatever its URL.
                            bool opensOutside = (!string.IsNullOrEmpty(image.GetTag(Resource.Id.webView)?.ToString()) && Convert.ToBoolean(image.GetTag(Resource.Id.webView).ToString())) || image.GetTag(Resource.Id.tag).ToString().ToLower().Contains("pridavioclassics.com");
                            if (opensOutside)
                            {
                                var uri = Android.Net.Uri.Parse(image.GetTag(Resource.Id.tag).ToString());
                                var intent = new Intent(Intent.ActionView, uri);
                                // Needed because the intent is started from the application
                                // context rather than from an Activity.
                                intent.AddFlags(ActivityFlags.NewTask);
                                Android.App.Application.Context.StartActivity(intent);
                            }
                            else
                            {
                                var playerActivity = new Intent(this, typeof(VideoActivity));
                                playerActivity.PutExtra(Extras.VideoUrl.ToString(), image.GetTag(Resource.Id.tag).ToString());
                                playerActivity.PutExtra(Extras.WifiRequired.ToString(), image.GetTag(Resource.Id.isLoop).ToString());
                                // Passes null when the title was null, otherwise the text "True"
                                // or "False".
                                playerActivity.PutExtra(Extras.IsRadio.ToString(), image.GetTag(Resource.Id.webView)?.ToString());
                                StartActivity(playerActivity);
                            }
                            
                        };
                        layPrograms.AddView(view);
                    }
                }

                HideLoading();
            }, 500);
        }

        public override void OnBackPressed()
        {
            Finish();
            base.OnBackPressed();
            // Uses the instant leave animation when HasStatusBar is false.
            OverridePendingTransition(Resource.Animation.animation_enter, HasStatusBar ? Resource.Animation.animation_leave : Resource.Animation.animation_leave_instant);
        }
    }
}
