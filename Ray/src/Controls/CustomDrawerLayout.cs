/*
 * A DrawerLayout with no added behaviour; its (Context, IAttributeSet) constructor is the one
 * layout inflation calls.
 */
using Android.Content;
using Android.Util;
using AndroidX.DrawerLayout.Widget;

namespace Ray.Controls
{
    public class CustomDrawerLayout : DrawerLayout
    {
        public CustomDrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
