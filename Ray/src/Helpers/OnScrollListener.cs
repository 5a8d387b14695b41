/*
 * Raises LoadMoreEvent when a scroll leaves the last item visible, then blocks further raises
 * through IsLoadingMore until the subscriber sets it back to false after loading.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace Ray.Helpers
{
    public class OnScrollListener : RecyclerView.OnScrollListener
    {
        public event EventHandler LoadMoreEvent;
        public bool IsLoadingMore { get; set; }
        private readonly LinearLayoutManager layoutManager;

        public OnScrollListener(LinearLayoutManager layoutManager)
        {
            this.layoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // Example: with 11 items, a last visible position of 10 triggers a load.
            if (!IsLoadingMore && layoutManager.FindLastVisibleItemPosition() == layoutManager.ItemCount - 1)
            {
                IsLoadingMore = true;
                LoadMoreEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
