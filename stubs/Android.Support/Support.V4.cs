// Stand-in for the Android support libraries (Android.Support.V4.*): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        public virtual FragmentManager SupportFragmentManager => null;
    }
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public FragmentActivity Activity => null;
        public virtual Context Context => null;
        public virtual global::Android.Views.View View => null;
        public FragmentManager FragmentManager => null;
        public FragmentManager ChildFragmentManager => null;
        public Android.Content.Res.Resources Resources => null;
        public virtual LayoutInflater LayoutInflater => null;
        public virtual bool HasOptionsMenu { get; set; }
        public virtual bool RetainInstance { get; set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnAttach(Context context) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public Bundle Arguments { get; set; }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public void StartActivity(Intent intent) { }
        public void StartActivityForResult(Intent intent, int requestCode) { }
    }
    public class DialogFragment : Fragment, IDialogInterface
    {
        public virtual void DismissAllowingStateLoss() { }
        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => null;
        public const int StyleNormal = 0;
        public virtual Android.App.Dialog Dialog => null;
        public virtual bool Cancelable { get; set; }
        public virtual void SetStyle(int style, int theme) { }
        public virtual void Show(FragmentManager manager, string tag) { }
        public virtual int Show(FragmentTransaction transaction, string tag) => 0;
        public virtual void Dismiss() { }
        public virtual void Cancel() { }
    }
    public abstract class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        public abstract int BackStackEntryCount { get; }
        public abstract bool IsStateSaved { get; }
        public abstract bool IsDestroyed { get; }
        public abstract System.Collections.Generic.IList<Fragment> Fragments { get; }
        public abstract FragmentTransaction BeginTransaction();
        public abstract Fragment FindFragmentById(int id);
        public abstract Fragment FindFragmentByTag(string tag);
        public abstract IBackStackEntry GetBackStackEntryAt(int index);
        public abstract void PopBackStack();
        public abstract void PopBackStack(string name, int flags);
        public abstract void PopBackStack(int id, int flags);
        public abstract bool PopBackStackImmediate();
        public abstract bool PopBackStackImmediate(string name, int flags);
        public abstract bool ExecutePendingTransactions();
        public interface IBackStackEntry : Android.Runtime.IJavaObject { string Name { get; } int Id { get; } }
    }
    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Add(Fragment fragment, string tag);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Remove(Fragment fragment);
        public abstract FragmentTransaction Hide(Fragment fragment);
        public abstract FragmentTransaction Show(Fragment fragment);
        public abstract FragmentTransaction Detach(Fragment fragment);
        public abstract FragmentTransaction Attach(Fragment fragment);
        public abstract FragmentTransaction AddToBackStack(string name);
        public abstract FragmentTransaction SetCustomAnimations(int enter, int exit);
        public abstract int Commit();
        public abstract int CommitAllowingStateLoss();
    }
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        public FragmentPagerAdapter(FragmentManager fm) { }
        public abstract Fragment GetItem(int position);
        public override bool IsViewFromObject(global::Android.Views.View view, Java.Lang.Object @object) => false;
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => null;
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => 0;
    }
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => null;
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
    }
    public class ViewPager : ViewGroup
    {
        protected ViewPager() { }
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public virtual PagerAdapter Adapter { get; set; }
        public virtual void SetCurrentItem(int item, bool smoothScroll) { }
        public virtual void AddOnPageChangeListener(IOnPageChangeListener listener) { }
        public interface IOnPageChangeListener : Android.Runtime.IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
        public class PageSelectedEventArgs : EventArgs { public int Position => 0; }
    }
    public class ViewCompat : Java.Lang.Object
    {
        public static void SetNestedScrollingEnabled(Android.Views.View view, bool enabled) { }
    }
}

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        protected SwipeRefreshLayout() { }
        public event EventHandler Refresh;
        public virtual bool Refreshing { get; set; }
        public interface IOnRefreshListener : Android.Runtime.IJavaObject { void OnRefresh(); }
    }
    public class DrawerLayout : ViewGroup
    {
        protected DrawerLayout() { }
        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public virtual void CloseDrawers() { }
        public class DrawerOpenedEventArgs : EventArgs { public global::Android.Views.View DrawerView => null; }
    }
}
