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
        public Fragment ParentFragment => null;
        public Android.Content.Res.Resources Resources => null;
        public virtual LayoutInflater LayoutInflater => null;
        public virtual bool HasOptionsMenu { get; set; }
        public virtual bool RetainInstance { get; set; }
        public virtual bool UserVisibleHint { get; set; }
        public virtual Bundle Arguments { get; set; }
        public bool IsAdded => false;
        public bool IsVisible => false;
        public bool IsDetached => false;
        public bool IsRemoving => false;
        public string Tag => null;
        public string GetString(int resId) => null;
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnAttach(Context context) { }
        public virtual void OnDetach() { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void SetMenuVisibility(bool menuVisible) { }
        public void StartActivity(Intent intent) { }
        public void StartActivityForResult(Intent intent, int requestCode) { }
        public void RequestPermissions(string[] permissions, int requestCode) { }
    }
    public class DialogFragment : Fragment, IDialogInterface
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        public virtual Android.App.Dialog Dialog => null;
        public virtual bool Cancelable { get; set; }
        public virtual bool ShowsDialog { get; set; }
        public virtual void SetStyle(int style, int theme) { }
        public virtual void Show(FragmentManager manager, string tag) { }
        public virtual int Show(FragmentTransaction transaction, string tag) => 0;
        public virtual void Dismiss() { }
        public virtual void DismissAllowingStateLoss() { }
        public virtual void Cancel() { }
        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => null;
        public virtual void OnDismiss(IDialogInterface dialog) { }
        public virtual void OnCancel(IDialogInterface dialog) { }
    }
    public abstract class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        public abstract int BackStackEntryCount { get; }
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
    }
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        public FragmentStatePagerAdapter(FragmentManager fm) { }
        public abstract Fragment GetItem(int position);
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => null;
        public static int GetColor(Context context, int id) => 0;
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
        public const int PositionNone = -2, PositionUnchanged = -1;
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual void NotifyDataSetChanged() { }
    }
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) { }
        protected ViewPager() { }
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        public virtual PagerAdapter Adapter { get; set; }
        public virtual int CurrentItem { get; set; }
        public virtual int OffscreenPageLimit { get; set; }
        public virtual void SetCurrentItem(int item, bool smoothScroll) { }
        public virtual void AddOnPageChangeListener(IOnPageChangeListener listener) { }
        public virtual void RemoveOnPageChangeListener(IOnPageChangeListener listener) { }
        public interface IOnPageChangeListener : Android.Runtime.IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
        public class PageSelectedEventArgs : EventArgs { public int Position => 0; }
        public class PageScrolledEventArgs : EventArgs { public int Position => 0; }
        public class PageScrollStateChangedEventArgs : EventArgs { public int State => 0; }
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
        public virtual void SetColorSchemeResources(params int[] colorResIds) { }
        public virtual void SetOnRefreshListener(IOnRefreshListener listener) { }
        public interface IOnRefreshListener : Android.Runtime.IJavaObject { void OnRefresh(); }
    }
    public class DrawerLayout : ViewGroup
    {
        protected DrawerLayout() { }
        public virtual void CloseDrawers() { }
        public virtual void OpenDrawer(int gravity) { }
        public virtual void CloseDrawer(int gravity) { }
        public virtual bool IsDrawerOpen(int gravity) => false;
    }
    public class NestedScrollView : Android.Widget.FrameLayout { protected NestedScrollView() { } }
}
