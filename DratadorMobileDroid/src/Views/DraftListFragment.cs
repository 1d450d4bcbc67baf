/*
 * Shows the user's draft messages in a pull-to-refresh list with a text search, loads more when
 * the list is scrolled to the bottom, and offers menu links to the inbox and sent lists. The
 * fragment wires its view events in OnViewCreated and OnResume, and each of them ends in
 * DraftListViewModel.LoadData: a filtered reload for search, an unfiltered reload for refresh, and
 * an append for scrolling. A weak subscription to ViewModel.Draft rebuilds the nested adapter
 * whenever the drafts change, and shared scroll fields let the list return near its old position
 * after a page is appended. The episode filter dialog writes the chosen episode to the main view
 * model and, when confirmed, clears the back stack and opens the appointments screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Converters;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Hosts the fragment in the content_main container of the MainViewModel activity and adds each
    /// presentation to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_main, true)]
    [Register("dratador.mobile.droid.views.DraftListFragment")]
    public class DraftListFragment : MvxFragment<DraftListViewModel>
    {
        MvxListView listView;
        DraftListCustomAdapter adapter;
        private IDisposable _draftlist;
        private int currentVisibleItemCount;
        private int currentFirstVisibleItem;
        private int TotalItemCount;
        /// <summary>
        /// Set when a bottom-of-list load starts and cleared by that load's continuation, so that
        /// idle events arriving meanwhile do not start a second load.
        /// </summary>
        private bool isFetching;
        private SwipeRefreshLayout _swipeRefresh;
        private EditText draftSearchFilterText;
        private Button draftSearchCancelBtn;
        /// <summary>
        /// True between a bottom-of-list load and the next Draft change, telling the subscription
        /// to move the list back near where the user was.
        /// </summary>
        private bool isLazyload;
        /// <summary>
        /// Last visible row at the moment a lazy load began.
        /// </summary>
        private int LastVisibleItem;
        /// <summary>
        /// Written by the adapter with the position of each row it renders; OnResume uses a value
        /// above zero to restore the scroll position, then resets it.
        /// </summary>
        public int selectedItem;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.content_draft_list, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            (Activity as MainActivity).SetCustomTitle("Draft");
            
            //Enable list view scroll bar
            ListView _listView = view.FindViewById<ListView>(Resource.Id.list_Drafts);
            // Turns on the fast-scroll thumb, which makes long draft lists quicker to move
            // through.
            _listView.FastScrollEnabled = true;

            // Enable overflow in fragment
            HasOptionsMenu = true;

            //Check if the user login is patient, if true hide the search filter on the page
            if (Constants.IsPatientLogin)
            {
                (Activity as MainActivity).epiosde_filter.Visibility = ViewStates.Gone;
            }

            _swipeRefresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.refresherdraftlist);
            if (_swipeRefresh != null)
            {
                _swipeRefresh.Refresh += RefreshLayout_Refresh;
            }

            draftSearchFilterText = view.FindViewById<EditText>(Resource.Id.draftsearchfiltertext);
            draftSearchCancelBtn = view.FindViewById<Button>(Resource.Id.draftsearchCancel_btn);

            // Each handler is removed before it is added, so a second OnViewCreated on the same
            // widgets still leaves exactly one subscription.
            draftSearchFilterText.EditorAction -= DraftSearchFilterText_EditorAction;
            draftSearchFilterText.EditorAction += DraftSearchFilterText_EditorAction;
            draftSearchFilterText.FocusChange -= DraftSearchFilterText_FocusChange;
            draftSearchFilterText.FocusChange += DraftSearchFilterText_FocusChange;
            draftSearchCancelBtn.Click -= DraftSearchCancelBtn_Click;
            draftSearchCancelBtn.Click += DraftSearchCancelBtn_Click;
        }
        void DraftSearchCancelBtn_Click(object sender, EventArgs e)
        {
            // Clearing the box and then reloading with its now empty text brings back the
            // unfiltered list.
            if (!string.IsNullOrEmpty(draftSearchFilterText.Text))
            {
                draftSearchFilterText.Text = string.Empty;
            }
            // Reloads the first page (false means replace rather than append) with the trimmed
            // search text.
            Activity.RunOnUiThread(async () =>
            {
                await ViewModel.LoadData(false, draftSearchFilterText.Text.Trim());
            });
            HideSoftInputWindow(draftSearchFilterText);
        }
        void DraftSearchFilterText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }
        void DraftSearchFilterText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only Done, Search and Go run the search and mark the action handled, while the
            // keyboard is hidden after any editor action.
            e.Handled = false;
            if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Go)
            {
                Activity.RunOnUiThread(async () =>
                {
                    await ViewModel.LoadData(false, draftSearchFilterText.Text.Trim());
                });
                e.Handled = true;
            }
            HideSoftInputWindow(draftSearchFilterText);
        }
        private void HideSoftInputWindow(object sender)
        {
            // The cast throws for a sender that is not an EditText, and a null sender is skipped.
            EditText thisEditText = (EditText)sender;
            if (thisEditText != null)
            {
                InputMethodManager thisMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                // Hides the keyboard by the window token of the given text box.
                thisMethodManager.HideSoftInputFromWindow(thisEditText.WindowToken, HideSoftInputFlags.None);
            }
        }

        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            // A new worker is made for each pull, and its completion handler clears the refreshing
            // spinner.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += Work_DoWork;
            worker.RunWorkerCompleted += Work_RunWorkerCompleted;
            worker.RunWorkerAsync();
            // Stops a pending lazy-load repositioning from moving the freshly reloaded list.
            isLazyload = false;
        }
        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _swipeRefresh.Refreshing = false;
        }

        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            // The load is called through a weak reference to this fragment.
            if (new WeakReference<MvxFragment<DraftListViewModel>>(this).TryGetTarget(out var target))
            {
                // Reloads the first page without a filter. Wait blocks the worker thread until the
                // load and its isFetching reset finish, so RunWorkerCompleted fires only after the
                // data has arrived.
                Task.Run(async () => await target.ViewModel.LoadData(false, null).ContinueWith(c => isFetching = false)).Wait();
                isLazyload = false;
            }
        }
        public override void OnResume()
        {
            base.OnResume();
            // The list is looked up through the activity each time the fragment resumes, and its
            // handlers are swapped out rather than stacked.
            listView = Activity.FindViewById<MvxListView>(Resource.Id.list_Drafts);
            listView.Scroll -= ListView_Scroll;
            listView.Scroll += ListView_Scroll;
            listView.ScrollStateChanged -= ListView_ScrollStateChanged;
            listView.ScrollStateChanged += ListView_ScrollStateChanged;

            // Drops the previous subscription before making a new one, so resuming again does not
            // leave two.
            _draftlist?.Dispose();
            _draftlist = ViewModel.WeakSubscribe(() => ViewModel.Draft, (sender, eventArgs) =>
            {
                // Any change of Draft swaps in a new adapter over the new data, which resets the
                // list to the top.
                adapter = new DraftListCustomAdapter(Activity, BindingContext, ViewModel.Draft, this);
                listView.Adapter = adapter;
                Activity.RunOnUiThread(() =>
                {
                    if (isLazyload)
                    {
                        // Works out to currentFirstVisibleItem + 1. For example, with a first
                        // visible row of 10 and a last visible row of 19, the result is 19 − (19 −
                        // 10 − 1) = 11.
                        listView.SetSelection(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem - 1));
                        isLazyload = false;
                    }
                });

            });
            if (listView != null)
            {
                // Binds whatever drafts are loaded now, without waiting for a change notification.
                adapter = new DraftListCustomAdapter(Activity, BindingContext, ViewModel.Draft, this);
                listView.Adapter = adapter;
                if (selectedItem > 0)
                {
                    // Works out to currentFirstVisibleItem, so the row that was at the top before
                    // the fragment paused goes back to the top.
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
            // Ends the Draft subscription together with the view, so changes stop reaching the
            // destroyed list.
            _draftlist?.Dispose();
        }

        void ListView_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            currentVisibleItemCount = e.VisibleItemCount;
            currentFirstVisibleItem = e.FirstVisibleItem;
            TotalItemCount = e.TotalItemCount;
        }

        void ListView_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
            ListView thisView = (ListView)sender;
            // Fires when the last row is on screen, scrolling has stopped and no load is running.
            // With 20 rows, LastVisiblePosition must be 19.
            if (thisView.LastVisiblePosition == TotalItemCount - 1 && e.ScrollState == ScrollState.Idle && !isFetching)
            {
                isFetching = true;
                Task.Run(async () =>
                {
                    // true appends the next page. The task is not awaited, and its continuation
                    // clears isFetching whether the load succeeds or fails.
                    return await ViewModel.LoadData(true, null).ContinueWith(c => isFetching = false);
                });
                isLazyload = true;
                // Records where the user stopped so that the Draft subscription can reposition
                // after the new page arrives.
                LastVisibleItem = thisView.LastVisiblePosition;
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Uses the shared global menu, and OnPrepareOptionsMenu picks which of its items this
            // screen shows.
            inflater.Inflate(Resource.Menu.global, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        //Setup menu item selection, desplay appropriate view according to menu item selection
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Inbox and sent open their list view models through the navigation service, and every
            // other item goes to the base handler.
            switch (item.ItemId)
            {
                case Resource.Id.menu_inbox:
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<InboxListViewModel>();
                    return true;
                case Resource.Id.menu_sent:
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SentListViewModel>();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // Since this is the draft screen, its own menu entry is hidden and only the other two
            // folders are offered.
            menu.FindItem(Resource.Id.menu_inbox).SetVisible(true);
            menu.FindItem(Resource.Id.menu_sent).SetVisible(true);
            menu.FindItem(Resource.Id.menu_draft).SetVisible(false);

            base.OnPrepareOptionsMenu(menu);
        }
        /// <summary>
        /// Draws each draft message as a row and reports the fragment the position of every row it
        /// renders.
        /// </summary>
        private class DraftListCustomAdapter : MvxAdapter<Core.Model.DraftResponse>
        {
            private DraftResponse draftlistitems;
            readonly LayoutInflater inflater;
            private TextView drafttext;
            TextView MessageFrom;
            TextView date;
            TextView MessageSubject;
            TextView CircleTextViewInitials;
            private DraftListFragment _draftListFragment;
            public DraftListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, DraftResponse draftlistitems, DraftListFragment draftListFragment)
            : base(context, bindingContext)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                this.draftlistitems = draftlistitems;
                _draftListFragment = draftListFragment;
            }

            /// <summary>
            /// Counts the Messages of the bound response, or gives 0 when no response was given.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (draftlistitems != null)
                    {
                        return draftlistitems.Messages.ToArray().Length;
                    }
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Returns the position itself rather than the message, and GetItemId does the same.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            /// <summary>
            /// Each position is given its own view type.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Picks the message at this position from a fresh array of Messages.
                Messages draftitems = draftlistitems.Messages.ToArray()[position];
                // A new row layout is inflated on every call, and the passed-in convertView is not
                // reused.
                convertView = inflater.Inflate(Resource.Layout.draftlistlistitem, null);

                if (draftitems != null)
                {

                    MessageFrom = convertView.FindViewById<TextView>(Resource.Id.drafttext1);
                    date = convertView.FindViewById<TextView>(Resource.Id.draftlistitemVisitDate);
                    MessageSubject = convertView.FindViewById<TextView>(Resource.Id.draftlistitemMessageSubject);
                    var draftlistitemsBody = convertView.FindViewById<TextView>(Resource.Id.draftlistitemsBody);
                    CircleTextViewInitials = convertView.FindViewById<TextView>(Resource.Id.CircletextViewInitials);

                    // The sender is shown in bold only when it is present, and the date, subject,
                    // body and initials are always set in the normal weight.
                    if (draftitems.MessageFrom != null)
                    {
                        MessageFrom.Text = draftitems.MessageFrom;
                        Typeface personListItemsFontName = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                        MessageFrom.SetTypeface(personListItemsFontName, TypefaceStyle.Bold);
                    }

                    Typeface datetypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    date.SetTypeface(datetypeface, TypefaceStyle.Normal);

                    Typeface MessageSubjecttypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    MessageSubject.SetTypeface(MessageSubjecttypeface, TypefaceStyle.Normal);

                    Typeface draftlistitemsbodytypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    draftlistitemsBody.SetTypeface(draftlistitemsbodytypeface, TypefaceStyle.Normal);

                    Typeface CircleTextViewInitialstypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    CircleTextViewInitials.SetTypeface(CircleTextViewInitialstypeface, TypefaceStyle.Normal);

                    // The date and body are formatted by converters, and the body converter turns
                    // the HTML message body into plain text.
                    date.Text = CustomDateTimeConverter.Converter(draftitems.MessageCreatedDate);
                    MessageSubject.Text = draftitems.MessageSubject;
                    draftlistitemsBody.Text = HTMLToStringConverterLocal.Convert(draftitems.MessageBody);
                    // Shows one capital letter in the circle: the sender's first letter, or the
                    // logged-in user's first letter when the sender is null or empty. For example,
                    // a sender of " abc" gives "A".
                    CircleTextViewInitials.Text = String.IsNullOrEmpty(draftitems.MessageFrom) ? UserAccount.UserName.Trim().Substring(0, 1).ToUpper() : MessageFrom.Text.Trim().Substring(0, 1).ToUpper();

                    // Ends holding the last position rendered, which OnResume reads.
                    _draftListFragment.selectedItem = position;
                }
                return convertView;
            }
        }
    }

    //Episodes Filter Dialog Custom Window
    public class EpisodesFilterDialogFragment : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Lets the user pick an episode from a spinner; the choice is written into the main view
        /// model, and on OK it is also saved to the user account.
        /// </summary>
        MainActivity _mainActivity;
        MainViewModel _mainViewModel;

        List<string> _episodes;
        Spinner episodeSpinner;
        Button episodeCancelBtn;
        Button episodeOkBtn;
        List<Episode> _episodeList;

        public EpisodesFilterDialogFragment()
        {
        }

        public EpisodesFilterDialogFragment(MainActivity mainActivity, MainViewModel mainViewModel, List<Episode> episodeList)
        {
            _mainActivity = mainActivity;
            _mainViewModel = mainViewModel;
            _episodeList = episodeList;
            if (_episodeList != null)
            {   //Desplay episode (name)
                // The names are kept in the same order as _episodeList, so a spinner position can
                // be mapped straight back to its Episode.
                _episodes = _episodeList.Select(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// Set by OK when an episode id exists; OnDestroyView reads it to decide whether to reset
        /// navigation.
        /// </summary>
        public bool IsBackStackEventSelected { set; get; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_filterwindow, container, false);
            //All controls(spinner, cancel button, ok button)
            episodeSpinner = view.FindViewById<Spinner>(Resource.Id.episodespinner);
            episodeOkBtn = view.FindViewById<Button>(Resource.Id.epis_ok_btn);
            episodeOkBtn.Click -= EpisodeOkBtn_Click;
            episodeOkBtn.Click += EpisodeOkBtn_Click;
            episodeCancelBtn = view.FindViewById<Button>(Resource.Id.epis_cancel_btn);
            episodeCancelBtn.Click -= EpisodeCancelBtn_Click;
            episodeCancelBtn.Click += EpisodeCancelBtn_Click;

            // Outside taps and the back key cannot close the dialog, so only the OK and Cancel
            // buttons end it.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            //Set up episode spinner
            GetEspisodesSpinner();

            return view;
        }

        private void EpisodeOkBtn_Click(object sender, EventArgs e)
        {
            // The id is copied only when the view model holds one, and the dialog is dismissed
            // either way.
            if (_mainViewModel != null && _mainViewModel.EpisodeTypeId.HasValue)
            {
                UserAccount.User.EpisodeId = Convert.ToInt64(_mainViewModel.EpisodeTypeId);
                IsBackStackEventSelected = true;
            }
            Dismiss();
        }

        public void GetEspisodesSpinner()
        {
            if (_episodes != null)
            {
                // The spinner is filled only when an episode list was given to the constructor.
                var adapter = new ArrayAdapter<string>(_mainActivity, Android.Resource.Layout.SimpleSpinnerItem, _episodes);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                episodeSpinner.Adapter = adapter;

                if (_mainViewModel.EpisodeTypeId.HasValue)
                {
                    // Preselects the episode already chosen in the view model. FindIndex returns
                    // -1 when no episode has that id.
                    var episodeIndex = _episodeList.FindIndex(a => a.Id == _mainViewModel.EpisodeTypeId);
                    episodeSpinner.SetSelection(episodeIndex);
                }
                episodeSpinner.ItemSelected -= (spinnerSender, ItemSelectedEvg) => Episode_field_spinner(spinnerSender, ItemSelectedEvg, _episodes);
                episodeSpinner.ItemSelected += (spinnerSender, ItemSelectedEvg) => Episode_field_spinner(spinnerSender, ItemSelectedEvg, _episodes);
            }
        }

        //Spinner event (On item selection method)
        void Episode_field_spinner(object spinnerSender, AdapterView.ItemSelectedEventArgs itemSelectedEvg, List<string> episodes)
        {
            var spinner = spinnerSender as Spinner;
            // Each selection writes the name and id into the view model at once, so they are
            // already changed before OK or Cancel is pressed.
            _mainViewModel.EpisodeTypeName = spinner.SelectedItem.ToString();
            int selected_position = spinner.SelectedItemPosition;
            // Uses the spinner position as an index into _episodeList, which depends on the names
            // and episodes being in the same order.
            _mainViewModel.EpisodeTypeId = _episodeList[selected_position].Id;
        }

        //Dismiss the episode dialog window when cancel btn is clicked
        void EpisodeCancelBtn_Click(object sender, EventArgs e)
        {
            // Closes the dialog without setting IsBackStackEventSelected, so the navigation in
            // OnDestroyView is skipped.
            Dialog.Dismiss();
        }

        //This method should be invoked when dialog box is done and dismissed
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // After an OK, this pops every back stack entry by its id, inclusively, and then opens
            // the patient appointments screen.
            if (IsBackStackEventSelected)
            {
                Android.Support.V4.App.FragmentManager fm = Activity.SupportFragmentManager;
                //pop-up to the first fragment in the stack
                for (int i = 0; i < Activity.SupportFragmentManager.BackStackEntryCount; ++i)
                {
                    int backstackid = Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;
                    fm.PopBackStack(backstackid, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
                }
                // Cleared before navigating so that a later view teardown does not repeat the
                // reset.
                IsBackStackEventSelected = false;
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PatientAppointmentsViewModel>();
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog dialog = Dialog;

            if (dialog != null)
            {
                // Setting width/height parameters on the window of the DialogFragment
                int width = ViewGroup.LayoutParams.MatchParent;//For full width, assign the value ViewGroup.LayoutParams.MatchParent
                int height = ViewGroup.LayoutParams.WrapContent;
                dialog.Window.SetLayout(width, height);
            }
        }
    }
}
