// Stand-in for Refractored CircleImageView (a round ImageView): compile shapes only, no behaviour.
namespace Refractored.Controls
{
    public class CircleImageView : Android.Widget.ImageView
    {
        protected CircleImageView() { }
    }
}
namespace Com.Refractored.Controls { internal static class Placeholder { } }
