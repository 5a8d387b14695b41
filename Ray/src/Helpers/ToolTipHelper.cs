/*
 * Builds a tooltip with the message, anchored below or above a field within a root view; callers
 * show it through a tooltips manager.
 */
using Android.Content;
using Android.Views;
using Com.Tomergoldst.Tooltips;

namespace Ray.Helpers
{
    public static class ToolTipHelper
    {
        public static ToolTip GetTooltipByField(Context context, View field, ViewGroup root, string message, bool alignBelow)
        {
            var builder = new ToolTip.Builder(context, field, root, message, alignBelow ? ToolTip.PositionBelow : ToolTip.PositionAbove);
            return builder.Build();
        }
    }
}
