using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;

namespace Dratador.Mobile.Droid.CustomControls
{
    /// <summary>
    /// The schedule's list: a recycler view that scrolls by itself, not with an enclosing scroll view.
    /// </summary>
    [Register("dratador.mobile.droid.customcontrols.CustomRecyclerView")]
    public class CustomRecyclerView : RecyclerView
    {
        public CustomRecyclerView(Context context) : base(context) { NestedScrollingEnabled = false; }

        public CustomRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { NestedScrollingEnabled = false; }
    }
}
