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
    public enum Orientation { Horizontal = 0 }
    public enum ChoiceMode { Multiple = 2 }
    public enum ScrollState { Idle = 0 }
    public enum LayoutRules { LeftOf = 0, AlignParentLeft = 9 }

    public class Toast : Java.Lang.Object
    {
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast();
        public virtual void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public virtual void Show() { }
    }

    public class TextView : View
    {
        public TextView(Context context) { }
        protected TextView() { }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public virtual string Text { get; set; }
        public virtual Java.Lang.ICharSequence TextFormatted { get; set; }
        public virtual string Hint { get; set; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual PaintFlags PaintFlags { get; set; }
        public virtual float TextSize { get; set; }
        public virtual Typeface Typeface { get; set; }
        public virtual Android.Text.InputTypes InputType { get; set; }
        public virtual int CompoundDrawablePadding { get; set; }
        public virtual void SetTextColor(Color color) { }
        public virtual void SetTextColor(Android.Content.Res.ColorStateList colors) { }
        public virtual Android.Content.Res.ColorStateList TextColors => null;
        public virtual void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) { }
        public virtual void SetAllCaps(bool allCaps) { }
        public virtual void SetSingleLine(bool singleLine) { }
        public virtual void SetFilters(Android.Text.IInputFilter[] filters) { }
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public virtual void SetCursorVisible(bool visible) { }
        public class EditorActionEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId => 0;
        }
    }
    public class EditText : TextView
    {
        public EditText(Context context) { }
        protected EditText() { }
        public virtual void SetSelection(int index) { }
        public virtual void SetSelection(int start, int stop) { }
    }
    public class AutoCompleteTextView : EditText
    {
        public virtual IListAdapter Adapter { get; set; }
        public virtual int Threshold { get; set; }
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
    public class CheckedTextView : TextView
    {
        protected CheckedTextView() { }
        public virtual bool Checked { get; set; }
        public virtual void SetCheckMarkDrawable(int resId) { }
    }
    public class DatePicker : FrameLayout { protected DatePicker() { } public virtual long MinDate { get; set; } }
    public class CheckBox : CompoundButton { protected CheckBox() { } }
    public class Switch : CompoundButton { protected Switch() { } }
    public class ToggleButton : CompoundButton { protected ToggleButton() { } }
    public class ImageView : View
    {
        public ImageView(Context context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) { }
        protected ImageView() { }
        public virtual Drawable Drawable => null;
        public virtual void SetImageResource(int resId) { }
        public virtual void SetImageBitmap(Bitmap bm) { }
        public virtual void SetColorFilter(Color color) { }
    }
    public class ImageButton : ImageView { protected ImageButton() { } }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) { }
        protected LinearLayout() { }
        public virtual Orientation Orientation { get; set; }
        public virtual float WeightSum { get; set; }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
    public class RelativeLayout : ViewGroup
    {
        protected RelativeLayout() { }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public void AddRule(LayoutRules verb) { }
            public void AddRule(LayoutRules verb, int subject) { }
        }
    }
    public class FrameLayout : ViewGroup
    {
        protected FrameLayout() { }
    }
    public class TableLayout : LinearLayout { protected TableLayout() { } }
    public class TableRow : LinearLayout { protected TableRow() { } }
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) { }
        public ScrollView(Context context, Android.Util.IAttributeSet attrs) { }
        public ScrollView(Context context, Android.Util.IAttributeSet attrs, int defStyle) { }
        protected ScrollView() { }
    }
    public class HorizontalScrollView : FrameLayout { protected HorizontalScrollView() { } public HorizontalScrollView(Context context, Android.Util.IAttributeSet attrs) { } public virtual bool FillViewport { get; set; } }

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
        public virtual void NotifyDataSetChanged() { }
    }
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => null;
    }
    public abstract class Filter : Java.Lang.Object
    {
        public void InvokeFilter(string constraint) { }
    }
    public class ArrayAdapter : BaseAdapter
    {
        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) { }
        public override int Count => 0;
        public override Java.Lang.Object GetItem(int position) => null;
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => null;
        public virtual Filter Filter => null;
        public virtual void SetDropDownViewResource(int resource) { }
    }
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, null) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, null) { }
        public void Insert(T item, int index) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView() { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public virtual int LastVisiblePosition => 0;
        public virtual Java.Lang.Object SelectedItem => null;
        public virtual int SelectedItemPosition => 0;
        public virtual void SetSelection(int position) { }
        public class ItemClickEventArgs : EventArgs
        {
            public View View => null;
            public int Position => 0;
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public int Position => 0;
        }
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
        public virtual void SetItemChecked(int position, bool value) { }
        public class ScrollEventArgs : EventArgs
        {
            public int FirstVisibleItem => 0;
            public int VisibleItemCount => 0;
            public int TotalItemCount => 0;
        }
        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollState ScrollState => 0;
        }
    }
    public class ListView : AbsListView
    {
        protected ListView() { }
        public override IListAdapter Adapter { get; set; }
    }
    public class GridView : AbsListView
    {
        protected GridView() { }
        public override IListAdapter Adapter { get; set; }
        public virtual void SetNumColumns(int numColumns) { }
        public virtual void SetAdapter(IListAdapter adapter) { }
    }
    public class ExpandableListView : ListView { protected ExpandableListView() { } }
    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner() { }
        public override ISpinnerAdapter Adapter { get; set; }
    }
    public class Spinner : AbsSpinner
    {
        protected Spinner() { }
    }
    public class ProgressBar : View
    {
        public virtual int Max { get; set; }
        public virtual int Progress { get; set; }
    }
    public abstract class AbsSeekBar : ProgressBar { }
    public class SeekBar : AbsSeekBar
    {
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public class ProgressChangedEventArgs : EventArgs { public int Progress => 0; public bool FromUser => false; }
    }
    public class CalendarView : FrameLayout
    {
        public event EventHandler<DateChangeEventArgs> DateChange;
        public virtual long MinDate { get; set; }
        public class DateChangeEventArgs : EventArgs { public int Year => 0; public int Month => 0; public int DayOfMonth => 0; }
    }
    public class RadioGroup : LinearLayout
    {
        protected RadioGroup() { }
    }
    public class VideoView : SurfaceView
    {
        public virtual void SetMediaController(MediaController controller) { }
        public virtual void SetVideoURI(Android.Net.Uri uri) { }
        public virtual void Start() { }
    }
    public class MediaController : FrameLayout
    {
        public MediaController(Context context) { }
        public virtual void SetAnchorView(View view) { }
    }
    public class Toolbar : ViewGroup { protected Toolbar() { } }
}
