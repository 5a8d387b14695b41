/*
 * Plays the video URL passed in the VideoUrl extra in a VideoView, starting at once, and finishes
 * on back.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Ray.Helpers;
using Ray.Models.Enums;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VideoActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_video);
            SetupActionbar(true, GetString(Resource.String.video));
            AnalyticsHelper.TrackScreen(this, "Video");

            var url = Intent.GetStringExtra(Extras.VideoUrl.ToString());
            var videoView = FindViewById<VideoView>(Resource.Id.videoView);
            videoView.SetVideoURI(Android.Net.Uri.Parse(url));
            videoView.Start();
            HideLoading();
        }

        /// <summary>
        /// Finishes without calling the base method, so any back handling in the base class is
        /// skipped.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
