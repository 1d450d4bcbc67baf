// Stand-in for Mono.Android (Android.Views, .InputMethods, .Animations, .Accessibility): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    [Flags] public enum GravityFlags { NoGravity = 0, Center = 17, CenterHorizontal = 1, CenterVertical = 16, Left = 3, Right = 5, Top = 48, Bottom = 80, Start = 8388611, End = 8388613 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
    [Flags] public enum SoftInput { StateAlwaysHidden = 3, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32, StateHidden = 2 }
    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024, Secure = 8192 }
    public enum WindowFeatures { NoTitle = 1 }
    public enum Keycode { Back = 4, Del = 67, Enter = 66 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { }
        public View(Context context, Android.Util.IAttributeSet attrs) { }
        public View(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) { }
        protected View() { }
        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;
        public virtual Context Context => null;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public virtual bool Selected { get; set; }
        public virtual bool Activated { get; set; }
        public virtual int Id { get; set; }
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual Drawable Background { get; set; }
        public virtual float Elevation { get; set; }
        public virtual float Alpha { get; set; }
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public int Top => 0;
        public int Bottom => 0;
        public int Left => 0;
        public int Right => 0;
        public int Width => 0;
        public int Height => 0;
        public int MeasuredHeight => 0;
        public int MeasuredWidth => 0;
        public virtual IBinder WindowToken => null;
        public virtual bool HasOnClickListeners => false;
        public virtual IViewParent Parent => null;
        public virtual Android.Content.Res.Resources Resources => null;
        public virtual View RootView => null;
        public virtual bool IsShown => false;
        public virtual bool HasFocus => false;
        public T FindViewById<T>(int id) where T : View => null;
        public View FindViewById(int id) => null;
        public virtual void SetBackgroundResource(int resid) { }
        public virtual void SetBackgroundColor(Color color) { }
        public virtual void SetBackgroundDrawable(Drawable d) { }
        public virtual void SetPadding(int left, int top, int right, int bottom) { }
        public virtual void SetOnClickListener(IOnClickListener l) { }
        public virtual void SetOnTouchListener(IOnTouchListener l) { }
        public virtual void SetOnLongClickListener(IOnLongClickListener l) { }
        public virtual void Invalidate() { }
        public virtual void ClearAnimation() { }
        public virtual void ClearFocus() { }
        public virtual bool RequestFocus() => false;
        public virtual void StartAnimation(Android.Views.Animations.Animation animation) { }
        public virtual bool Post(Action action) => false;
        public virtual bool PostDelayed(Action action, long delayMillis) => false;
        public virtual bool PerformClick() => false;
        public virtual void SetMinimumHeight(int minHeight) { }
        public virtual void RequestLayout() { }
        public virtual void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        public virtual void ScrollTo(int x, int y) { }
        public virtual ViewPropertyAnimator Animate() => null;
        public virtual void SetX(float x) { }
        public virtual void SetY(float y) { }
        public virtual float GetX() => 0;
        public virtual float GetY() => 0;
        public virtual void GetLocationOnScreen(int[] location) { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public class LongClickEventArgs : EventArgs { public bool Handled { get; set; } }
        public class TouchEventArgs : EventArgs { public bool Handled { get; set; } public MotionEvent Event => null; }
        public class FocusChangeEventArgs : EventArgs { public bool HasFocus => false; }
        public class KeyEventArgs : EventArgs { public bool Handled { get; set; } public Keycode KeyCode => 0; public KeyEvent Event => null; }
        public interface IOnClickListener : Android.Runtime.IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : Android.Runtime.IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : Android.Runtime.IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public sealed class MeasureSpec : Java.Lang.Object
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => 0;
        }
    }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    public interface IViewParent : Android.Runtime.IJavaObject { }
    public interface IBinder : Android.Runtime.IJavaObject { }
    public class ViewPropertyAnimator : Java.Lang.Object { }
    public class SurfaceView : View { }

    public abstract class ViewGroup : View, IViewParent
    {
        public ViewGroup(Context context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) { }
        protected ViewGroup() { }
        public virtual int ChildCount => 0;
        public virtual View GetChildAt(int index) => null;
        public virtual void AddView(View child) { }
        public virtual void AddView(View child, int index) { }
        public virtual void AddView(View child, LayoutParams @params) { }
        public virtual void AddView(View child, int width, int height) { }
        public virtual void RemoveView(View view) { }
        public virtual void RemoveAllViews() { }
        public virtual void RemoveAllViewsInLayout() { }
        public virtual void RemoveViewAt(int index) { }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2, FillParent = -1;
            public LayoutParams(int width, int height) { }
            public LayoutParams(LayoutParams source) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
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
        public MotionEventActions ActionMasked => 0;
        public float GetX() => 0;
        public float GetY() => 0;
        public float RawX => 0;
        public float RawY => 0;
    }
    public class KeyEvent : Java.Lang.Object
    {
        public KeyEventActions Action => 0;
        public Keycode KeyCode => 0;
    }
    public abstract class Window : Java.Lang.Object
    {
        public virtual void AddFlags(WindowManagerFlags flags) { }
        public virtual void ClearFlags(WindowManagerFlags flags) { }
        public virtual void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public virtual void SetSoftInputMode(SoftInput mode) { }
        public virtual void SetBackgroundDrawableResource(int resId) { }
        public virtual void SetBackgroundDrawable(Drawable drawable) { }
        public virtual void SetLayout(int width, int height) { }
        public virtual void SetGravity(GravityFlags gravity) { }
        public virtual bool RequestFeature(WindowFeatures featureId) => false;
        public virtual WindowManagerLayoutParams Attributes { get; set; }
        public virtual View DecorView => null;
        public virtual void SetStatusBarColor(Color color) { }
    }
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1) { }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public int WindowAnimations { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }
    public class GestureDetector : Java.Lang.Object
    {
        public GestureDetector(IOnGestureListener listener) { }
        public GestureDetector(Context context, IOnGestureListener listener) { }
        public bool OnTouchEvent(MotionEvent ev) => false;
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
    public enum ImeAction { None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }
    public sealed class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.Views.IBinder windowToken, HideSoftInputFlags flags) => false;
        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags) => false;
        public bool ShowSoftInput(Android.Views.View view, ShowSoftInputFlags flags) => false;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; }
    }
    public enum RepeatMode { Restart = 1, Reverse = 2 }
    public class AlphaAnimation : Animation { public AlphaAnimation(float fromAlpha, float toAlpha) { } }
    public class AnimationUtils : Java.Lang.Object { public static Animation LoadAnimation(Context context, int id) => null; }
}

