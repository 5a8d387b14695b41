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
        private readonly Context context;

        public ImageGalleryAdapter(FragmentManager fm, GalleryModel gallery, Context context) : base(fm)
        {
            this.gallery = gallery;
            this.context = context;
        }

        public override int Count => gallery?.MediaSizesPaths?.Count ?? 0;

        public override Fragment GetItem(int position)
        {
            var sizes = JsonConvert.DeserializeObject<ImageSizesModel>(gallery.MediaSizesPaths[position]);
            return new ImageGalleryFragment(context, sizes?.Size5Path);
        }

        private class ImageGalleryFragment : Fragment
        {
            private readonly Context context;
            private readonly string imageUrl;

            public ImageGalleryFragment(Context context, string imageUrl)
            {
                this.context = context;
                this.imageUrl = imageUrl;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                var view = inflater.Inflate(Resource.Layout.gallery_image_item, container, false);
                Glide.With(context).Load(imageUrl).Into(view.FindViewById<ImageView>(Resource.Id.imgGallery));
                return view;
            }
        }
    }
}
