using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// An image view that a tap zooms to its largest scale around the tapped point, and a second tap returns to fit.
    /// </summary>
    [Register("dratador.mobile.droid.utility.ScaleImageView")]
    public class ScaleImageView : ImageView
    {
        const float MaxScale = 3f;

        public ScaleImageView(Context context) : base(context) { }

        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>Zooms in around (x, y), or back to fit when already zoomed.</summary>
        public void MaxZoomTo(int x, int y)
        {
            var scale = ScaleX > 1f ? 1f : MaxScale;
            PivotX = x;
            PivotY = y;
            ScaleX = scale;
            ScaleY = scale;
        }

        /// <summary>Keeps the zoom centre inside the image so that no blank edge shows.</summary>
        public void Cutting()
        {
            PivotX = Math.Max(0, Math.Min(PivotX, Width));
            PivotY = Math.Max(0, Math.Min(PivotY, Height));
        }
    }
}
