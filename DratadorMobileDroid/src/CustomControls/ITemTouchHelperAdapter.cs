namespace Dratador.Mobile.Droid.CustomControls
{
    public interface ITemTouchHelperAdapter
    {
        bool OnItemMove(int fromPosition, int toPosition);

        void OnItemDismiss(int position);
    }
}
