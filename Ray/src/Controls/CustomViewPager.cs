/*
 * A ViewPager with no added behaviour, inflatable from layout XML through its attribute
 * constructor.
 */
using Android.Content;
using Android.Util;
using AndroidX.ViewPager.Widget;

namespace Ray.Controls
{
    public class CustomViewPager : ViewPager
    {
        public CustomViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
