/*
 * ItemTouchHelper callback that lets list rows be dragged up and down and forwards moves and
 * dismissals to an ITemTouchHelperAdapter by adapter position.
 */
using Android.Support.V7.Widget.Helper;
using Android.Support.V7.Widget;

namespace Dratador.Mobile.Droid.CustomControls
{
    public class SimpleItemTouchHelperCallback : ItemTouchHelper.Callback
    {
        readonly ITemTouchHelperAdapter _mAdapter;
        public SimpleItemTouchHelperCallback(ITemTouchHelperAdapter adapter)
        {
            _mAdapter = adapter;
        }
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Swipe flags are 0, so no swipe direction is enabled and only vertical drags start.
            return ItemTouchHelper.Callback.MakeMovementFlags(ItemTouchHelper.Up | ItemTouchHelper.Down, 0);
        }
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Rows of different view types cannot swap. Returning false leaves the dragged row
            // unmoved for that target.
            if (viewHolder.ItemViewType != target.ItemViewType)
            {
                return false;
            }

            // The adapter receives both positions before true is returned, so it must have
            // reordered its data by the time ItemTouchHelper treats the move as done.
            _mAdapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);
            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            _mAdapter.OnItemDismiss(viewHolder.AdapterPosition);
        }
    }
}
