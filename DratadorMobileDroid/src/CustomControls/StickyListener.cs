using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Dratador.Mobile.Droid.CustomControls
{
    public interface StickyListener
    {
        int GetHeaderPositionForItem(int itemPosition);
        int GetHeaderLayout(int headerPosition);
        void BindHeaderData(View header, int headerPosition);
        bool isHeader(int itemPosition);
        int getType(int position);
    }
}
