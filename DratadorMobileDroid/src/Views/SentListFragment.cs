/*
 * Shows sent messages in a list, with a search box, pull-to-refresh and loading of more items when
 * the list is scrolled to its end. Each load goes through the view model's LoadData. The fragment
 * watches the view model's Sent property and, on every change, replaces the adapter that turns
 * each message into a row. Scroll handlers keep the first visible position and total count in
 * fields, which are later used to put the list back near where the user was after a lazy load or
 * on resume. The isFetching and isLazyload flags are shared between the scroll, refresh and
 * subscription handlers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Converters;
using Dratador.Mobile.Droid.Extensions;
using MvvmCross;
using MvvmCross.Navigation;
using System.Threading;
using System.Threading.Tasks;
using PCLCrypto;
using Android.Text.Method;
using Newtonsoft.Json;
using MvvmCross.Platforms.Android.Views;
using System.Timers;
using Android.Database;
using MvvmCross.Binding.BindingContext;
using Refractored.Controls;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Placed in MainViewModel's content frame; the work is driven by lifecycle callbacks and by
    /// the view events wired in OnViewCreated and OnResume.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, int.MinValue, int.MinValue, int.MinValue, int.MinValue, int.MinValue)]
	[Register("dratador.mobile.droid.views.SentListFragment")]
	public class SentListFragment : MvxFragment<SentListViewModel>
	{
        MvxListView listView;
        SentListCustomAdapter adapter;
        /// <summary>
        /// Subscription to ViewModel.Sent changes; it is disposed before each resubscribe in
        /// OnResume and in OnDestroyView, so only one handler rebuilds the adapter.
        /// </summary>
        private IDisposable _sentlist;

        /// <summary>
        /// Updated by ListView_Scroll on every scroll; currentFirstVisibleItem feeds the position
        /// restore and TotalItemCount feeds the end-of-list check.
        /// </summary>
        int currentVisibleItemCount;
        int currentFirstVisibleItem;
        int TotalItemCount;
        /// <summary>
        /// True while a lazy load started from the end of the list is running; it blocks a second
        /// one until the load's continuation sets it back to false.
        /// </summary>
        bool isFetching;

        SwipeRefreshLayout _swipeRefresh;

        EditText sentSearchFilterText;
        Button sentSearchCancelBtn;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// Inflating through the binding context lets the MvvmCross bindings in the layout
			// attach to this fragment's view model.
			return this.BindingInflate(Resource.Layout.Fragment_Sent_List, null);
		}

        /// <summary>
        /// Set when a lazy load starts, so the next Sent change scrolls back near the old position;
        /// it is cleared by refresh and after the restore.
        /// </summary>
        bool isLazyload;

        /// <summary>
        /// Position of the last visible row at the moment the lazy load was triggered.
        /// </summary>
        int LastVisibleItem;

        /// <summary>
        /// Set by the adapter to the position of each row it builds; a value above zero on resume
        /// means rows past the first were built, so the old position is restored.
        /// </summary>
        public int selectedItem;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Sent");

            view.FindViewById<ListView>(Resource.Id.sendListView).FastScrollEnabled = true;

            // Needed for OnCreateOptionsMenu and OnPrepareOptionsMenu to be called for this
            // fragment.
            HasOptionsMenu = true;

            if (Constants.IsPatientLogin)
            {
                (Activity as MainActivity).epiosde_filter.Visibility = ViewStates.Gone;
            }

            _swipeRefresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            if (_swipeRefresh != null)
            {
                _swipeRefresh.Refresh += RefreshLayout_Refresh;
            }

            sentSearchFilterText = view.FindViewById<EditText>(Resource.Id.sentSearchFilterText);
            sentSearchCancelBtn= view.FindViewById<Button>(Resource.Id.sentSearchCancelBtn);

            // Removing before adding keeps a single handler attached if this runs again for the
            // same views.
            sentSearchFilterText.EditorAction -= SentSearchFilterText_EditorAction;
            sentSearchFilterText.EditorAction += SentSearchFilterText_EditorAction;

            sentSearchFilterText.FocusChange -= SentSearchFilterText_FocusChange;
            sentSearchFilterText.FocusChange += SentSearchFilterText_FocusChange;

            sentSearchCancelBtn.Click -= SentSearchCancelBtn_Click;
            sentSearchCancelBtn.Click += SentSearchCancelBtn_Click;
        }

        //Clear the string in search field and load all data.
        private void SentSearchCancelBtn_Click(object sender, EventArgs e)
        {
            // Clearing first means the reload below runs with an empty filter, which Trim leaves
            // empty.
            if (!String.IsNullOrEmpty(sentSearchFilterText.Text))
            {
                sentSearchFilterText.Text = string.Empty;
            }
            // The reload is posted to the UI thread and not awaited here, so the keyboard is
            // hidden before the load finishes.
            Activity.RunOnUiThread(async () =>
            {
                await ViewModel.LoadData(false, sentSearchFilterText.Text.Trim());
            });
            HideSoftInputWindow(sentSearchFilterText);
        }

        private void SentSearchFilterText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                //Hide the keypad when the search box loses focus
                HideSoftInputWindow(sender);
            }
        }

        private void SentSearchFilterText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Left unhandled for other IME actions so their default behaviour still runs; the
            // keyboard is hidden whatever the action was.
            e.Handled = false;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Search || e.ActionId == Android.Views.InputMethods.ImeAction.Go || e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            { 
                Activity.RunOnUiThread(async () =>
                {
                    await ViewModel.LoadData(false, sentSearchFilterText.Text.Trim());
                });
                e.Handled = true;
            }
            HideSoftInputWindow(sentSearchFilterText);
        }

        private void HideSoftInputWindow(object sender)
        {
            // The cast throws for anything that is not an EditText; the null check only covers a
            // null sender.
            EditText _sender = (EditText)sender;
            if (_sender != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(_sender.WindowToken, 0);
            }
        }

        /// <summary>
        /// Reloads the sent messages in the background when the user pulls to refresh.
        /// </summary>
       private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            // A new worker is created per pull: Work_DoWork does the load off the UI thread, and
            // Work_RunWorkerCompleted stops the spinner when it ends.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += Work_DoWork;
            worker.RunWorkerCompleted += Work_RunWorkerCompleted;
            worker.RunWorkerAsync();
            // Cleared so the Sent change caused by this reload does not trigger the lazy-load
            // scroll restore.
            isLazyload = false;
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _swipeRefresh.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            // The load runs only if TryGetTarget yields the fragment.
            var weakReference = new WeakReference<MvxFragment<SentListViewModel>>(this);


            if (weakReference.TryGetTarget(out var target))
            {
                // Wait blocks the worker thread until LoadData and its continuation finish, so the
                // completed event, and with it the spinner stop, follows the reload. The
                // continuation runs whether the load succeeds or fails and clears isFetching.
                Task.Run(async () => {

                    return await target.ViewModel.LoadData(false, null).ContinueWith(c =>
                    {
                        return isFetching = false;
                    });

                }).Wait();

                isLazyload = false;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The list is looked up again on each resume, and its scroll handlers are reattached
            // without duplicates.
            listView = Activity.FindViewById<MvxListView>(Resource.Id.sendListView);

            listView.Scroll -= ListView_Scroll;
            listView.Scroll += ListView_Scroll;
            listView.ScrollStateChanged -= ListView_ScrollStateChanged;
            listView.ScrollStateChanged += ListView_ScrollStateChanged;

            // Any previous subscription is disposed first, so repeated resumes do not stack
            // handlers.
            _sentlist?.Dispose();
            _sentlist = this.ViewModel.WeakSubscribe(() => this.ViewModel.Sent, (sender, eventArgs) => {

                // Each Sent change replaces the adapter with one holding the new value instead of
                // updating the old one.
                adapter = new SentListCustomAdapter(Activity, (IMvxAndroidBindingContext)this.BindingContext, this.ViewModel.Sent, this);
                listView.Adapter = adapter;

                Activity.RunOnUiThread(() =>
                {

                    if (isLazyload)
                    {
                        // Works out to currentFirstVisibleItem + 1. With LastVisibleItem 19 and
                        // first visible 10: 19 - (19 - 10 - 1) = 11.
                        listView.SetSelection(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem - 1));
                        isLazyload = false;
                    }

                });

            });

            if (listView != null)
            {
                adapter = new SentListCustomAdapter(Activity, (IMvxAndroidBindingContext)this.BindingContext, this.ViewModel.Sent, this);
                listView.Adapter = adapter;

                if(selectedItem > 0)
                {
                    // Works out to currentFirstVisibleItem, e.g. 19 - (19 - 10) = 10, which
                    // returns to the row that was first on screen. selectedItem stays 0 until the
                    // adapter builds rows again.
                    listView.SetSelection(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem));
                    selectedItem = 0;
                }
                
            }
            

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Stops Sent changes from touching listView and the adapter once the view is gone.
            _sentlist?.Dispose();
        }

  

        private void ListView_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            currentVisibleItemCount = e.VisibleItemCount;
            currentFirstVisibleItem = e.FirstVisibleItem;
            TotalItemCount = e.TotalItemCount;
        }

        private void ListView_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {

            // A lazy load starts only when the last row is on screen, scrolling has stopped and no
            // load is running; with 20 items, for example, the last visible position must be 19.
            if (((ListView)sender).LastVisiblePosition == TotalItemCount - 1 && e.ScrollState == ScrollState.Idle && !isFetching)
            {

                isFetching = true;

                // Not awaited, so the handler returns at once. isFetching is cleared in the
                // continuation once LoadData ends, whatever its outcome. True is passed here,
                // where search and refresh pass false.
                Task.Run(async () => {

                    return await this.ViewModel.LoadData(true, sentSearchFilterText.Text.Trim()).ContinueWith(c =>
                    {
                        return isFetching = false;
                    });

                });

                isLazyload = true;

                // Stored for the position restore done when the resulting Sent change arrives.
                LastVisibleItem = ((ListView)sender).LastVisiblePosition;
            }

        }


        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {

            inflater.Inflate(Resource.Menu.MessageMenu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Inbox and drafts navigate through the MvvmCross navigation service and report the
            // item as handled; other items go to the base class.
            switch (item.ItemId)
            {
                case Resource.Id.inbox_menu:
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<InboxListViewModel>(null, default(CancellationToken));
                    return true;
                case Resource.Id.draft_menu:
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<DraftListViewModel>(null, default(CancellationToken));
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // Sent is hidden because this screen already is the sent list; inbox and drafts stay
            // reachable.
            menu.FindItem(Resource.Id.inbox_menu).SetVisible(true);
            menu.FindItem(Resource.Id.sent_menu).SetVisible(false);
            menu.FindItem(Resource.Id.draft_menu).SetVisible(true);
            base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Builds one row per message of the SentResponse given at construction.
        /// </summary>
        private class SentListCustomAdapter : MvxAdapter<SentResponse>
        {
            SentResponse sentlistitems;
            private readonly LayoutInflater inflater;
            Context acontext;

            TextView messageFrom;
            TextView messageDate;
            TextView messageSubject;
            TextView CircleTextViewInitials;
            TextView messageDetail;

            SentListFragment _sentListFragment;

            public SentListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, SentResponse sentlistitems, SentListFragment sentListFragment)
                : base(context, bindingContext)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                this.sentlistitems = sentlistitems;
                acontext = context;
                _sentListFragment = sentListFragment;
            }

            public override int Count
            {
                get
                {
                    if (sentlistitems != null)
                    {
                        // A null response gives 0 rows; Messages is copied to an array just to
                        // count it.
                        return sentlistitems.Messages.ToArray().Length;
                    }
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                // Both the id and the item object are the row position.
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                // Each position reports its own view type.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A fresh row is inflated on each call; the convertView passed in is not reused.
                var message = sentlistitems.Messages.ToArray()[position];
                convertView = inflater.Inflate(Resource.Layout.SentListItem, null);

                if (message != null)
                {
                    CircleTextViewInitials = convertView.FindViewById<TextView>(Resource.Id.CircleTextViewInitials);
                    messageFrom = convertView.FindViewById<TextView>(Resource.Id.messageTo);
                    messageDate = convertView.FindViewById<TextView>(Resource.Id.messageDate);
                    messageSubject = convertView.FindViewById<TextView>(Resource.Id.messageSubject);
                    messageDetail = convertView.FindViewById<TextView>(Resource.Id.messageDetail);

                    // The font is loaded from the assets for each row built.
                    Typeface quicksandMedium = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    messageFrom.SetTypeface(quicksandMedium, TypefaceStyle.Bold);
                    messageDate.SetTypeface(quicksandMedium, TypefaceStyle.Normal);
                    messageSubject.SetTypeface(quicksandMedium, TypefaceStyle.Normal);
                    messageDetail.SetTypeface(quicksandMedium, TypefaceStyle.Normal);
                    CircleTextViewInitials.SetTypeface(quicksandMedium, TypefaceStyle.Normal);

                    messageFrom.Text = message.MessageTO;
                    messageDate.Text = CustomDateTimeConverter.Converter(message.MessageCreatedDate);
                    messageSubject.Text = message.MessageSubject;
                    messageDetail.Text = HTMLToStringConverterLocal.Convert(message.MessageBody);

                    // The initial is the first character of the trimmed recipient, upper-cased, so
                    // " team " gives "T"; with no recipient, the user's name is used instead.
                    if (!string.IsNullOrEmpty(message.MessageTO))
                    {
                        CircleTextViewInitials.Text = messageFrom.Text.Trim().Substring(0, 1).ToUpper();
                    }
                    else
                    {
                        CircleTextViewInitials.Text = UserAccount.UserName.Trim().Substring(0, 1).ToUpper();
                    }

                    // Records the last built position for the restore in OnResume.
                    _sentListFragment.selectedItem = position;
                }

                return convertView;
            }
        }
    }
}
