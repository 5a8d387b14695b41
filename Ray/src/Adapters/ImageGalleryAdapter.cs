/*
 * Feeds a view pager with one image page per entry in the gallery's MediaSizesPaths list. GetItem
 * deserializes each entry, a JSON string, into an ImageSizesModel and passes only its Size5Path
 * on, stored in the new fragment's Arguments bundle. The fragment inflates gallery_image_item and
 * has Glide load that URL into its ImageView. A null gallery or list gives zero pages.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BumpTech.GlideLib;
using Newtonsoft.Json;
using Ray.Models.Models.Gallery;
using Ray.Models.Models.News;

namespace Ray.Adapters
{
    public class ImageGalleryAdapter : FragmentStatePagerAdapter
    {
        private readonly GalleryModel gallery;

        public ImageGalleryAdapter(FragmentManager fm, GalleryModel gallery, Context context) : base(fm)
        {
            this.gallery = gallery;
        }

        public override int Count => gallery?.MediaSizesPaths?.Count ?? 0;

        public override Fragment GetItem(int position)
        {
            var sizes = JsonConvert.DeserializeObject<ImageSizesModel>(gallery.MediaSizesPaths[position]);
            return new ImageGalleryFragment(sizes?.Size5Path);
        }

        // The system recreates a fragment through its parameterless constructor and gives it back its Arguments.
        public class ImageGalleryFragment : Fragment
        {
            public ImageGalleryFragment()
            {
            }

            public ImageGalleryFragment(string imageUrl)
            {
                Arguments = new Bundle();
                Arguments.PutString("imageUrl", imageUrl);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                var view = inflater.Inflate(Resource.Layout.gallery_image_item, container, false);
                // Arguments is read with a null check because a fragment built through the
                // parameterless constructor and never given arguments has none; Glide then
                // receives a null URL.
                Glide.With(this).Load(Arguments?.GetString("imageUrl")).Into(view.FindViewById<ImageView>(Resource.Id.imgGallery));
                return view;
            }
        }
    }
}
