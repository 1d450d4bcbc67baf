/*
 * Shows the signed-in user's inbox as a scrolling MvvmCross list, with a search box,
 * pull-to-refresh, paging when the list is scrolled to its end, and menu links to the sent and
 * draft lists. OnViewCreated wires the search controls and the refresh gesture, and OnResume
 * attaches the scroll handlers and subscribes to the view model's Inbox property. Each change to
 * Inbox replaces the list adapter and, after a paging load, moves the list back near where the
 * user was. The flags isFetching and isLazyload, and the scroll positions recorded by
 * ListView_Scroll, are shared by the scroll, refresh and subscription code.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using FloatingActionButton;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Converters;
using Android.Graphics;
using Dratador.Mobile.Droid.Extensions;
using MvvmCross.WeakSubscription;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Places this fragment in the Maincontent_layout container of the MainViewModel host and adds
    /// it to the back stack, with an inclusive pop flag.
    /// </summary>
    [
        MvxFragmentPresentation(
            typeof(MainViewModel),
            Resource.Id.Maincontent_layout,
            addToBackStack: true,
            popBackStackImmediateFlag: MvxPopBackStack.Inclusive
        )
    ]
    [Register("dratador.mobile.droid.views.InboxListFragment")]
    public class InboxListFragment : MvxFragment<InboxListViewModel>
    {
        FloatingActionButton.Fab fabComposeIcon;
        MvxListView listView;
        /// <summary>
        /// Handle to the weak subscription on ViewModel.Inbox; it is disposed before each new
        /// subscription in OnResume and again in OnDestroyView.
        /// </summary>
        IDisposable _inboxlist;
        /// <summary>
        /// Scroll metrics from the most recent Scroll event, read by the paging check and by the
        /// repositioning after the adapter is replaced.
        /// </summary>
        int currentVisibleItemCount;
        int currentFirstVisibleItem;
        int TotalItemCount;
        /// <summary>
        /// Set when a paging load starts and cleared by that load's continuation, so a second
        /// idle-at-end scroll cannot start an overlapping load.
        /// </summary>
        bool isFetching;
        SwipeRefreshLayout _swipeRefresh;
        EditText inboxSearchFilterText;
        Button inboxSearchCancelBtn;
        InboxCustomAdapter adapter;
        /// <summary>
        /// True only between the start of a paging load and the next Inbox change, telling the
        /// subscription callback to restore the scroll position.
        /// </summary>
        bool isLazyload;
        int LastVisibleItem;
        /// <summary>
        /// Written by the adapter's GetView with the position of the last row it drew; OnResume
        /// treats any value above zero as a reason to restore the position.
        /// </summary>
        public int selectedItem;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates the InboxList layout through the MvvmCross binding context, so its bindings
            // resolve against InboxListViewModel; the null root leaves attaching to the framework.
            return this.BindingInflate(Resource.Layout.InboxList, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Inbox");
            HasOptionsMenu = true;
            // For a patient login, hides the activity's epiosde_filter control while the inbox is
            // shown.
            if(Constants.IsPatientLogin)
            {
                (Activity as MainActivity).epiosde_filter.Visibility = ViewStates.Gone;
            }
            fabComposeIcon = view.FindViewById<FloatingActionButton.Fab>(Resource.Id.ComposeIcon);
            fabComposeIcon.FabDrawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.baseline_edit_white_48);
            ListView listview = view.FindViewById<ListView>(Resource.Id.lst_inbox);
            listview.FastScrollEnabled = true;
            _swipeRefresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipe_refresh_layout);
            if (_swipeRefresh != null)
            {
                
                _swipeRefresh.Refresh += RefreshLayout_Refresh;
            }
            inboxSearchFilterText = view.FindViewById<EditText>(Resource.Id.inboxSearchFilterText);
            inboxSearchCancelBtn = view.FindViewById<Button>(Resource.Id.inboxSearchCancelBtn);
            // Each handler is removed before it is added, so a recreated view never ends up with
            // the same handler attached twice.
            inboxSearchFilterText.FocusChange -= InboxSearchFilterText_FocusChange;
            inboxSearchFilterText.FocusChange += InboxSearchFilterText_FocusChange;
            inboxSearchFilterText.EditorAction-= InboxSearchFilterText_EditorAction;
            inboxSearchFilterText.EditorAction += InboxSearchFilterText_EditorAction;
            inboxSearchCancelBtn.Click-= InboxSearchCancelBtn_Click;
            inboxSearchCancelBtn.Click += InboxSearchCancelBtn_Click;
        }

        /// <summary>
        /// Runs the reload on a BackgroundWorker because Work_DoWork blocks until the load ends;
        /// that keeps the UI thread free, and the completion handler then hides the refresh
        /// spinner.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            BackgroundWorker work = new BackgroundWorker();
            work.DoWork += Work_DoWork;
            work.RunWorkerCompleted += Work_RunWorkerCompleted;
            work.RunWorkerAsync();
            isLazyload = false;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The list is looked up again on every resume, and the scroll handlers are re-attached
            // with the same remove-then-add pattern.
            listView = Activity.FindViewById<MvxListView>(Resource.Id.lst_inbox);
            listView.Scroll -= ListView_Scroll;
            listView.Scroll += ListView_Scroll;
            listView.ScrollStateChanged -= ListView_ScrollStateChanged;
            listView.ScrollStateChanged += ListView_ScrollStateChanged;
            _inboxlist?.Dispose();
            // Every Inbox change builds a new adapter over the new Inbox object, so the list
            // always shows the latest response.
            _inboxlist = this.ViewModel.WeakSubscribe(() => ViewModel.Inbox, (sender, eventArgs) => {
                adapter = new InboxListFragment.InboxCustomAdapter(this.Activity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel.Inbox, ViewModel, this);
                listView.Adapter = adapter;
                this.Activity.RunOnUiThread(() => {
                    if (isLazyload)
                    {
                        // Count - (Count - first - 1) simplifies to first + 1. For example, with
                        // 40 rows and first visible row 12: 40 - 27 = 13.
                        listView.SetSelection(listView.Adapter.Count - (listView.Adapter.Count - currentFirstVisibleItem - 1));
                        isLazyload = false;
                    }
                });
            });
            if (listView != null)
            {
                // Binds the Inbox data that already exists, so the list is filled before any
                // change notification arrives.
                adapter = new InboxListFragment.InboxCustomAdapter(this.Activity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel.Inbox, ViewModel, this);
                listView.Adapter = adapter;
                if (selectedItem > 0)
                {
                    // This simplifies to currentFirstVisibleItem. For example, with 30 rows and
                    // first visible row 8: 30 - 22 = 8.
                    listView.SetSelection(listView.Adapter.Count - (listView.Adapter.Count - currentFirstVisibleItem));
                    selectedItem = 0;
                }
            }
        }
        /// <summary>
        /// Clears the search text and reloads with the resulting empty filter, then hides the
        /// keyboard.
        /// </summary>
        private void InboxSearchCancelBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(inboxSearchFilterText.Text))
                inboxSearchFilterText.Text = string.Empty;
            Activity.RunOnUiThread(async () => await ViewModel.LoadData(false, inboxSearchFilterText.Text.Trim()));
            HideSoftInputWindow(inboxSearchFilterText);
        }
        /// <summary>
        /// Only the Done, Search and Go actions start a filtered reload and mark the event handled.
        /// Other actions stay unhandled, and the keyboard is hidden in every case.
        /// </summary>
        private void InboxSearchFilterText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Go)
            {
                Activity.RunOnUiThread(async () => await ViewModel.LoadData(false, inboxSearchFilterText.Text.Trim()));
                e.Handled = true;
            }
            HideSoftInputWindow(inboxSearchFilterText);
        }
        
        /// <summary>
        /// Hides the keyboard when the search box loses focus.
        /// </summary>
        private void InboxSearchFilterText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        /// <summary>
        /// The sender is cast to EditText, so a sender of another type throws InvalidCastException;
        /// the null check only covers a null sender.
        /// </summary>
        private void HideSoftInputWindow(object sender)
        {
            EditText inputMethodManager = (EditText)sender;
            if(inputMethodManager != null)
            {
                InputMethodManager inputMethod = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                inputMethod.HideSoftInputFromWindow(inputMethodManager.WindowToken, 0);

            }
        }
        /// <summary>
        /// Runs after Work_DoWork returns and stops the pull-to-refresh spinner.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _swipeRefresh.Refreshing = false;
        }

        /// <summary>
        /// Runs LoadData(false) with no filter on the thread pool and blocks the worker thread
        /// until it ends. The continuation clears isFetching however the load finishes.
        /// </summary>
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            if(new WeakReference<MvxFragment<InboxListViewModel>>(this).TryGetTarget(out MvxFragment<InboxListViewModel> target))
            {
                var load = Task.Run(async () => {
                    return await target.ViewModel.LoadData(false).ContinueWith(c => isFetching = false);
                });
                load.Wait();
                isLazyload = false;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Stops Inbox change notifications from building adapters for a view that no longer
            // exists.
            _inboxlist?.Dispose();
        }

        /// <summary>
        /// Records the scroll position on each scroll callback; the paging check reads these values
        /// when scrolling stops.
        /// </summary>
        private void ListView_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            currentVisibleItemCount = e.VisibleItemCount;
            currentFirstVisibleItem = e.FirstVisibleItem;
            TotalItemCount = e.TotalItemCount;
        }

        /// <summary>
        /// Starts paging when scrolling stops with the last row visible and no load already
        /// running. For example, TotalItemCount 20 and LastVisiblePosition 19 while Idle starts
        /// LoadData(true, filter).
        /// </summary>
        private void ListView_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
            if (((ListView)sender).LastVisiblePosition == TotalItemCount - 1 && e.ScrollState == ScrollState.Idle && !isFetching)
            {
                isFetching = true;
                Task.Run(async () => { 
                    
                    // The ContinueWith resets isFetching whether the load succeeds, fails or is
                    // cancelled, so paging can fire again later.
                    return await ViewModel.LoadData(true, inboxSearchFilterText.Text.Trim()).ContinueWith(c =>isFetching =  false);
                });
                // Set right after the load is started, so the Inbox change it causes runs the
                // repositioning in the subscription callback.
                isLazyload = true;
                LastVisibleItem = ((ListView)sender).LastVisiblePosition;
                }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.inbox_menu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }
        /// <summary>
        /// Sent and draft items go through the navigation service resolved from the IoC container;
        /// all other items fall through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_inbox_sentitem:
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SentListViewModel>();
                    return true;
                case Resource.Id.menu_inbox_draftitem:
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<DraftListViewModel>();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
        /// <summary>
        /// Hides the inbox entry because this screen is the inbox, and shows the sent and draft
        /// entries.
        /// </summary>
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            menu.FindItem(Resource.Id.menu_inbox_inboxitem).SetVisible(false);
            menu.FindItem(Resource.Id.menu_inbox_sentitem).SetVisible(true);
            menu.FindItem(Resource.Id.menu_inbox_draftitem).SetVisible(true);
            base.OnPrepareOptionsMenu(menu);
        }
        /// <summary>
        /// Draws one row per message in the InboxResponse it was given; the fragment replaces it
        /// rather than changing it when the data changes.
        /// </summary>
        private class InboxCustomAdapter : MvxAdapter<InboxResponse>
        {
            InboxResponse inboxlistitems;
            readonly LayoutInflater inflater;
            InboxListViewModel _viewModel;
            Context acontext;
            TextView MessageFrom;
            TextView date;
            TextView MessageSubject;
            TextView CircleTextViewInitials;
            InboxListFragment _inboxListFragment;
            public InboxCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, InboxResponse inboxlistitems, InboxListViewModel viewmodel, InboxListFragment inboxListFragment)
                : base(context, bindingContext)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                this.inboxlistitems = inboxlistitems;
                acontext = context;
                _viewModel = viewmodel;
                _inboxListFragment = inboxListFragment;
            }
            public override int Count
            {
                get
                {
                    // With no response object the list is empty; otherwise the count is the number
                    // of items in Messages.
                    if (inboxlistitems != null)
                        return inboxlistitems.Messages.ToArray().Length;
                    return 0;
                }
            }
            public override long GetItemId(int position)
            {
                // Both the id and the item are the row position itself, not data taken from the
                // message.
                return position;
            }
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Copies Messages to an array on each call and takes the message at this position.
                var item = inboxlistitems.Messages.ToArray()[position];
                // The recycled convertView is not reused; a fresh row layout is inflated for every
                // call.
                convertView = inflater.Inflate(Resource.Layout.InboxListItem, null);
                if (item != null)
                {
                    MessageFrom = convertView.FindViewById<TextView>(Resource.Id.lbl_inbox_messagefrom);
                    date = convertView.FindViewById<TextView>(Resource.Id.lbl_inbox_date);
                    MessageSubject = convertView.FindViewById<TextView>(Resource.Id.lbl_inbox_messagesubject);
                    TextView MessageBody = convertView.FindViewById<TextView>(Resource.Id.lbl_inbox_messagebody);
                    CircleTextViewInitials = convertView.FindViewById<TextView>(Resource.Id.lbl_inbox_initialicon);
                    // A typeface is loaded from the app assets for each of the five text fields in
                    // every row.
                    Typeface FirstRunTypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    MessageFrom.SetTypeface(FirstRunTypeface, TypefaceStyle.Bold);
                    Typeface FirstRunTypefaceTwo = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    date.SetTypeface(FirstRunTypefaceTwo, TypefaceStyle.Normal);
                    Typeface FirstRunTypefaceThree = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    MessageSubject.SetTypeface(FirstRunTypefaceThree, TypefaceStyle.Normal);
                    Typeface FirstRunTypefaceFour = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    MessageBody.SetTypeface(FirstRunTypefaceFour, TypefaceStyle.Normal);
                    Typeface FirstRunTypefaceFive = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    CircleTextViewInitials.SetTypeface(FirstRunTypefaceFive, TypefaceStyle.Normal);
                    MessageFrom.Text = item.MessageFrom;
                    date.Text = CustomDateTimeConverter.Converter(item.MessageCreatedDate);
                    MessageSubject.Text = item.MessageSubject;
                    // The date goes through CustomDateTimeConverter and the body through
                    // HTMLToStringConverterLocal before display.
                    MessageBody.Text = HTMLToStringConverterLocal.Convert(item.MessageBody);
                    if(!string.IsNullOrEmpty(MessageFrom.Text))
                    {
                        // Shows the first character of the trimmed sender name in upper case, so "
                        // bob" gives "B".
                        CircleTextViewInitials.Text = MessageFrom.Text.Trim().Substring(0, 1).ToUpper();
                    }
                    // Unread messages get bold sender, date and subject text with their own text
                    // colours, drawn over the styling set above.
                    if (item.IsRead == false)
                    {
                        MessageFrom.SetTypeface(FirstRunTypeface, TypefaceStyle.Bold);
                        date.SetTypeface(FirstRunTypeface, TypefaceStyle.Bold);
                        MessageSubject.SetTypeface(FirstRunTypeface, TypefaceStyle.Bold);
                        MessageFrom.SetTextColor(Color.ParseColor("#1E90FF"));
                        date.SetTextColor(Color.ParseColor("#9E9E9E"));
                        MessageSubject.SetTextColor(Color.ParseColor("#757575"));
                    }
                    // Tells the fragment the position of the last row drawn, which OnResume checks
                    // when the view is shown again.
                    this._inboxListFragment.selectedItem = position;
                }
            return convertView;
            }
        }
    }
}
