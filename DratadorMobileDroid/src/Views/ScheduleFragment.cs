/*
 * Shows the view model's grouped schedules as a scrolling list of header rows and schedule rows,
 * and wires the toolbar, search box, pull-to-refresh and swipe actions around that list.
 * ScheduleFragment sets up views and toolbar buttons in OnViewCreated, subscribes weakly to the
 * ScheduleViewModel in OnResume, and undoes both in OnDestroyView. Each change to GroupedSchedules
 * is flattened into one list of ScheduleResponseWrapper rows, which ScheduleRecyclerAdapter, the
 * swipe callback and the header decoration all read. Data comes from LoadData: false on
 * pull-to-refresh and after approval, true when scrolling reaches the end. The static flag
 * Common.IsPdfDocumentLoaded lets only one document load run at a time, across the fragment and
 * the adapter.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Converters;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using AlertDialog = Android.App.AlertDialog;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Registers the fragment for presentation by MvvmCross under MainViewModel and under a fixed
    /// Java class name; the numeric argument is passed through as it stands.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), 2131624632, true)]
    [Register("dratador.mobile.droid.views.ScheduleFragment")]
    public class ScheduleFragment : MvxFragment<ScheduleViewModel>
    {
        /// <summary>
        /// Static, so one Intent instance is shared by every ScheduleFragment in the process.
        /// </summary>
        public static Intent header = new Intent();
        /// <summary>
        /// Static, so the dialog outlives any one fragment instance; LoadProgressDialog replaces it
        /// on every OnViewCreated, and the sync handler rebuilds it if it is null.
        /// </summary>
        public static AlertDialog ScheduleSynchAllFileProgressBar = null;

        /// <summary>
        /// Holds rows picked by the user; the HasFilter subscription in OnResume empties it
        /// whenever the filter is removed.
        /// </summary>
        public List<Schedule> selectedList;
        public ImageButton toolbar_has_filter;
        /// <summary>
        /// A value above zero makes OnResume scroll back to the saved first visible row and then
        /// resets this to 0, so the restore happens once per set.
        /// </summary>
        public int selectedItem;
        public bool IsClearFilter;
        public bool IsLoadingPdf;
        public RelativeLayout relative;
        private IDisposable _scheduleCountChanged;
        private IDisposable _clearFilter;
        private IDisposable _groupSchedule;
        /// <summary>
        /// The next four fields feed the scroll-restore arithmetic in OnResume,
        /// BindScheduleListView and SetScheduleListScrollPosition.
        /// </summary>
        private int currentVisibleItemCount;
        private int currentFirstVisibleItem;
        private int TotalItemCount;
        private int LastVisibleItem;
        /// <summary>
        /// Set before a lazy load starts and cleared by the load's continuation, so the scroll
        /// listener cannot queue a second page while one is in flight.
        /// </summary>
        private bool isFetching;
        private SwipeRefreshLayout _swipeRefresh;
        /// <summary>
        /// When true, the next BindScheduleListView scrolls to one row past the saved first visible
        /// row and then clears the flag.
        /// </summary>
        private bool isLazyload;
        public int scrollPosition;
        private EditText editText_searchview;
        private Button cancel_btn;
        private ImageButton toolbarSynchAllFiles;
        private MainActivity _thisActivity;
        private LinearLayout RadialMenuLayout;
        public CustomRecyclerView ScheduleRecyclerView;
        private LinearLayoutManager mLayoutManager;
        private ScheduleRecyclerAdapter _mAdapter;
        /// <summary>
        /// Once true, GroupedSchedules changes only swap the current adapter's items instead of
        /// building a new adapter through BindScheduleListView.
        /// </summary>
        private bool isDataLoaded;
        /// <summary>
        /// Built on the first non-empty bind; later binds and data changes only repoint its
        /// ScheduleList at the new flattened list.
        /// </summary>
        private SwipeToDeleteCallback swipeHandler;
        public ScheduleItemRecyclerViewHolder viewHolder;
        private HeaderItemDecoration headerItemDecoration;
        /// <summary>
        /// Public so the nested adapter can re-attach it to ScheduleRecyclerView after opening the
        /// more-options dialog.
        /// </summary>
        public ItemTouchHelper itemTouchHelper;

        public ScheduleFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates through MvvmCross so bindings in the layout resolve against
            // ScheduleViewModel; the view is not attached to container here.
            return this.BindingInflate(2131034398, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The rest of the fragment assumes the host is a MainActivity; with any other host
            // this is null and the calls below throw.
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Schedules");
            relative = view.FindViewById<RelativeLayout>(2131624289);
            _swipeRefresh = view.FindViewById<SwipeRefreshLayout>(2131624295);
            if (_swipeRefresh != null)
            {
                // Removing before adding keeps exactly one Refresh handler when the view is
                // created again on the same layout object.
                _swipeRefresh.Refresh -= RefreshLayout_Refresh;
                _swipeRefresh.Refresh += RefreshLayout_Refresh;
            }
            _thisActivity.FindViewById<ImageButton>(2131625688).Visibility = ViewStates.Visible;
            toolbar_has_filter = _thisActivity.FindViewById<ImageButton>(2131625690);
            var transcriptionButton = _thisActivity.FindViewById<ImageButton>(2131625692);
            transcriptionButton.Visibility = ViewStates.Gone;
            // Unhooking before hooking keeps a single handler on the activity-owned button, which
            // survives across fragment views.
            transcriptionButton.Click -= TlbrTranscription_Click;
            transcriptionButton.Click += TlbrTranscription_Click;
            // The filter indicator mirrors HasFilter only at creation time; later HasFilter
            // changes are handled by the subscription in OnResume.
            if (ViewModel.HasFilter)
            {
                toolbar_has_filter.Visibility = ViewStates.Visible;
            }
            else
            {
                toolbar_has_filter.Visibility = ViewStates.Gone;
            }
            isLazyload = false;
            if (selectedList == null)
            {
                selectedList = new List<Schedule>();
            }
            // Removes the Date, Provider, Location, Patient and Dictation Status extras from the
            // shared MainActivity.dataPage intent, so none of these five keys are present once the
            // schedule screen starts.
            if (MainActivity.dataPage.HasExtra("Date"))
            {
                MainActivity.dataPage.RemoveExtra("Date");
            }
            if (MainActivity.dataPage.HasExtra("Provider"))
            {
                MainActivity.dataPage.RemoveExtra("Provider");
            }
            if (MainActivity.dataPage.HasExtra("Location"))
            {
                MainActivity.dataPage.RemoveExtra("Location");
            }
            if (MainActivity.dataPage.HasExtra("Patient"))
            {
                MainActivity.dataPage.RemoveExtra("Patient");
            }
            if (MainActivity.dataPage.HasExtra("Dictation Status"))
            {
                MainActivity.dataPage.RemoveExtra("Dictation Status");
            }
            toolbarSynchAllFiles = _thisActivity.FindViewById<ImageButton>(2131625705);
            // Counts roles whose RoleId equals 5; any match hides the sync button, otherwise it is
            // shown.
            if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(5)).Count() > 0)
            {
                toolbarSynchAllFiles.Visibility = ViewStates.Gone;
            }
            else
            {
                toolbarSynchAllFiles.Visibility = ViewStates.Visible;
            }
            editText_searchview = view.FindViewById<EditText>(2131624291);
            cancel_btn = _thisActivity.FindViewById<Button>(2131624292);
            LoadProgressDialog();
            RadialMenuLayout = (Activity as MainActivity).FindViewById<LinearLayout>(2131624253);
            RadialMenuLayout.Visibility = ViewStates.Visible;
            ScheduleRecyclerView = view.FindViewById<CustomRecyclerView>(2131625597);
            if (ScheduleRecyclerView != null)
            {
                ScheduleRecyclerView.HasFixedSize = true;
                mLayoutManager = new LinearLayoutManager(Activity);
                var onScrollListener = new XamarinRecyclerViewOnScrollListener(mLayoutManager);
                onScrollListener.LoadMoreEvent += (sender, e, totalItemCount) =>
                {
                    // Loads the next page only when the last visible position is the final row and
                    // no load is running; with 30 rows, last visible position 29 equals 30 - 1, so
                    // a load starts.
                    if (((LinearLayoutManager)ScheduleRecyclerView.GetLayoutManager()).FindLastVisibleItemPosition() == totalItemCount - 1 && !isFetching)
                    {
                        isFetching = true;
                        // Runs LoadData(true) on the thread pool; the continuation clears
                        // isFetching whether the load succeeds or fails, since ContinueWith runs
                        // in both cases.
                        Task.Run(async () => await ViewModel.LoadData(true).ContinueWith(c => isFetching = false));
                        // Set right after the load is queued, so GroupedSchedules changes from
                        // then on take the in-place SetItems path in OnResume's subscription.
                        isDataLoaded = true;
                    }
                };
                ScheduleRecyclerView.AddOnScrollListener(onScrollListener);
                // The same LinearLayoutManager is given to the scroll listener and the recycler
                // view, so the listener's counts and the cast in the load handler refer to one
                // manager.
                ScheduleRecyclerView.SetLayoutManager(mLayoutManager);
            }
            // Runs after the role check above, so this administrative-role test is what decides
            // the sync button's visibility when OnViewCreated returns.
            if (Utilities.IsAdministartiveRoles())
            {
                toolbarSynchAllFiles.Visibility = ViewStates.Visible;
            }
            else
            {
                toolbarSynchAllFiles.Visibility = ViewStates.Gone;
            }
            // Unhook then hook, keeping one Click handler on the activity-owned button across
            // repeated view creation.
            toolbarSynchAllFiles.Click -= ToolbarSynchAllFiles_Click;
            toolbarSynchAllFiles.Click += ToolbarSynchAllFiles_Click;
            _thisActivity.tlbrFilterQuickAppointment.Visibility = ViewStates.Visible;
        }

        private void LoadProgressDialog()
        {
            // Builds a non-cancelable dialog from a layout resource and stores it in the static
            // field; it is only shown later by the sync handler.
            var builder = new AlertDialog.Builder(_thisActivity);
            builder.SetCancelable(false);
            builder.SetView(2131034308);
            ScheduleSynchAllFileProgressBar = builder.Create();
        }

        /// <summary>
        /// Shows the progress dialog, awaits SyncAllDictationFilesAsync on a pool thread, then
        /// dismisses the dialog on the UI thread, so the UI stays responsive while files sync.
        /// </summary>
        private void ToolbarSynchAllFiles_Click(object sender, EventArgs e)
        {
            try
            {
                // The static dialog may have been cleared elsewhere, so it is rebuilt against the
                // current activity before use.
                if (ScheduleSynchAllFileProgressBar == null)
                {
                    LoadProgressDialog();
                }
                _thisActivity.RunOnUiThread(() =>
                {
                    // Show and Dismiss are marshalled back with RunOnUiThread because dialog calls
                    // must run on the UI thread, while the await runs on the pool.
                    Task.Run(async () =>
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            ScheduleSynchAllFileProgressBar.Show();
                        });
                        await ViewModel.SyncAllDictationFilesAsync();
                        _thisActivity.RunOnUiThread(() =>
                        {
                            // Dismisses only a dialog that exists and is still showing, so a
                            // dialog already closed or cleared is not touched.
                            if (ScheduleSynchAllFileProgressBar != null && ScheduleSynchAllFileProgressBar.IsShowing)
                            {
                                ScheduleSynchAllFileProgressBar.Dismiss();
                            }
                        });
                    });
                });
            }
            catch (Exception ex)
            {
                // Reports the exception through the view model and closes the dialog if it is up,
                // so the screen is not left blocked by the non-cancelable dialog.
                ViewModel.PostException(ex);
                _thisActivity.RunOnUiThread(() =>
                {
                    if (ScheduleSynchAllFileProgressBar != null && ScheduleSynchAllFileProgressBar.IsShowing)
                    {
                        ScheduleSynchAllFileProgressBar.Dismiss();
                    }
                });
            }
        }

        private void TlbrTranscription_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToExternalDictation();
        }

        /// <summary>
        /// Re-attaches search and cancel handlers and renews the three view-model subscriptions on
        /// every resume; OnDestroyView removes them again.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (editText_searchview != null)
            {
                editText_searchview.FocusChange -= EditText_searchview_FocusChange;
                editText_searchview.FocusChange += EditText_searchview_FocusChange;
                editText_searchview.EditorAction -= EditText_searchview_EditorAction;
                editText_searchview.EditorAction += EditText_searchview_EditorAction;
            }
            if (cancel_btn != null)
            {
                cancel_btn.Click -= Cancel_btn_Click;
                cancel_btn.Click += Cancel_btn_Click;
            }
            // Each subscription token is disposed before being replaced, so repeated resumes do
            // not stack handlers on the same property.
            _clearFilter?.Dispose();
            _clearFilter = ViewModel.WeakSubscribe(() => ViewModel.HasFilter, (sender, eventArgs) =>
            {
                // Fires only when HasFilter turns false: the search text is emptied and any
                // selected rows are forgotten.
                if (!ViewModel.HasFilter)
                {
                    editText_searchview.Text = string.Empty;
                    if (selectedList.Count > 0)
                    {
                        selectedList.Clear();
                    }
                }
            });
            _scheduleCountChanged?.Dispose();
            _scheduleCountChanged = ViewModel.WeakSubscribe(() => ViewModel.ScheduleTitle, (sender, eventArgs) =>
            {
                _thisActivity.SetCustomTitle(ViewModel.ScheduleTitle);
            });
            // Sets the title once right away, because the subscription above only reacts to later
            // ScheduleTitle changes.
            _thisActivity.SetCustomTitle(ViewModel.ScheduleTitle);
            if (selectedItem > 0)
            {
                // LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem) reduces to
                // currentFirstVisibleItem; for example 20 - (20 - 7) = 7, so the list returns to
                // row 7.
                ScheduleRecyclerView.ScrollToPosition(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem));
                selectedItem = 0;
            }
            _groupSchedule?.Dispose();
            _groupSchedule = ViewModel.WeakSubscribe(() => ViewModel.GroupedSchedules, (sender, eventArgs) =>
            {
                // Before any lazy load has been started, every change rebuilds adapter, swipe
                // handler and decoration through BindScheduleListView.
                if (!isDataLoaded)
                {
                    BindScheduleListView();
                    return;
                }
                // Flattens groups into rows: groups A (2 schedules) and B (1) become HeaderA, a1,
                // a2, HeaderB, b1, so headers sit at positions 0 and 3.
                var items = new List<ScheduleResponseWrapper>();
                if (ViewModel.GroupedSchedules != null && ViewModel.GroupedSchedules.Count > 0)
                {
                    foreach (var group in ViewModel.GroupedSchedules)
                    {
                        // Header rows are wrappers with no schedule data, only ScheduleHeader text
                        // and the Header type; OnBindViewHolder detects them by the non-null
                        // ScheduleHeader.
                        items.Add(new ScheduleResponseWrapper(null, null) { ScheduleHeader = group.HeaderName, type = ItemType.Header });
                        foreach (var schedule in group.Schedules)
                        {
                            // Each schedule wrapper is marked as an Item row so GetItemViewType
                            // picks the item layout for it.
                            schedule.type = ItemType.Item;
                            items.Add(schedule);
                        }
                    }
                    if (swipeHandler != null)
                    {
                        // The swipe callback reads rows by position, so it must get the same list
                        // the adapter is about to show or swipes would act on the wrong row.
                        swipeHandler.ScheduleList = items;
                        if (itemTouchHelper != null)
                        {
                            // Detaching and attaching again re-registers the touch helper with the
                            // recycler view after the row list changes.
                            itemTouchHelper.AttachToRecyclerView(null);
                            itemTouchHelper.AttachToRecyclerView(ScheduleRecyclerView);
                        }
                    }
                }
                // When GroupedSchedules is null or empty, items is an empty non-null list, so
                // SetItems accepts it and the adapter shows no rows.
                _mAdapter.SetItems(items);
                _mAdapter.NotifyDataSetChanged();
            });
            BindScheduleListView();
        }

        /// <summary>
        /// Hides the activity toolbar buttons this fragment showed, drops subscriptions and
        /// handlers, hides the keyboard, and clears the shared document-load flag.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            try
            {
                _thisActivity.FindViewById<ImageButton>(2131625688).Visibility = ViewStates.Gone;
                _thisActivity.FindViewById<ImageButton>(2131625690).Visibility = ViewStates.Gone;
                var transcriptionButton = _thisActivity.FindViewById<ImageButton>(2131625692);
                transcriptionButton.Visibility = ViewStates.Gone;
                toolbarSynchAllFiles = _thisActivity.FindViewById<ImageButton>(2131625705);
                toolbarSynchAllFiles.Visibility = ViewStates.Gone;
                // The radial menu is set visible here as well as in OnViewCreated.
                RadialMenuLayout.Visibility = ViewStates.Visible;
                _thisActivity.tlbrFilterQuickAppointment.Visibility = ViewStates.Gone;
                _scheduleCountChanged?.Dispose();
                _clearFilter?.Dispose();
                _groupSchedule?.Dispose();
                if (editText_searchview != null)
                {
                    // Hides the soft keyboard using the search box's window token before the view
                    // goes away.
                    var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                    inputManager.HideSoftInputFromWindow(editText_searchview.WindowToken, HideSoftInputFlags.None);
                }
                if (transcriptionButton != null)
                {
                    transcriptionButton.Click -= TlbrTranscription_Click;
                    transcriptionButton.Visibility = ViewStates.Gone;
                }
                editText_searchview.FocusChange -= EditText_searchview_FocusChange;
                editText_searchview.EditorAction -= EditText_searchview_EditorAction;
                cancel_btn.Click -= Cancel_btn_Click;
                _swipeRefresh.Refresh -= RefreshLayout_Refresh;
                // Clears the shared flag so a report or super bill load can start again on a later
                // screen.
                Common.IsPdfDocumentLoaded = false;
                toolbarSynchAllFiles.Click -= ToolbarSynchAllFiles_Click;
                // Stores the back-stack depth minus two on the activity; with 3 entries the stored
                // value is 1.
                _thisActivity.ScheduleBackStackCount = FragmentManager.BackStackEntryCount - 2;
            }
            catch (Exception ex)
            {
                // On failure the sync button's handler is still removed before the error is
                // posted, so a later view does not find a leftover subscription.
                toolbarSynchAllFiles.Click -= ToolbarSynchAllFiles_Click;
                ViewModel.PostException(ex);
            }
        }

        private void EditText_searchview_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Losing focus is enough to close the keyboard; gaining focus leaves it alone.
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        /// <summary>
        /// After the if, the text is always empty, so the filter is re-applied with an empty
        /// string, which clears the patient search.
        /// </summary>
        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(editText_searchview.Text))
            {
                editText_searchview.Text = string.Empty;
            }
            ((MainActivity)Activity).PatientSearchFilterSelected(editText_searchview.Text);
            HideSoftInputWindow(editText_searchview);
        }

        /// <summary>
        /// The sender is cast to EditText; each caller here passes the search box, either directly
        /// or as the event sender.
        /// </summary>
        private void HideSoftInputWindow(object sender)
        {
            var editText = (EditText)sender;
            if (editText != null)
            {
                var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(editText.WindowToken, HideSoftInputFlags.None);
            }
        }

        private void EditText_searchview_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only Done, Search and Go apply the search and mark the action handled; other actions
            // stay unhandled but still close the keyboard below.
            e.Handled = false;
            if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Go)
            {
                ((MainActivity)Activity).PatientSearchFilterSelected(((EditText)sender).Text);
                e.Handled = true;
            }
            HideSoftInputWindow(editText_searchview);
        }

        /// <summary>
        /// A fresh BackgroundWorker runs per pull, so each refresh has its own DoWork and
        /// completion handlers.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += Work_DoWork;
            worker.RunWorkerCompleted += Work_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the spinner once DoWork returns, which is after the load has finished because
            // DoWork blocks on it.
            _swipeRefresh.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            // The load runs on the worker thread and Wait blocks there until LoadData(false) and
            // its continuation complete, so RunWorkerCompleted fires only after the data arrives.
            if (new WeakReference<MvxFragment<ScheduleViewModel>>(this).TryGetTarget(out var target))
            {
                Task.Run(async () => await target.ViewModel.LoadData(false).ContinueWith(c => isFetching = false)).Wait();
                // Cleared so the next bind does not apply the lazy-load scroll offset after a full
                // refresh.
                isLazyload = false;
            }
        }

        /// <summary>
        /// Rebuilds the list from GroupedSchedules: a new adapter on every call, and the header
        /// decoration and swipe callback made once and then repointed at the new rows.
        /// </summary>
        public void BindScheduleListView()
        {
            List<ScheduleResponseWrapper> schedulelist;
            // Null or empty groups skip to the end, where an adapter with a null list is set,
            // giving ItemCount 0 and an empty screen.
            if (ViewModel.GroupedSchedules != null && ViewModel.GroupedSchedules.Count > 0)
            {
                schedulelist = new List<ScheduleResponseWrapper>();
                foreach (var group in ViewModel.GroupedSchedules)
                {
                    // Same flattening as the GroupedSchedules subscription: one header row per
                    // group followed by that group's schedules.
                    schedulelist.Add(new ScheduleResponseWrapper(null, null) { ScheduleHeader = group.HeaderName, type = ItemType.Header });
                    foreach (var schedule in group.Schedules)
                    {
                        schedule.type = ItemType.Item;
                        schedulelist.Add(schedule);
                    }
                }
                // A new adapter per call means the selection highlight and any ItemClick
                // subscribers of the old adapter are dropped.
                _mAdapter = new ScheduleRecyclerAdapter(this, _thisActivity, schedulelist);
                _mAdapter.ItemClick -= OnItemClick;
                _mAdapter.ItemClick += OnItemClick;
                // The decoration is constructed with the adapter only on the first non-empty bind;
                // later binds reuse it and update only its ScheduleList.
                if (headerItemDecoration == null)
                {
                    headerItemDecoration = new HeaderItemDecoration(_mAdapter);
                    headerItemDecoration.ScheduleList = schedulelist;
                }
                else
                {
                    headerItemDecoration.ScheduleList = schedulelist;
                    _mAdapter._scheduleResponseList = schedulelist;
                }
                ScheduleRecyclerView.SetAdapter(_mAdapter);
                // Swipe setup and scrolling touch views, so they run on the UI thread even when
                // the bind was triggered from a background property change.
                _thisActivity.RunOnUiThread(() =>
                {
                    if (swipeHandler == null)
                    {
                        // Swiping left is the only enabled direction (drag flags 0); the callback
                        // gets the adapter, the rows and this fragment so it can act on the swiped
                        // row.
                        swipeHandler = new SwipeToDeleteCallback(0, ItemTouchHelper.Left, _thisActivity, _mAdapter, schedulelist, this);
                        itemTouchHelper = new ItemTouchHelper(swipeHandler);
                        itemTouchHelper.AttachToRecyclerView(null);
                        itemTouchHelper.AttachToRecyclerView(ScheduleRecyclerView);
                    }
                    else
                    {
                        swipeHandler.ScheduleList = schedulelist;
                        if (itemTouchHelper != null)
                        {
                            itemTouchHelper.AttachToRecyclerView(null);
                            itemTouchHelper.AttachToRecyclerView(ScheduleRecyclerView);
                        }
                    }
                    if (isLazyload)
                    {
                        // Reduces to currentFirstVisibleItem + 1; with LastVisibleItem 20 and
                        // currentFirstVisibleItem 7, 20 - (20 - 7 - 1) = 8.
                        ScheduleRecyclerView.ScrollToPosition(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem - 1));
                        isLazyload = false;
                    }
                });
                return;
            }
            // Empty case: no decoration or swipe setup is touched, and the adapter is given a null
            // list.
            _mAdapter = new ScheduleRecyclerAdapter(this, _thisActivity, null);
            _mAdapter.ItemClick -= OnItemClick;
            _mAdapter.ItemClick += OnItemClick;
            ScheduleRecyclerView.SetAdapter(_mAdapter);
        }

        /// <summary>
        /// Resolves the tapped row from the list the adapter put in the event and hands its
        /// schedule to the view model and the activity.
        /// </summary>
        private void OnItemClick(object sender, ScheduleItemRecyclerViewHolder.ClickEventArgs e)
        {
            try
            {
                ScheduleResponseWrapper item = null;
                // ElementAt throws for a position outside the list, for example -1 when the holder
                // has no adapter position; the catch posts that exception.
                item = e.items.ElementAt(e.Position);
                ViewModel.DictationRecordClick(item.Item);
                (Activity as MainActivity).ScheduleItem = item.Item;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// The parameter is not read; the list returns to currentFirstVisibleItem on the UI thread
        /// and any pending lazy-load scroll is cancelled.
        /// </summary>
        public void SetScheduleListScrollPosition(int selectedItem)
        {
            _thisActivity.RunOnUiThread(() =>
            {
                ScheduleRecyclerView.ScrollToPosition(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem));
                isLazyload = false;
            });
        }

        public void ApproveClick(ScheduleResponseWrapper _scheduleResponseWrapper)
        {
            // Approval sends the Approved status as an int and no comment.
            ApproveRejectTranscriptions(_scheduleResponseWrapper.Item.DictationId, Convert.ToInt32(Enumeration.TranscriptionStatus.Approved), null);
        }

        public void RejectClick(ScheduleResponseWrapper _scheduleResponseWrapper)
        {
            // Builds a non-cancelable dialog with a comment box; back presses and taps outside do
            // not close it, only its two buttons do.
            var builder = new AlertDialog.Builder(Context);
            var dialogView = LayoutInflater.Inflate(2131034145, null);
            var getreason = dialogView.FindViewById<EditText>(2131624248);
            var dialog = builder.Create();
            dialog.SetTitle("Please provide reject comments");
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetView(dialogView);
            dialog.SetButton("OK", (c, ev) =>
            {
                // Rejection needs a non-blank comment; whitespace-only input shows the toast
                // instead, and the trimmed comment is what gets sent.
                if (!string.IsNullOrEmpty(getreason.Text.Trim()))
                {
                    ApproveRejectTranscriptions(_scheduleResponseWrapper.Item.DictationId, Convert.ToInt32(Enumeration.TranscriptionStatus.Rejected), getreason.Text.Trim());
                    return;
                }
                var toast = Toast.MakeText(_thisActivity, "Please enter rejection comment", ToastLength.Long);
                toast.SetGravity(GravityFlags.CenterHorizontal, 0, 0);
                toast.Show();
            });
            // The cancel button has an empty handler; the dialog closes on either button, as
            // AlertDialog buttons dismiss by default.
            dialog.SetButton2("CANCEL", (c, ev) => { });
            dialog.Show();
        }

        /// <summary>
        /// Fire-and-forget: saves the status change on the pool and then reloads the list with
        /// LoadData(false), which rebuilds the rows through the GroupedSchedules subscription.
        /// </summary>
        public void ApproveRejectTranscriptions(int? dictationId, int StatusId, string Comments)
        {
            Task.Run(async () =>
            {
                // Convert.ToInt32 on a null int? gives 0, so a missing DictationId is sent as 0;
                // member id and display name come from the signed-in UserAccount.
                await ViewModel.ApproveRejectTranscription(new Dictation
                {
                    DictationId = Convert.ToInt32(dictationId),
                    StatusId = StatusId,
                    RejectionComments = Comments,
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    NBRMemberName = UserAccount.User.DisplayName
                });
                await ViewModel.LoadData(false);
            });
        }

        /// <summary>
        /// Fetches the super bill on the pool, writes it as a file, and opens Android's print
        /// dialog for it; the shared flag blocks a second load until this one ends.
        /// </summary>
        public void SuperBillViewDocument(int? patientID, int? episodeAppointmentRequestId, int? episodeId)
        {
            try
            {
                // The flag is set before the task starts, so a second tap during the fetch does
                // nothing.
                if (!Common.IsPdfDocumentLoaded)
                {
                    Common.IsPdfDocumentLoaded = true;
                    Task.Run(async () =>
                    {
                        var fileInfo = await ViewModel.GetSuperBillDocument(patientID, episodeAppointmentRequestId, episodeId);
                        Activity.RunOnUiThread(() =>
                        {
                            // A null result or empty Content counts as not configured: a toast is
                            // shown and the flag is released.
                            if (fileInfo == null || string.IsNullOrEmpty(fileInfo.Content))
                            {
                                ShowSuperBillNotConfigured();
                                Common.IsPdfDocumentLoaded = false;
                                return;
                            }
                            try
                            {
                                string folderPath = FileAccessHelper.GetSuperBillDocumentFolderPath();
                                // Every file already in the super bill folder is deleted first, so
                                // the folder holds only the document being printed.
                                foreach (var existingFile in Directory.GetFiles(folderPath, "*"))
                                {
                                    File.Delete(existingFile);
                                }
                                // Content is base64; invalid input throws FormatException, which
                                // the catch below turns into a released flag and a posted
                                // exception.
                                byte[] content = Convert.FromBase64String(fileInfo.Content);
                                string filePath = System.IO.Path.Combine(folderPath, fileInfo.Name);
                                if (File.Exists(filePath))
                                {
                                    File.Delete(filePath);
                                }
                                File.WriteAllBytes(filePath, content);
                                if (File.Exists(filePath))
                                {
                                    // The written file is handed to PrintManager through
                                    // CustomPrintDocumentAdapter with the job name OutputDocument.
                                    var printManager = (PrintManager)_thisActivity.GetSystemService(Context.PrintService);
                                    PrintDocumentAdapter printAdapter = new CustomPrintDocumentAdapter(filePath);
                                    printManager.Print("OutputDocument", printAdapter, null);
                                }
                                else
                                {
                                    ShowSuperBillNotConfigured();
                                }
                                // Released on the UI thread after the print request or the
                                // not-configured toast, so the next super bill request can run.
                                Common.IsPdfDocumentLoaded = false;
                            }
                            catch (Exception ex)
                            {
                                Common.IsPdfDocumentLoaded = false;
                                ViewModel.PostException(ex);
                            }
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Short centered toast, used both when no super bill exists and when the written file
        /// cannot be found.
        /// </summary>
        private void ShowSuperBillNotConfigured()
        {
            var toast = Toast.MakeText(Context, "Super bill is not configured for this appointment.", ToastLength.Short);
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();
        }

        /// <summary>
        /// Adapter over the flattened header and item rows; it also serves sticky-header lookups
        /// through StickyListener and opens reports and the more-options dialog for rows.
        /// </summary>
        public class ScheduleRecyclerAdapter : RecyclerView.Adapter, StickyListener
        {
            private ScheduleViewModel _viewModel;
            private Context acontext;
            private ScheduleFragment _scheduleFragment;
            public ScheduleDictationDailogFragment scheduleDictationDailogFragment;
            private UtilCLass UtilCLass;
            public event EventHandler<ScheduleItemRecyclerViewHolder.ClickEventArgs> ItemClick;
            /// <summary>
            /// -1 means no row is selected; OnClick moves it, and OnBindViewHolder highlights the
            /// row at this position.
            /// </summary>
            private int mSelectedPosition = -1;
            /// <summary>
            /// Replaced wholesale by the constructor and SetItems; may be null when the fragment
            /// builds an empty adapter.
            /// </summary>
            public List<ScheduleResponseWrapper> _scheduleResponseList = new List<ScheduleResponseWrapper>();

            public ScheduleRecyclerAdapter(ScheduleFragment scheduleFragment, Context context, List<ScheduleResponseWrapper> scheduleResponseList)
            {
                _scheduleFragment = scheduleFragment;
                _viewModel = scheduleFragment.ViewModel;
                acontext = context;
                _scheduleResponseList = scheduleResponseList;
                // The DiffUtil callback gets the list held at construction; SetItems does not
                // update it.
                this.UtilCLass = new UtilCLass(_scheduleResponseList);
            }

            public override int ItemCount
            {
                get
                {
                    if (_scheduleResponseList != null)
                    {
                        // Gives the row count, or 0 for a null list, which keeps an empty adapter
                        // from indexing into nothing.
                        return _scheduleResponseList.ToArray().Length;
                    }
                    return 0;
                }
            }

            public override int GetItemViewType(int position)
            {
                // Returns ItemType.Header (0) or ItemType.Item (1), set when the rows were
                // flattened; OnCreateViewHolder chooses the layout by this value.
                return _scheduleResponseList[position].type;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView;
                // Header rows get a plain title holder; every other type gets the full schedule
                // item holder.
                if (viewType == ItemType.Header)
                {
                    itemView = LayoutInflater.From(parent.Context).Inflate(2131034397, parent, false);
                    return new ScheduleHeaderViewHolder(itemView);
                }
                using (itemView = LayoutInflater.From(parent.Context).Inflate(2131034298, parent, false))
                {
                    ScheduleItemRecyclerViewHolder holder;
                    // The fragment's viewHolder field is overwritten with each new item holder, so
                    // it refers to the most recently created one.
                    _scheduleFragment.viewHolder = holder = new ScheduleItemRecyclerViewHolder(itemView, OnClick, _scheduleResponseList, acontext);
                    return holder;
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                ScheduleResponseWrapper schedule;
                // Binds nothing when the list is null or empty.
                if (_scheduleResponseList != null && _scheduleResponseList.Count > 0)
                {
                    schedule = _scheduleResponseList[position];
                    // A header is recognised by non-null ScheduleHeader text, filled in the title
                    // and returned early; everything below treats the row as a schedule.
                    if (schedule.ScheduleHeader != null)
                    {
                        (holder as ScheduleHeaderViewHolder).ScheduleHeaderTitle.Text = schedule.ScheduleHeader;
                        return;
                    }
                    var itemHolder = holder as ScheduleItemRecyclerViewHolder;
                    // Maps the four status colour strings to status images by exact,
                    // case-sensitive match; any other value leaves the image the recycled holder
                    // already had.
                    if (schedule.Item.DictationStatusColor == "grey")
                    {
                        itemHolder.DictationStatusColor.SetImageResource(2130837787);
                    }
                    else if (schedule.Item.DictationStatusColor == "green")
                    {
                        itemHolder.DictationStatusColor.SetImageResource(2130837786);
                    }
                    else if (schedule.Item.DictationStatusColor == "yellow")
                    {
                        itemHolder.DictationStatusColor.SetImageResource(2130838117);
                    }
                    else if (schedule.Item.DictationStatusColor == "red")
                    {
                        itemHolder.DictationStatusColor.SetImageResource(2130838003);
                    }
                    itemHolder.Displayline1.Text = schedule.Item.DisplayLine1;
                    itemHolder.ScheduleTime.Text = CustomDateTimeConverter.Converter(schedule.Item.AppointmentStartDate);
                    if (!string.IsNullOrEmpty(schedule.Item.DisplayLine2))
                    {
                        itemHolder.Displayline2.Text = schedule.Item.DisplayLine2;
                    }
                    else
                    {
                        // An empty or null second line is shown as NA rather than left blank.
                        itemHolder.Displayline2.Text = "NA";
                    }
                    itemHolder.Displayline3.Text = schedule.Item.DisplayLine3;
                    itemHolder.Displayline4.Text = schedule.Item.DisplayLine4;
                    itemHolder.DictationStatus.Text = schedule.Item.DictationStatus;
                    // Holders are reused across rows, so the previous row's report handler is
                    // removed before the new one is added; otherwise one tap would open reports
                    // for several rows.
                    if (itemHolder.ReportClickHandler != null)
                    {
                        itemHolder.ReportAvailableButton.Click -= itemHolder.ReportClickHandler;
                    }
                    itemHolder.ReportClickHandler = (objSender, eArgs) =>
                    {
                        // The closure captures this row's appointment, dictation and type ids;
                        // Convert.ToInt32 turns null ids into 0.
                        CustomAdapter__viewPdfClick(objSender, eArgs, Convert.ToInt32(schedule.Item.EpisodeAppointmentRequestId), Convert.ToInt32(schedule.Item.DictationId), Convert.ToInt32(schedule.Item.DictationTypeId));
                    };
                    itemHolder.ReportAvailableButton.Click += itemHolder.ReportClickHandler;
                    if (!string.IsNullOrEmpty(schedule.Item.DictationStatus))
                    {
                        // Report Available and Pending for Approval replace the status text and
                        // colour with a report button labelled with the status; other non-empty
                        // statuses show text and colour instead.
                        if (schedule.Item.DictationStatus.Equals("Report Available") || schedule.Item.DictationStatus.Equals("Pending for Approval"))
                        {
                            itemHolder.ReportAvailableButton.Visibility = ViewStates.Visible;
                            itemHolder.ReportAvailableButton.Text = schedule.Item.DictationStatus;
                            itemHolder.DictationStatus.Visibility = ViewStates.Gone;
                            itemHolder.DictationStatusColor.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            itemHolder.ReportAvailableButton.Visibility = ViewStates.Gone;
                            itemHolder.DictationStatus.Visibility = ViewStates.Visible;
                            itemHolder.DictationStatusColor.Visibility = ViewStates.Visible;
                        }
                    }
                    // Every branch here hides the start button.
                    if (!string.IsNullOrEmpty(schedule.Item.DictationStatus))
                    {
                        if (schedule.Item.DictationStatus.Equals("In Progress") || schedule.Item.DictationStatus.Equals("Pending"))
                        {
                            itemHolder.DictationStartBtn.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            itemHolder.DictationStartBtn.Visibility = ViewStates.Gone;
                        }
                    }
                    if (schedule.Item.IsVideoCallEnabled)
                    {
                        itemHolder.ScheduleVideoChatView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        itemHolder.ScheduleVideoChatView.Visibility = ViewStates.Gone;
                    }
                    // Only the row at mSelectedPosition is marked selected, so a recycled holder
                    // loses an earlier highlight.
                    itemHolder.ItemView.Selected = mSelectedPosition == position;
                }
            }

            /// <summary>
            /// Fetches the transcription file on the pool and shows it in a PdfFragment dialog on
            /// the UI thread; the shared flag stops overlapping loads.
            /// </summary>
            private void CustomAdapter__viewPdfClick(object sender, EventArgs e, int appointmentId, int TranscriptionId, int dictationTypeId)
            {
                try
                {
                    if (!Common.IsPdfDocumentLoaded)
                    {
                        Common.IsPdfDocumentLoaded = true;
                        Task.Run(async () =>
                        {
                            var fileInfo = await _viewModel.GetTranscriptionFile(appointmentId, TranscriptionId, dictationTypeId);
                            ((Android.App.Activity)acontext).RunOnUiThread(() =>
                            {
                                // With content present the PDF dialog opens and the flag is left
                                // set here; OnDestroyView and SuperBillViewDocument's own paths
                                // are the places in this file that clear it.
                                if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                                {
                                    var fragmentManager = ((AppCompatActivity)acontext).SupportFragmentManager;
                                    new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content).Show(fragmentManager, "Pdf_tag");
                                    return;
                                }
                                // No file or empty content shows Report Not Available and releases
                                // the flag so another report can be tried.
                                var toast = Toast.MakeText(acontext, "Report Not Available", ToastLength.Short);
                                toast.SetGravity(GravityFlags.Center, 0, 0);
                                toast.Show();
                                Common.IsPdfDocumentLoaded = false;
                            });
                        });
                    }
                }
                catch (Exception ex)
                {
                    _scheduleFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Row taps are forwarded only for administrative roles and only when something has
            /// subscribed to ItemClick; others see no response.
            /// </summary>
            private void OnClick(ScheduleItemRecyclerViewHolder.ClickEventArgs args)
            {
                try
                {
                    if (Utilities.IsAdministartiveRoles() && ItemClick != null)
                    {
                        // Overwrites the list the holder captured when it was created with the
                        // adapter's current list, so the fragment resolves the position against
                        // the rows actually shown.
                        args.items = _scheduleResponseList;
                        ItemClick?.Invoke(this, args);
                        // Redraws the previously selected row and then the new one; moving from
                        // row 2 to row 5 notifies 2, stores 5, then notifies 5.
                        if (mSelectedPosition >= 0)
                        {
                            NotifyItemChanged(mSelectedPosition);
                        }
                        mSelectedPosition = args.Position;
                        NotifyItemChanged(args.Position);
                    }
                }
                catch (Exception ex)
                {
                    _scheduleFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// A null argument is ignored and keeps the old rows; the caller still has to notify
            /// the change.
            /// </summary>
            public void SetItems(List<ScheduleResponseWrapper> members)
            {
                if (members != null)
                {
                    _scheduleResponseList = members;
                }
            }

            /// <summary>
            /// Opens the appointment picker dialog for the swiped row, read from the swipe
            /// callback's own list at that position.
            /// </summary>
            public void MoreOptionsMethod(int position, SwipeToDeleteCallback swipeToDeleteCallback)
            {
                try
                {
                    if (swipeToDeleteCallback.ScheduleList != null)
                    {
                        // Indexing uses the callback's list, which the fragment keeps equal to the
                        // adapter's rows; a position outside it throws and is posted below.
                        var scheduleItem = swipeToDeleteCallback.ScheduleList[position];
                        int itemPosition = position;
                        if (scheduleItem != null)
                        {
                            var fragmentManager = _scheduleFragment.FragmentManager;
                            new ScheduleAppointmentPickerDialogFragment(_scheduleFragment, _viewModel, scheduleItem, this, swipeToDeleteCallback, itemPosition).Show(fragmentManager, "submit_tag");
                            _scheduleFragment._thisActivity.RunOnUiThread(() =>
                            {
                                // Re-attaching after the dialog is shown re-registers the touch
                                // helper with the recycler view.
                                if (_scheduleFragment.itemTouchHelper != null)
                                {
                                    _scheduleFragment.itemTouchHelper.AttachToRecyclerView(null);
                                    _scheduleFragment.itemTouchHelper.AttachToRecyclerView(_scheduleFragment.ScheduleRecyclerView);
                                }
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    _scheduleFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Walks backwards from itemPosition to 1 and returns the first header found, or 0 if
            /// none; with headers at 0 and 3, item 4 gives 3 and item 2 gives 0.
            /// </summary>
            public int GetHeaderPositionForItem(int itemPosition)
            {
                int headerPosition = 0;
                for (int i = itemPosition; i > 0; i--)
                {
                    if (isHeader(i))
                    {
                        headerPosition = i;
                        return headerPosition;
                    }
                }
                return headerPosition;
            }

            /// <summary>
            /// Same layout as header rows in OnCreateViewHolder, so the pinned header matches the
            /// in-list headers.
            /// </summary>
            public int GetHeaderLayout(int headerPosition)
            {
                return 2131034397;
            }

            /// <summary>
            /// Fills the header view passed in by the sticky-header caller with the header text of
            /// the row at headerPosition.
            /// </summary>
            public void BindHeaderData(View header, int headerPosition)
            {
                var headerTitle = header.FindViewById<TextView>(2131625596);
                if (_scheduleResponseList != null && _scheduleResponseList.Count >= 0)
                {
                    string title = _scheduleResponseList[headerPosition].ScheduleHeader;
                    headerTitle.Text = title;
                }
            }

            /// <summary>
            /// Any failure, such as a null list or an out-of-range position, reports not-a-header
            /// instead of throwing.
            /// </summary>
            public bool isHeader(int itemPosition)
            {
                try
                {
                    int type = _scheduleResponseList[itemPosition].type;
                    return type.Equals(ItemType.Header);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns the position unchanged.
            /// </summary>
            public int getType(int position)
            {
                return position;
            }
        }

        /// <summary>
        /// Holds one schedule row's views, applies the row font, and reports taps with the adapter
        /// position at the moment of the tap.
        /// </summary>
        public class ScheduleItemRecyclerViewHolder : RecyclerView.ViewHolder
        {
            private List<ScheduleResponseWrapper> _scheduleResponseWrappers;
            private Context _context;
            /// <summary>
            /// Kept on the holder so OnBindViewHolder can remove the previous row's report handler
            /// before adding a new one.
            /// </summary>
            public EventHandler ReportClickHandler;

            public RelativeLayout ItemsContainer { get; private set; }
            public ImageView DictationStatusColor { get; private set; }
            public TextView Displayline1 { get; private set; }
            public TextView ScheduleTime { get; private set; }
            public TextView Displayline2 { get; private set; }
            public TextView Displayline3 { get; private set; }
            public TextView DictationStatus { get; private set; }
            public TextView Displayline4 { get; private set; }
            public LinearLayout ScheduleLayout { get; private set; }
            public TextView ReportAvailableButton { get; private set; }
            public ImageView DictationStartBtn { get; private set; }
            public ImageView ScheduleVideoChatView { get; private set; }

            public ScheduleItemRecyclerViewHolder(View itemView, Action<ClickEventArgs> listener, List<ScheduleResponseWrapper> scheduleResponseWrappers, Context context) : base(itemView)
            {
                _context = context;
                DictationStatus = itemView.FindViewById<TextView>(2131625076);
                DictationStatusColor = itemView.FindViewById<ImageView>(2131624771);
                Displayline1 = itemView.FindViewById<TextView>(2131624765);
                Displayline2 = itemView.FindViewById<TextView>(2131624766);
                Displayline3 = itemView.FindViewById<TextView>(2131624767);
                Displayline4 = itemView.FindViewById<TextView>(2131625077);
                ItemsContainer = itemView.FindViewById<RelativeLayout>(2131624913);
                ScheduleLayout = itemView.FindViewById<LinearLayout>(2131625073);
                ScheduleTime = itemView.FindViewById<TextView>(2131625074);
                ReportAvailableButton = itemView.FindViewById<TextView>(2131624770);
                DictationStartBtn = itemView.FindViewById<ImageView>(2131624451);
                ScheduleVideoChatView = itemView.FindViewById<ImageView>(2131625075);
                // Each text view gets the Quicksand Medium asset font; the row name, status and
                // report button are bold, the rest normal.
                var displayline1Font = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                Displayline1.SetTypeface(displayline1Font, TypefaceStyle.Bold);
                var scheduleTimeFont = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                ScheduleTime.SetTypeface(scheduleTimeFont, TypefaceStyle.Normal);
                var displayline2Font = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                Displayline2.SetTypeface(displayline2Font, TypefaceStyle.Normal);
                var displayline3Font = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                Displayline3.SetTypeface(displayline3Font, TypefaceStyle.Normal);
                var displayline4Font = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                Displayline4.SetTypeface(displayline4Font, TypefaceStyle.Normal);
                var dictationStatusFont = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                DictationStatus.SetTypeface(dictationStatusFont, TypefaceStyle.Bold);
                var reportButtonFont = Typeface.CreateFromAsset(_context.Assets, "Quicksand-Medium.ttf");
                ReportAvailableButton.SetTypeface(reportButtonFont, TypefaceStyle.Bold);
                // The list captured here stays with the holder; the adapter's OnClick replaces it
                // in the event with its current list before forwarding.
                _scheduleResponseWrappers = scheduleResponseWrappers;
                itemView.Click += (sender, e) =>
                {
                    // AdapterPosition is read at tap time, so the position follows any moves since
                    // the bind; it is -1 if the holder has no position.
                    listener(new ClickEventArgs { View = itemView, Position = AdapterPosition, items = _scheduleResponseWrappers });
                };
            }

            /// <summary>
            /// Carries the tapped view, its adapter position and the row list to resolve that
            /// position against.
            /// </summary>
            public class ClickEventArgs : EventArgs
            {
                public View View { get; set; }
                public int Position { get; set; }
                public List<ScheduleResponseWrapper> items { get; set; }
            }
        }

        /// <summary>
        /// Holder for header rows; only the title text is bound.
        /// </summary>
        public class ScheduleHeaderViewHolder : RecyclerView.ViewHolder
        {
            public TextView ScheduleHeaderTitle;

            public ScheduleHeaderViewHolder(View itemView) : base(itemView)
            {
                ScheduleHeaderTitle = itemView.FindViewById<TextView>(2131625596);
            }
        }

        /// <summary>
        /// Row type codes stored on each wrapper: Header 0 and Item 1, returned by GetItemViewType.
        /// </summary>
        public class ItemType
        {
            public static int Header = 0;
            public static int Item = 1;
        }

        /// <summary>
        /// DiffUtil item callback over the list given at construction; AreItemsTheSame relies on
        /// Java object equality of the two items.
        /// </summary>
        public class UtilCLass : DiffUtil.ItemCallback
        {
            private List<ScheduleResponseWrapper> _schedulelist;

            public UtilCLass(List<ScheduleResponseWrapper> schedulelist)
            {
                _schedulelist = schedulelist;
            }

            /// <summary>
            /// Selects the rows whose DisplayLine1 equals each argument and returns the result of
            /// Equals on those two query objects.
            /// </summary>
            public override bool AreContentsTheSame(Java.Lang.Object p0, Java.Lang.Object p1)
            {
                var first = _schedulelist.Where(s => ((object)s.Item.DisplayLine1).Equals(p0));
                var second = _schedulelist.Where(p => ((object)p.Item.DisplayLine1).Equals(p1));
                return first.Equals(second);
            }

            public override bool AreItemsTheSame(Java.Lang.Object p0, Java.Lang.Object p1)
            {
                return p0.Equals(p1);
            }
        }
    }
}
