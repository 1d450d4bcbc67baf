// Stand-in for the FloatingActionButton library (Fab view): compile shapes only, no behaviour.
namespace FloatingActionButton
{
    public class Fab : global::Android.Views.View
    {
        protected Fab() { }
        public global::Android.Graphics.Drawables.Drawable FabDrawable { get; set; }
    }
}
