using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The strip of section tabs above a pager: a horizontal scroll view without its scroll bar.
    /// </summary>
    [Register("dratador.mobile.droid.views.SlidingTabScrollView")]
    public class SlidingTabScrollView : HorizontalScrollView
    {
        public SlidingTabScrollView(Context context) : this(context, null) { }

        public SlidingTabScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            HorizontalScrollBarEnabled = false;
            FillViewport = true;
        }
    }
}
