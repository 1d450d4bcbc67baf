/*
 * Scroll listener for a RecyclerView with a LinearLayoutManager. When a scroll the user started
 * reaches the end of the list, it raises LoadMoreEvent with the current item count.
 */
using Android.Support.V7.Widget;
using Android.Widget;

namespace Dratador.Mobile.Droid.CustomControls
{
    public class XamarinRecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        public event LoadMoreEventHandler LoadMoreEvent;

        LinearLayoutManager LayoutManager;
        int totalItemCount;
        public bool userScrolled;

        public XamarinRecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);
            // Only a finger drag sets the flag, so programmatic scrolls alone never trigger
            // loading. A fling after the drag keeps the flag set.
            if (newState == RecyclerView.ScrollStateDragging)
            {
                userScrolled = true;
            }
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            int visibleItemCount = recyclerView.ChildCount;
            totalItemCount = recyclerView.GetAdapter().ItemCount;
            int pastVisiblesItems = LayoutManager.FindFirstVisibleItemPosition();

            // The end is reached when the children on screen plus the first visible position cover
            // the item count: 10 visible from position 40 with 50 items gives 50 >= 50.
            if (userScrolled && (visibleItemCount + pastVisiblesItems) >= totalItemCount)
            {

                // Clearing the flag first gives one load per drag. A handler must be subscribed
                // before the user scrolls, and the event args passed are null.
                userScrolled = false;
                LoadMoreEvent(this, null, totalItemCount);
            }
        }

        public delegate void LoadMoreEventHandler(object sender, AbsListView.ScrollStateChangedEventArgs e, int totalItemCount);
    }
}
