// Stand-in for Mono.Android (Android.Widget): compile shapes only, no behaviour.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15, AlignParentEnd = 21, AlignParentStart = 20 }
    public enum ImageViewScaleType { CenterCrop, FitCenter, FitXy, Center, CenterInside, FitStart, FitEnd, Matrix }

    public class Toast : Java.Lang.Object
    {
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast();
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast();
        public virtual void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public virtual void Show() { }
        public virtual void Cancel() { }
        public virtual View View { get; set; }
    }

    public class TextView : View
    {
        public TextView(Context context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs) { }
        protected TextView() { }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<Android.Text.TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public virtual string Text { get; set; }
        public virtual Java.Lang.ICharSequence TextFormatted { get; set; }
        public virtual string Hint { get; set; }
        public virtual Java.Lang.ICharSequence HintFormatted { get; set; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual PaintFlags PaintFlags { get; set; }
        public virtual float TextSize { get; set; }
        public virtual Typeface Typeface { get; set; }
        public virtual Android.Text.InputTypes InputType { get; set; }
        public virtual int CompoundDrawablePadding { get; set; }
        public virtual Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public virtual int MaxLines { get; set; }
        public virtual int LineCount => 0;
        public virtual Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public virtual void SetText(string text, BufferType type) { }
        public virtual void SetTextColor(Color color) { }
        public virtual void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) { }
        public virtual void SetTypeface(Typeface tf) { }
        public virtual void SetAllCaps(bool allCaps) { }
        public virtual void SetSingleLine(bool singleLine) { }
        public virtual void SetMaxLines(int maxLines) { }
        public virtual void SetLines(int lines) { }
        public virtual void SetFilters(Android.Text.IInputFilter[] filters) { }
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public virtual void SetCursorVisible(bool visible) { }
        public virtual void SetHintTextColor(Color color) { }
        public virtual void Append(string text) { }
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public class EditorActionEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId => 0;
            public KeyEvent Event => null;
        }
    }
    public class EditText : TextView
    {
        public EditText(Context context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs) { }
        protected EditText() { }
        public virtual void SetSelection(int index) { }
        public virtual void SelectAll() { }
    }
    public class AutoCompleteTextView : EditText
    {
        public virtual IListAdapter Adapter { get; set; }
        public virtual int Threshold { get; set; }
        public virtual void SetAdapter(IListAdapter adapter) { }
        public virtual void ShowDropDown() { }
        public virtual void DismissDropDown() { }
    }
    public class MultiAutoCompleteTextView : AutoCompleteTextView
    {
        public virtual void SetTokenizer(ITokenizer t) { }
        public interface ITokenizer : Android.Runtime.IJavaObject { }
        public class CommaTokenizer : Java.Lang.Object, ITokenizer { public CommaTokenizer() { } }
    }
    public class Button : TextView
    {
        public Button(Context context) { }
        public Button(Context context, Android.Util.IAttributeSet attrs) { }
        protected Button() { }
    }
    public abstract class CompoundButton : Button
    {
        protected CompoundButton() { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual bool Checked { get; set; }
        public virtual void Toggle() { }
        public class CheckedChangeEventArgs : EventArgs { public bool IsChecked => false; }
    }
    public class CheckBox : CompoundButton { public CheckBox(Context context) { } protected CheckBox() { } }
    public class RadioButton : CompoundButton { public RadioButton(Context context) { } protected RadioButton() { } }
    public class Switch : CompoundButton { public Switch(Context context) { } protected Switch() { } }
    public class ToggleButton : CompoundButton { public ToggleButton(Context context) { } protected ToggleButton() { } }
    public class ImageView : View
    {
        public ImageView(Context context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs, int defStyle) { }
        protected ImageView() { }
        public virtual Drawable Drawable => null;
        public virtual ScaleType GetScaleType() => null;
        public virtual void SetScaleType(ScaleType scaleType) { }
        public virtual void SetImageResource(int resId) { }
        public virtual void SetImageBitmap(Bitmap bm) { }
        public virtual void SetImageDrawable(Drawable drawable) { }
        public virtual void SetImageURI(Android.Net.Uri uri) { }
        public virtual void SetColorFilter(Color color) { }
        public virtual void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public virtual void SetAdjustViewBounds(bool adjustViewBounds) { }
        public virtual Matrix ImageMatrix { get; set; }
        public sealed class ScaleType : Java.Lang.Object
        {
            public static ScaleType CenterCrop => null;
            public static ScaleType FitCenter => null;
            public static ScaleType FitXy => null;
            public static ScaleType Center => null;
            public static ScaleType CenterInside => null;
            public static ScaleType Matrix => null;
        }
    }
    public class ImageButton : ImageView { public ImageButton(Context context) { } protected ImageButton() { } }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) { }
        public LinearLayout(Context context, Android.Util.IAttributeSet attrs) { }
        protected LinearLayout() { }
        public virtual Orientation Orientation { get; set; }
        public virtual float WeightSum { get; set; }
        public virtual void SetGravity(GravityFlags gravity) { }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) { }
        protected RelativeLayout() { }
        public virtual void SetGravity(GravityFlags gravity) { }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public void AddRule(LayoutRules verb) { }
            public void AddRule(LayoutRules verb, int subject) { }
            public void RemoveRule(LayoutRules verb) { }
        }
    }
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) { }
        public FrameLayout(Context context, Android.Util.IAttributeSet attrs) { }
        protected FrameLayout() { }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public GravityFlags Gravity { get; set; }
        }
    }
    public class TableLayout : LinearLayout { public TableLayout(Context context) { } protected TableLayout() { } }
    public class TableRow : LinearLayout { public TableRow(Context context) { } protected TableRow() { } }
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) { }
        public ScrollView(Context context, Android.Util.IAttributeSet attrs) { }
        public ScrollView(Context context, Android.Util.IAttributeSet attrs, int defStyle) { }
        protected ScrollView() { }
        public virtual bool FullScroll(FocusSearchDirection direction) => false;
        public virtual void SmoothScrollTo(int x, int y) { }
    }
    public class HorizontalScrollView : FrameLayout { protected HorizontalScrollView() { } }
    public enum FocusSearchDirection { Up = 33, Down = 130, Left = 17, Right = 66 }

    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public virtual void NotifyDataSetChanged() { }
        public virtual void NotifyDataSetInvalidated() { }
    }
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => null;
    }
    public abstract class Filter : Java.Lang.Object
    {
        public void InvokeFilter(string constraint) { }
        public void InvokeFilter(Java.Lang.ICharSequence constraint) { }
    }
    public class ArrayAdapter : BaseAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) { }
        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) { }
        public ArrayAdapter(Context context, int resource, Java.Lang.Object[] objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IList objects) { }
        public override int Count => 0;
        public override Java.Lang.Object GetItem(int position) => null;
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => null;
        public virtual Filter Filter => null;
        public virtual void SetDropDownViewResource(int resource) { }
        public virtual void Add(Java.Lang.Object @object) { }
        public virtual void Clear() { }
        public virtual void Insert(Java.Lang.Object @object, int index) { }
    }
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, (System.Collections.IList)null) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, (System.Collections.IList)null) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, null) { }
        public new T GetItem(int position) => default;
        public void Add(T item) { }
        public void Insert(T item, int index) { }
        public void AddAll(ICollection<T> collection) { }
        public void Remove(T item) { }
        public int GetPosition(T item) => -1;
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView() { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public virtual int FirstVisiblePosition => 0;
        public virtual int LastVisiblePosition => 0;
        public virtual int Count => 0;
        public virtual Java.Lang.Object SelectedItem => null;
        public virtual int SelectedItemPosition => 0;
        public virtual long SelectedItemId => 0;
        public virtual Java.Lang.Object GetItemAtPosition(int position) => null;
        public virtual void SetSelection(int position) { }
        public class ItemClickEventArgs : EventArgs
        {
            public AdapterView Parent => null;
            public View View => null;
            public int Position => 0;
            public long Id => 0;
        }
        public class ItemLongClickEventArgs : EventArgs { public bool Handled { get; set; } public View View => null; public int Position => 0; }
        public class ItemSelectedEventArgs : EventArgs
        {
            public AdapterView Parent => null;
            public View View => null;
            public int Position => 0;
            public long Id => 0;
        }
        public class NothingSelectedEventArgs : EventArgs { }
    }
    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        public abstract T Adapter { get; set; }
    }
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView() { }
        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
        public virtual ChoiceMode ChoiceMode { get; set; }
        public virtual bool FastScrollEnabled { get; set; }
        public virtual bool SmoothScrollbarEnabled { get; set; }
        public virtual void SetItemChecked(int position, bool value) { }
        public virtual void SmoothScrollToPosition(int position) { }
        public virtual int CheckedItemPosition => -1;
        public class ScrollEventArgs : EventArgs
        {
            public AbsListView View => null;
            public int FirstVisibleItem => 0;
            public int VisibleItemCount => 0;
            public int TotalItemCount => 0;
        }
        public class ScrollStateChangedEventArgs : EventArgs
        {
            public AbsListView View => null;
            public ScrollState ScrollState => 0;
        }
    }
    public class ListView : AbsListView
    {
        public ListView(Context context) { }
        public ListView(Context context, Android.Util.IAttributeSet attrs) { }
        protected ListView() { }
        public override IListAdapter Adapter { get; set; }
        public virtual int DividerHeight { get; set; }
        public virtual Drawable Divider { get; set; }
        public virtual void AddHeaderView(View v) { }
        public virtual void AddFooterView(View v) { }
        public virtual bool RemoveFooterView(View v) => false;
    }
    public class GridView : AbsListView
    {
        protected GridView() { }
        public override IListAdapter Adapter { get; set; }
        public virtual void SetNumColumns(int numColumns) { }
    }
    public class ExpandableListView : ListView { protected ExpandableListView() { } }
    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner() { }
        public override ISpinnerAdapter Adapter { get; set; }
        public virtual void SetSelection(int position, bool animate) { }
    }
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) { }
        public Spinner(Context context, Android.Util.IAttributeSet attrs) { }
        protected Spinner() { }
        public virtual bool PerformClick() => false;
    }
    public class ProgressBar : View
    {
        public virtual int Max { get; set; }
        public virtual int Progress { get; set; }
        public virtual bool Indeterminate { get; set; }
    }
    public abstract class AbsSeekBar : ProgressBar { }
    public class SeekBar : AbsSeekBar
    {
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;
        public class ProgressChangedEventArgs : EventArgs { public SeekBar SeekBar => null; public int Progress => 0; public bool FromUser => false; }
        public class StartTrackingTouchEventArgs : EventArgs { public SeekBar SeekBar => null; }
        public class StopTrackingTouchEventArgs : EventArgs { public SeekBar SeekBar => null; }
    }
    public class CalendarView : FrameLayout
    {
        public event EventHandler<DateChangeEventArgs> DateChange;
        public virtual long MinDate { get; set; }
        public virtual long MaxDate { get; set; }
        public virtual long Date { get; set; }
        public class DateChangeEventArgs : EventArgs { public int Year => 0; public int Month => 0; public int DayOfMonth => 0; public CalendarView View => null; }
    }
    public class RadioGroup : LinearLayout
    {
        protected RadioGroup() { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public class CheckedChangeEventArgs : EventArgs { public int CheckedId => 0; }
    }
    public class VideoView : SurfaceView
    {
        public virtual void SetMediaController(MediaController controller) { }
        public virtual void SetVideoURI(Android.Net.Uri uri) { }
        public virtual void SetVideoPath(string path) { }
        public virtual void Start() { }
        public virtual void Pause() { }
        public virtual void StopPlayback() { }
        public virtual bool IsPlaying => false;
    }
    public class MediaController : FrameLayout
    {
        public MediaController(Context context) { }
        public virtual void SetAnchorView(View view) { }
    }
    public class Toolbar : ViewGroup { protected Toolbar() { } }
}
