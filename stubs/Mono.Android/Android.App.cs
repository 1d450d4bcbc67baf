// Stand-in for Mono.Android (Android.App): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Ok = -1 }
    public enum DialogFragmentStyle { Normal = 0 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
    }

    public class Application : ContextWrapper
    {
        public static Context Context { get; } = new ContextWrapper();
        public Application() { }
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        public virtual string Title { get; set; }
        public Activity() { }
        public virtual Intent Intent { get; set; }
        public virtual Window Window => null;
        public virtual FragmentManager FragmentManager => null;
        public virtual bool IsFinishing => false;
        public virtual View CurrentFocus => null;
        public virtual Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
        public void RunOnUiThread(Action action) { }
        public T FindViewById<T>(int id) where T : View => null;
        public View FindViewById(int id) => null;
        public void RequestPermissions(string[] permissions, int requestCode) { }
        public virtual void SetContentView(int layoutResID) { }
        public virtual void SetContentView(View view) { }
        public bool RequestWindowFeature(WindowFeatures featureId) => false;
        public virtual void Finish() { }
        public virtual void StartActivityForResult(Intent intent, int requestCode) { }
        public virtual void OnBackPressed() { }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { }
        public virtual Window Window => null;
        public virtual bool IsShowing => false;
        public T FindViewById<T>(int id) where T : View => null;
        public virtual void SetContentView(int layoutResID) { }
        public virtual void SetContentView(View view) { }
        public virtual void SetTitle(string title) { }
        public virtual void SetCancelable(bool flag) { }
        public virtual void SetCanceledOnTouchOutside(bool cancel) { }
        public virtual void Show() { }
        public virtual void Hide() { }
        public virtual void Dismiss() { }
        public virtual void Cancel() { }
    }
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context) { }
        public Android.Widget.DatePicker DatePicker => null;
        public class DateSetEventArgs : EventArgs { public DateTime Date => default; }
    }
    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { }
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) { }
        public void SetIcon(int resId) { }
        public void SetMessage(string message) { }
        public void SetView(View view) { }
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public Builder(Context context, int themeResId) { }
            public virtual AlertDialog Create() => null;
            public virtual AlertDialog Show() => null;
            public virtual Builder SetTitle(string title) => this;
            public virtual Builder SetMessage(string message) => this;
            public virtual Builder SetView(View view) => this;
            public virtual Builder SetView(int layoutResId) => this;
            public virtual Builder SetCancelable(bool cancelable) => this;
            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this;
            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => this;
            public virtual Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => this;
            public virtual Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler) => this;
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity => null;
        public virtual Context Context => null;
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public Bundle Arguments { get; set; }
    }
    public class DialogFragment : Fragment
    {
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => null;
        public virtual Dialog Dialog => null;
        public virtual void Show(FragmentManager manager, string tag) { }
        public virtual int Show(FragmentTransaction transaction, string tag) => 0;
        public virtual void Dismiss() { }
    }
    public abstract class FragmentManager : Java.Lang.Object
    {
        public abstract FragmentTransaction BeginTransaction();
        public abstract Fragment FindFragmentByTag(string tag);
        public abstract int BackStackEntryCount { get; }
        public abstract void PopBackStack();
    }
    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Remove(Fragment fragment);
        public abstract FragmentTransaction AddToBackStack(string name);
        public abstract int Commit();
        public abstract int CommitAllowingStateLoss();
    }
}
