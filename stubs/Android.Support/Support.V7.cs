// Stand-in for the Android support libraries (Android.Support.V7.*, .Design, .Constraints): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public virtual ActionBar SupportActionBar => null;
        public virtual void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }
    public abstract class ActionBar : Java.Lang.Object
    {
        public virtual void Hide() { }
        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public virtual void SetHomeButtonEnabled(bool enabled) { }
    }
    public class AppCompatDialogFragment : Android.Support.V4.App.DialogFragment { }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        protected Toolbar() { }
    }
    public class SearchView : Android.Widget.LinearLayout
    {
        protected SearchView() { }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public virtual string Query => null;
        public virtual string QueryHint { get; set; }
        public virtual bool FocusedByDefault { get; set; }
        public class QueryTextChangeEventArgs : EventArgs { }
        public class QueryTextSubmitEventArgs : EventArgs { public bool Handled { get; set; } public string Query => null; }
    }
    public class CardView : Android.Widget.FrameLayout { protected CardView() { } }
    public class AppCompatImageButton : Android.Widget.ImageButton { protected AppCompatImageButton() { } }
    public class AppCompatSpinner : Android.Widget.Spinner { protected AppCompatSpinner() { } }
    public class PopupMenu : Java.Lang.Object { }

    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateDragging = 1, NoPosition = -1;
        protected RecyclerView() { }
        public RecyclerView(Context context) { }
        public RecyclerView(Context context, Android.Util.IAttributeSet attrs) { }
        public virtual Adapter GetAdapter() => null;
        public virtual void SetAdapter(Adapter adapter) { }
        public virtual LayoutManager GetLayoutManager() => null;
        public virtual void SetLayoutManager(LayoutManager layout) { }
        public virtual bool HasFixedSize { get; set; }
        public virtual void AddItemDecoration(ItemDecoration decor) { }
        public virtual void AddOnScrollListener(OnScrollListener listener) { }
        public virtual int GetChildAdapterPosition(Android.Views.View child) => NoPosition;
        public virtual void ScrollToPosition(int position) { }

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            public void NotifyDataSetChanged() { }
            public void NotifyItemChanged(int position) { }
            public void NotifyItemMoved(int fromPosition, int toPosition) { }
            public void NotifyItemRemoved(int position) { }
            public void NotifyItemRangeChanged(int positionStart, int itemCount) { }
        }
        public abstract class ViewHolder : Java.Lang.Object
        {
            public ViewHolder(Android.Views.View itemView) { ItemView = itemView; }
            public Android.Views.View ItemView { get; set; }
            public int AdapterPosition => NoPosition;
            public int ItemViewType => 0;
        }
        public abstract class LayoutManager : Java.Lang.Object
        {
        }
        public abstract class ItemDecoration : Java.Lang.Object { public virtual void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, State state) { } }
        public class State : Java.Lang.Object { }
        public abstract class ItemAnimator : Java.Lang.Object { }
        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public LinearLayoutManager(Context context) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }
        public virtual int FindFirstVisibleItemPosition() => RecyclerView.NoPosition;
        public virtual int FindLastVisibleItemPosition() => RecyclerView.NoPosition;
    }
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1;
        public DividerItemDecoration(Context context, int orientation) { }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    using Android.Support.V7.Widget;
    public interface IItemTouchUIUtil : Android.Runtime.IJavaObject { void ClearView(Android.Views.View view); }
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4;
        public ItemTouchHelper(Callback callback) { }
        public virtual void AttachToRecyclerView(RecyclerView recyclerView) { }
        public virtual void StartDrag(RecyclerView.ViewHolder viewHolder) { }
        public abstract class Callback : Java.Lang.Object
        {
            public static IItemTouchUIUtil DefaultUIUtil => null;
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => 0;
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual int ConvertToAbsoluteDirection(int flags, int layoutDirection) => flags;
            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnChildDrawOver(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
        }
        public abstract class SimpleCallback : Callback
        {
            public SimpleCallback(int dragDirs, int swipeDirs) { }
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => 0;
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => 0;
        }
    }
}

namespace Android.Support.V7.Util
{
    public class DiffUtil : Java.Lang.Object
    {
        public abstract class ItemCallback : Java.Lang.Object
        {
            public abstract bool AreItemsTheSame(Java.Lang.Object p0, Java.Lang.Object p1);
            public abstract bool AreContentsTheSame(Java.Lang.Object p0, Java.Lang.Object p1);
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class BottomSheetDialogFragment : Android.Support.V7.App.AppCompatDialogFragment { }
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthLong = 0;
        public static Snackbar Make(Android.Views.View view, string text, int duration) => new Snackbar();
        public Snackbar SetAction(string text, Action<Android.Views.View> clickHandler) => this;
        public virtual Android.Views.View View => null;
        public virtual void Show() { }
        public virtual void Dismiss() { }
    }
    public class TabLayout : Android.Widget.HorizontalScrollView
    {
        protected TabLayout() { }
        public virtual void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager) { }
    }
    public class BottomNavigationView : Android.Widget.FrameLayout
    {
        protected BottomNavigationView() { }
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;
        public virtual IMenu Menu => null;
        public class NavigationItemSelectedEventArgs : EventArgs { public IMenuItem Item => null; }
        public interface IOnNavigationItemSelectedListener : Android.Runtime.IJavaObject { bool OnNavigationItemSelected(IMenuItem item); }
    }
    public class CoordinatorLayout : ViewGroup { protected CoordinatorLayout() { } }
}

namespace Android.Support.Constraints
{
    public class ConstraintLayout : ViewGroup { protected ConstraintLayout() { } }
}
