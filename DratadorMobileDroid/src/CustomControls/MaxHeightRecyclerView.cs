using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace Dratador.Mobile.Droid.CustomControls
{
    /// <summary>
    /// A recycler view no taller than half the screen; beyond that it scrolls.
    /// </summary>
    [Register("dratador.mobile.droid.customcontrols.MaxHeightRecyclerView")]
    public class MaxHeightRecyclerView : RecyclerView
    {
        public MaxHeightRecyclerView(Context context) : base(context) { }

        public MaxHeightRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var maxHeight = Resources.DisplayMetrics.HeightPixels / 2;
            base.OnMeasure(widthMeasureSpec, View.MeasureSpec.MakeMeasureSpec(maxHeight, MeasureSpecMode.AtMost));
        }
    }
}
