// Stand-in for Mono.Android (Android.Views, .InputMethods): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    [Flags] public enum GravityFlags { Center = 17, CenterHorizontal = 1 }
    public enum TextAlignment { Center = 4, ViewEnd = 6 }
    [Flags] public enum SoftInput { StateAlwaysHidden = 3, StateAlwaysVisible = 5, AdjustResize = 16 }
    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128 }
    public enum WindowFeatures { NoTitle = 1 }
    public enum Keycode { Del = 67 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public class KeyEvent : Java.Lang.Object { public KeyEventActions Action => KeyEventActions.Down; }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public class View : Java.Lang.Object
    {
        protected View() { }
        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;
        public virtual Context Context => null;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool Selected { get; set; }
        public virtual int Id { get; set; }
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual Drawable Background { get; set; }
        public virtual float Elevation { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public virtual float ScaleX { get; set; }
        public virtual float ScaleY { get; set; }
        public virtual float PivotX { get; set; }
        public virtual float PivotY { get; set; }
        public virtual bool NestedScrollingEnabled { get; set; }
        public virtual bool HorizontalScrollBarEnabled { get; set; }
        public int Width => 0;
        public int Height => 0;
        public int MeasuredWidth => 0;
        public int MeasuredHeight => 0;
        public virtual Android.Content.Res.Resources Resources => null;
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        public void Layout(int l, int t, int r, int b) { }
        public virtual void Draw(Canvas canvas) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        public int Top => 0;
        public int Bottom => 0;
        public int Right => 0;
        public virtual IBinder WindowToken => null;
        public virtual bool HasOnClickListeners => false;
        public T FindViewById<T>(int id) where T : View => null;
        public View FindViewById(int id) => null;
        public virtual void SetBackgroundResource(int resid) { }
        public virtual void SetBackgroundColor(Color color) { }
        public virtual void SetPadding(int left, int top, int right, int bottom) { }
        public virtual void SetOnClickListener(IOnClickListener l) { }
        public virtual void Invalidate() { }
        public virtual void ClearAnimation() { }
        public virtual bool RequestFocus() => false;
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public class TouchEventArgs : EventArgs { }
        public class FocusChangeEventArgs : EventArgs { public bool HasFocus => false; }
        public class KeyEventArgs : EventArgs { public bool Handled { get; set; } public Keycode KeyCode => 0; public KeyEvent Event => null; }
        public sealed class MeasureSpec : Java.Lang.Object { public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => 0; }
        public interface IOnClickListener : Android.Runtime.IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : Android.Runtime.IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : Android.Runtime.IJavaObject { bool OnTouch(View v, MotionEvent e); }
    }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    public interface IViewParent : Android.Runtime.IJavaObject { }
    public interface IBinder : Android.Runtime.IJavaObject { }
    public class SurfaceView : View { }

    public abstract class ViewGroup : View, IViewParent
    {
        protected ViewGroup() { }
        public virtual int ChildCount => 0;
        public virtual View GetChildAt(int index) => null;
        public virtual void AddView(View child) { }
        public virtual void RemoveView(View view) { }
        public virtual void RemoveAllViews() { }
        public virtual void RemoveAllViewsInLayout() { }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public void SetMargins(int left, int top, int right, int bottom) { }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        public static LayoutInflater From(Context context) => null;
        public virtual View Inflate(int resource, ViewGroup root) => null;
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot) => null;
    }
    public class MenuInflater : Java.Lang.Object { public virtual void Inflate(int menuRes, IMenu menu) { } }
    public interface IMenu : Android.Runtime.IJavaObject
    {
        IMenuItem FindItem(int id);
        void Clear();
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }
    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetTitle(string title);
        bool IsVisible { get; }
    }
    public sealed class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action => 0;
        public float GetX() => 0;
        public float GetY() => 0;
    }
    public abstract class Window : Java.Lang.Object
    {
        public virtual void AddFlags(WindowManagerFlags flags) { }
        public virtual void ClearFlags(WindowManagerFlags flags) { }
        public virtual void SetSoftInputMode(SoftInput mode) { }
        public virtual void SetBackgroundDrawableResource(int resId) { }
        public virtual void SetLayout(int width, int height) { }
        public virtual WindowManagerLayoutParams Attributes { get; set; }
    }
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1) { }
        public int WindowAnimations { get; set; }
    }
    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener : Android.Runtime.IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Go = 2, Search = 3, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0 }
    [Flags] public enum ShowFlags { Implicit = 1 }
    public sealed class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.Views.IBinder windowToken, HideSoftInputFlags flags) => false;
        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags) => false;
    }
}

