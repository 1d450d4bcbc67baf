using Android.Support.V7.Widget;

namespace Dratador.Mobile.Droid.CustomControls
{
    public interface IOnStartDragListener
    {
        void OnStartDrag(RecyclerView.ViewHolder viewHolder);
    }
}
