/*
 * Lets an MvvmCross binding push a Color into an ImageView's color filter, so a bound view-model
 * color tints the image. Color is the declared target type.
 */
using System;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Dratador.Mobile.Droid.Bindings
{
    public class MvxImageViewTintColorBinding : MvxAndroidTargetBinding
    {
        public MvxImageViewTintColorBinding(ImageView iview) : base(iview) { }
        protected override void SetValueImpl(object target, object value)
        {
            var im = target as ImageView;
            if (im != null)
            {
                // Values that are not a Color, null included, are ignored and the current filter
                // stays.
                if (value is Color color)
                {
                    im.SetColorFilter(color);
                }
            }
        }

        public override Type TargetType
        {
            get { return typeof(Color); }
        }
    }
}
