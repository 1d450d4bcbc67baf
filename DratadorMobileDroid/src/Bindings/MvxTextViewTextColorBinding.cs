/*
 * Lets an MvvmCross binding push a Color into a TextView's text color. Color is the declared
 * target type, so bound view-model colors recolor the text.
 */
using System;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Dratador.Mobile.Droid.Bindings
{
    public class MvxTextViewTextColorBinding : MvxAndroidTargetBinding
    {
        public MvxTextViewTextColorBinding(TextView textView) : base(textView) { }
        protected override void SetValueImpl(object target, object value)
        {
            var im = target as TextView;
            if (im != null)
            {
                // Values that are not a Color, null included, are ignored and the current text
                // color stays.
                if (value is Color color)
                {
                    im.SetTextColor(color);
                }
            }
        }

        public override Type TargetType
        {
            get { return typeof(Color); }
        }
    }
}
