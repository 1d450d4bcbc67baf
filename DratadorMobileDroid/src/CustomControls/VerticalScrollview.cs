/*
 * ScrollView that never intercepts touch events, so move events reach child views instead of being
 * taken over for scrolling. Down and Cancel events are still fed to its own touch handling, so its
 * scroll state starts and resets with each gesture.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Dratador.Mobile.Droid.CustomControls
{
    public class VerticalScrollview : ScrollView
    {
        public VerticalScrollview(Context context) : base(context)
        {
        }

        public VerticalScrollview(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public VerticalScrollview(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                // Down and Cancel go to OnTouchEvent, then fall through to the final return false.
                case MotionEventActions.Down:
                    base.OnTouchEvent(ev);
                    break;
                // Move and Up return false at once, so no drag is started from the intercept path.
                case MotionEventActions.Move:
                    {
                        return false;
                    }
                case MotionEventActions.Cancel:
                    base.OnTouchEvent(ev);
                    break;
                case MotionEventActions.Up:
                    return false;
            }


            // Return FALSE in all other cases.
            return false;
        }



        public override bool OnTouchEvent(MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }
    }
}
