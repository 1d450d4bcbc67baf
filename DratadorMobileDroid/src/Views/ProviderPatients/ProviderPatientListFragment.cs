/*
 * Shows a provider's patients as a scrollable list grouped under alphabet headers, placed in the
 * main activity's content frame, with toolbar search, pull-to-refresh and load-more on scroll. The
 * fragment takes its header and search views from the host activity's toolbar and switches them
 * between a title mode and a search mode. Search text, scrolling to the last row and the refresh
 * gesture are all passed to the view model's GetPatientList. When the view model raises a change
 * on GroupedPatientList, the fragment flattens the groups into one list of header and patient
 * rows. It then either swaps the existing adapter's items or builds a new adapter, as the
 * isDataLoaded flag decides. PatientListAdapter draws the two row kinds through two view holders
 * chosen by the ItemType values, and sends taps on a patient row to the view model for navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using FFImageLoading;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Refractored.Controls;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    /// <summary>
    /// Presented into MainViewModel's content frame, and registered under a fixed Java name so
    /// Android can create the fragment by that name.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientListFragment")]
    public class ProviderPatientListFragment : MvxFragment<ProviderPatientListViewModel>
    {
        /// <summary>
        /// Public because PatientListAdapter reads it to turn a tapped row view into its adapter
        /// position.
        /// </summary>
        public RecyclerView PatientListRecyclerView;
        private LinearLayoutManager mLayoutManager;
        /// <summary>
        /// Replaced on every BindPatientList call. The GroupedPatientList change handler calls
        /// SetItems on it instead when isDataLoaded is true.
        /// </summary>
        public PatientListAdapter mAdapter;
        /// <summary>
        /// Set in OnViewCreated. It owns the toolbar views looked up below and is the context for
        /// the layout manager, the adapters and the input method manager.
        /// </summary>
        private MainActivity _thisActivity;
        private TextView PatientListToolbarHeaderText;
        private RelativeLayout PatientListToolbarHeaderLayout;
        private RelativeLayout ToolbarSearchHeaderLayout;
        private ImageView PatientToolbarSerachBtn;
        private ImageView ToolbarSearchBackButton;
        private EditText ToolbarSearchText;
        /// <summary>
        /// Keeps load-more to one request at a time. It is set before a page fetch starts and
        /// cleared in that fetch's continuation, and the refresh path clears it too.
        /// </summary>
        bool isFetching = false;
        /// <summary>
        /// Becomes true once load-more has fired, so the next list change updates the current
        /// adapter in place and keeps the scroll position. Search and the search back button reset
        /// it to false so their results rebuild the adapter.
        /// </summary>
        bool isDataLoaded = false;
        /// <summary>
        /// Token for the weak subscription to GroupedPatientList. It is disposed before each new
        /// subscription and in OnDestroyView, so only one handler is active.
        /// </summary>
        IDisposable _patientListChanged;
        SwipeRefreshLayout swipeRefreshLayout;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate inflates with the MvvmCross binding context, so bindings declared in
            // the layout resolve against ViewModel.
            return this.BindingInflate(Resource.Layout.fragment_provider_patient_list_layout, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                _thisActivity = Activity as MainActivity;

                // The activity title is blanked because the toolbar header text set below shows
                // the screen name instead.
                _thisActivity.SetCustomTitle("");

                // These views belong to the activity's toolbar, not to this fragment's layout, so
                // they outlive the fragment view. OnDestroyView hides them and detaches the
                // handlers attached here.
                PatientListToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.toolbar_default_header_layout);
                PatientListToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.toolbar_default_header_text);
                PatientToolbarSerachBtn = _thisActivity.FindViewById<ImageView>(Resource.Id.patient_toolbar_serach_btn);
                ToolbarSearchHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.patient_list_toolbar_search_layout);
                ToolbarSearchBackButton = _thisActivity.FindViewById<ImageView>(Resource.Id.toolbar_search_back_button);
                ToolbarSearchText = _thisActivity.FindViewById<EditText>(Resource.Id.toolbar_search_text);

                PatientListToolbarHeaderLayout.Visibility = ViewStates.Visible;
                PatientListToolbarHeaderText.Visibility = ViewStates.Visible;
                PatientToolbarSerachBtn.Visibility = ViewStates.Visible;

                PatientListToolbarHeaderText.Text = "Patients";

                ////Toolbar Patient serach
                PatientToolbarSerachBtn.Click -= PatientToolbarSerach_Click;
                // Each handler is removed before it is added. This keeps exactly one subscription
                // on these long-lived toolbar views even if OnViewCreated runs again.
                PatientToolbarSerachBtn.Click += PatientToolbarSerach_Click;

                ////Toolbar Search back button onclick
                ToolbarSearchBackButton.Click -= ToolbarSearchBackButton_Click;
                ToolbarSearchBackButton.Click += ToolbarSearchBackButton_Click;

                ////Toolbar Search
                ToolbarSearchText.EditorAction -= ToolbarSearchText_EditorAction;
                ToolbarSearchText.EditorAction += ToolbarSearchText_EditorAction;

                ToolbarSearchText.FocusChange -= ToolbarSearchText_FocusChange;
                ToolbarSearchText.FocusChange += ToolbarSearchText_FocusChange;

                //When we back from another page to this page if search is active then show search bar
                if (!string.IsNullOrEmpty(ViewModel.PatientSearchString))
                {
                    // Coming back with a saved search string, the search bar is restored only if
                    // that search still has results. With no results, title mode is shown even
                    // though the search string stays set.
                    if (ViewModel.GroupedPatientList != null && ViewModel.GroupedPatientList.Count > 0)
                    {
                        PatientListToolbarHeaderLayout.Visibility = ViewStates.Gone;
                        PatientListToolbarHeaderText.Visibility = ViewStates.Gone;
                        PatientToolbarSerachBtn.Visibility = ViewStates.Gone;
                        ToolbarSearchHeaderLayout.Visibility = ViewStates.Visible;
                        ToolbarSearchBackButton.Visibility = ViewStates.Visible;
                        ToolbarSearchText.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        PatientListToolbarHeaderLayout.Visibility = ViewStates.Visible;
                        PatientListToolbarHeaderText.Visibility = ViewStates.Visible;
                        PatientToolbarSerachBtn.Visibility = ViewStates.Visible;
                        ToolbarSearchHeaderLayout.Visibility = ViewStates.Gone;
                        ToolbarSearchBackButton.Visibility = ViewStates.Gone;
                        ToolbarSearchText.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    // With no saved search, any text left in the shared toolbar field is cleared.
                    ToolbarSearchText.Text = string.Empty;
                }

                //SwipeRefreshLayout
                swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

                if (swipeRefreshLayout != null)
                {
                    swipeRefreshLayout.Refresh -= SwipeRefreshLayout_Refresh;
                    swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
                }

                PatientListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.patient_list_recycler_view);

                if (PatientListRecyclerView != null)
                {
                    // The list's own size does not depend on its content, so the RecyclerView can
                    // skip re-measuring itself when rows change.
                    PatientListRecyclerView.HasFixedSize = true;
                    mLayoutManager = new LinearLayoutManager(_thisActivity);

                    var XamarinRecyclerViewOnScrollListener = new XamarinRecyclerViewOnScrollListener(mLayoutManager);

                    XamarinRecyclerViewOnScrollListener.LoadMoreEvent += (object sender, AbsListView.ScrollStateChangedEventArgs e, int TotalItemCount) =>
                    {
                        // A page is fetched only when the last visible row is the final row. For
                        // example, with 40 rows (headers and patients together), a fetch starts
                        // when position 39 is visible.
                        if (((LinearLayoutManager)PatientListRecyclerView.GetLayoutManager()).FindLastVisibleItemPosition() == (TotalItemCount - 1))
                        {
                            if (!isFetching)
                            {
                                isFetching = true;
                                // Fire-and-forget: the current search string is passed so paging
                                // continues inside an active search. The continuation clears
                                // isFetching whether the fetch succeeded or faulted.
                                Task.Run(async () =>
                                {
                                    return await ViewModel.GetPatientList(true, ViewModel.PatientSearchString).ContinueWith(c => { return isFetching = false; });
                                });

                                // Set right away, before the fetch finishes, so the
                                // GroupedPatientList change the fetch causes updates the existing
                                // adapter instead of replacing it.
                                isDataLoaded = true;
                            }
                        }
                    };

                    PatientListRecyclerView.AddOnScrollListener(XamarinRecyclerViewOnScrollListener);

                    PatientListRecyclerView.SetLayoutManager(mLayoutManager);
                }
            }
            catch (Exception ex)
            {
                // Errors go to the view model's PostException instead of escaping into the Android
                // lifecycle call.
                ViewModel.PostException(ex);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The old subscription is disposed before subscribing again, so repeated resumes don't
            // stack handlers.
            _patientListChanged?.Dispose();
            // WeakSubscribe listens for property changes named GroupedPatientList and holds the
            // fragment only weakly.
            _patientListChanged = this.ViewModel.WeakSubscribe((nameof(ProviderPatientListViewModel.GroupedPatientList)), (sender, eventArgs) =>
             {
                 if (isDataLoaded)
                 {
                     List<ProviderPatient> patientList = OrderedPatientList();

                     if (patientList != null && patientList.Count > 0)
                     {
                         // An empty flattened list leaves the current rows unchanged instead of
                         // clearing them.
                         mAdapter.SetItems(patientList);
                         mAdapter.NotifyDataSetChanged();
                     }
                 }
                 else
                 {
                     BindPatientList();
                 }
             });

            // Binds whatever the view model holds now, so returning to the fragment shows current
            // data without waiting for a change event.
            BindPatientList();
        }

        /// <summary>
        /// Builds a fresh adapter from the flattened list and attaches it, which also resets the
        /// scroll position. With no groups, the adapter gets a null list, so ItemCount is 0 and the
        /// list shows empty.
        /// </summary>
        private void BindPatientList()
        {
            try
            {

                List<ProviderPatient> patientList = OrderedPatientList();

                if (patientList != null && patientList.Count > 0)
                {
                    mAdapter = new PatientListAdapter(_thisActivity, this, patientList);
                    PatientListRecyclerView.SetAdapter(mAdapter);
                }
                else
                {
                    mAdapter = new PatientListAdapter(_thisActivity, this, null);
                    PatientListRecyclerView.SetAdapter(mAdapter);
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Flattens each group into a header row followed by that group's patients. For example,
        /// group A with p1 and p2 and group B with p3 become [A header, p1, p2, B header, p3].
        /// Patient objects are changed in place to type Item. No groups gives an empty list; on an
        /// exception the error is posted and the rows built so far are returned.
        /// </summary>
        private List<ProviderPatient> OrderedPatientList()
        {
            List<ProviderPatient> OrderPatientList = new List<ProviderPatient>();
            try
            {
                if (ViewModel.GroupedPatientList != null && ViewModel.GroupedPatientList.Count > 0)
                {
                    foreach (GroupedPatientList item in ViewModel.GroupedPatientList)
                    {
                        // A header row is a synthetic ProviderPatient carrying only the title and
                        // type. The adapter treats any row with non-empty PatientAlphabetHeader as
                        // a header.
                        OrderPatientList.Add(new ProviderPatient()
                        {
                            PatientAlphabetHeader = item.HeaderTitle,
                            type = ItemType.Header
                        });

                        foreach (ProviderPatient providerPatient in item.providerPatient)
                        {
                            providerPatient.type = ItemType.Item;
                            OrderPatientList.Add(providerPatient);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
            return OrderPatientList;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // The toolbar views outlive this fragment, so they are hidden here so the next screen
            // doesn't show this list's title or search bar.
            PatientListToolbarHeaderLayout.Visibility = ViewStates.Gone;
            PatientListToolbarHeaderText.Visibility = ViewStates.Gone;

            ToolbarSearchHeaderLayout.Visibility = ViewStates.Gone;
            ToolbarSearchBackButton.Visibility = ViewStates.Gone;
            ToolbarSearchText.Visibility = ViewStates.Gone;
            PatientToolbarSerachBtn.Visibility = ViewStates.Gone;

            _patientListChanged?.Dispose();

            PatientToolbarSerachBtn.Click -= PatientToolbarSerach_Click;
            ToolbarSearchBackButton.Click -= ToolbarSearchBackButton_Click;
            ToolbarSearchText.EditorAction -= ToolbarSearchText_EditorAction;
            ToolbarSearchText.FocusChange -= ToolbarSearchText_FocusChange;
        }

        /// <summary>
        /// The keyboard is hidden once the search field loses focus.
        /// </summary>
        private void ToolbarSearchText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus == false)
            {
                HideSoftInputWindow(sender);
            }
        }

        private void ToolbarSearchText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            try
            {
                // Blank or whitespace-only input is ignored, and the stored search string is the
                // trimmed text.
                if (!string.IsNullOrEmpty(ToolbarSearchText.Text.Trim()))
                {
                    Task.Run(async () =>
                    {
                        // Reset so the change caused by the search rebuilds the adapter and starts
                        // from the top.
                        isDataLoaded = false;

                        ViewModel.PatientSearchString = ToolbarSearchText.Text.Trim();
                        await ViewModel.GetPatientList(false, ViewModel.PatientSearchString);
                    });

                    // The keyboard is hidden right after the search starts, without waiting for
                    // results.
                    HideSoftInputWindow(ToolbarSearchText);
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Leaves search mode: clears the search string and field, reloads the unfiltered list,
        /// hides the keyboard and restores the title header.
        /// </summary>
        private void ToolbarSearchBackButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Back button clicked

                if (!string.IsNullOrEmpty(ViewModel.PatientSearchString))
                {
                    ViewModel.PatientSearchString = string.Empty;
                    ToolbarSearchText.Text = string.Empty;
                }

                // Runs even when no search was active, so the back button always reloads the list
                // and rebuilds the adapter.
                Task.Run(async () =>
                {
                    isDataLoaded = false;
                    await ViewModel.GetPatientList(false, ViewModel.PatientSearchString);
                });

                HideSoftInputWindow(ToolbarSearchText);

                PatientListToolbarHeaderLayout.Visibility = ViewStates.Visible;
                PatientListToolbarHeaderText.Visibility = ViewStates.Visible;
                PatientToolbarSerachBtn.Visibility = ViewStates.Visible;

                ToolbarSearchHeaderLayout.Visibility = ViewStates.Gone;
                ToolbarSearchBackButton.Visibility = ViewStates.Gone;
                ToolbarSearchText.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Switches the toolbar to search mode and opens the keyboard on the search field. No fetch
        /// happens until an editor action is received.
        /// </summary>
        private void PatientToolbarSerach_Click(object sender, EventArgs e)
        {
            try
            {
                //Serach button clicked

                PatientListToolbarHeaderLayout.Visibility = ViewStates.Gone;
                PatientListToolbarHeaderText.Visibility = ViewStates.Gone;
                PatientToolbarSerachBtn.Visibility = ViewStates.Gone;

                ToolbarSearchHeaderLayout.Visibility = ViewStates.Visible;
                ToolbarSearchBackButton.Visibility = ViewStates.Visible;
                ToolbarSearchText.Visibility = ViewStates.Visible;

                ShowSoftKeyboard(ToolbarSearchText);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void ShowSoftKeyboard(EditText editText)
        {
            try
            {
                EditText patientSearchEditText = editText;
                // The keyboard is requested only if the field actually took focus; the Implicit
                // flag marks the request as not made explicitly by the user.
                if (patientSearchEditText.RequestFocus())
                {
                    InputMethodManager imm = (InputMethodManager)_thisActivity.GetSystemService(Context.InputMethodService);
                    imm.ShowSoftInput(patientSearchEditText, ShowFlags.Implicit);
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        //SoftKeyboard and focus
        private void HideSoftInputWindow(object sender)
        {
            // The sender must be an EditText; its window token tells the input method manager
            // which window's keyboard to close.
            EditText edit = (EditText)sender;
            if (edit != null)
            {
                InputMethodManager imm = (InputMethodManager)_thisActivity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(edit.WindowToken, 0);
            }
        }

        //SwipeRefreshLayout
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // The fetch runs on a BackgroundWorker. Its completion handler stops the refresh
            // spinner after DoWork returns.
            var bw = new BackgroundWorker();
            bw.DoWork += Work_DoWork;
            bw.RunWorkerCompleted += Work_RunWorkerCompleted;
            bw.RunWorkerAsync();
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the spinner whether or not a fetch took place.
            swipeRefreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            // The target taken from this weak reference is used to reach the view model for the
            // fetch.
            if (new WeakReference<MvxFragment<ProviderPatientListViewModel>>(this).TryGetTarget(out MvxFragment<ProviderPatientListViewModel> target))
            {
                // Only calling search api when no search is performed
                if (string.IsNullOrEmpty(ViewModel.PatientSearchString))
                {
                    // Refresh fetches only when no search is active; during a search, DoWork
                    // returns at once and the spinner just stops. Wait blocks the worker until the
                    // fetch and its continuation, which clears isFetching, finish.
                    Task.Run(async () => { return await target.ViewModel.GetPatientList(false, null).ContinueWith(c => { return isFetching = false; }); }).Wait();
                }

                //Thread complte action will be handled in work_runworkercomplted 
            }
        }
    }


    /// <summary>
    /// Adapter over the flat header-and-patient list from OrderedPatientList. It keeps the fragment
    /// to reach its RecyclerView for tap positions and its view model for navigation and errors.
    /// </summary>
    public class PatientListAdapter : RecyclerView.Adapter
    {
        private MainActivity _mainActivity;
        private ProviderPatientListViewModel _providerPatientListViewModel;
        private ProviderPatientListFragment _providerPatientListFragment;

        /// <summary>
        /// Replaced by SetItems. It may be null, which counts as zero rows.
        /// </summary>
        public List<ProviderPatient> _patientList;

        public PatientListAdapter(MainActivity mainActivity, ProviderPatientListFragment providerPatientListFragment, List<ProviderPatient> patientList)
        {
            _mainActivity = mainActivity;
            _providerPatientListViewModel = providerPatientListFragment.ViewModel;
            _providerPatientListFragment = providerPatientListFragment;
            _patientList = patientList;
        }

        public override int ItemCount
        {
            get
            {
                // The row count is the length of the list, and a null list counts as 0.
                if (_patientList != null)
                    return _patientList.ToArray().Length;

                return 0;
            }
        }

        public override int GetItemViewType(int position)
        {
            // The row kind comes from PatientAlphabetHeader, not from the type field: any row with
            // non-empty header text is drawn as a header.
            if (!string.IsNullOrEmpty(_patientList[position].PatientAlphabetHeader))
            {
                return ItemType.Header;
            }
            else
            {
                return ItemType.Item;
            }
        }

        //Create new views (invoked by the layout manager)
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflates the layout for the view type. Any value other than the two ItemType codes
            // throws, and GetItemViewType returns only those two.
            if (viewType == ItemType.Item)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fragment_provider_patient_list_item_layout, parent, false);
                return new PatientListItemViewHolder(itemView);
            }
            else if (viewType == ItemType.Header)
            {
                View itemHeaderView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fragment_provider_patient_list_header_layout, parent, false);
                return new PatientListItemHeaderViewHolder(itemHeaderView);
            }
            else
            {
                throw new Exception();
            }

        }

        //Replace the contents of a view (invoked by the layout manager)
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // An exact type check; every holder that is not a header holder is treated as a
                // patient holder.
                if (holder.GetType() == typeof(PatientListItemHeaderViewHolder))
                {
                    PatientListItemHeaderViewHolder patientListItemHeaderViewHolder = holder as PatientListItemHeaderViewHolder;
                    patientListItemHeaderViewHolder.PatientListHeader.Text = _patientList[position].PatientAlphabetHeader;
                }
                else
                {
                    PatientListItemViewHolder viewHolder = holder as PatientListItemViewHolder;
                    ProviderPatient providerPatient = _patientList[position];
                    viewHolder.PatientName.Text = providerPatient.PatientName;
                    viewHolder.PatientDOB.Text = providerPatient.DOB;
                    viewHolder.PatientCaseNumber.Text = providerPatient.AccountNumber;
                    // A count above 1 is pluralized: 1 gives "1 case", 3 gives "3 cases", and 0
                    // gives "0 case".
                    viewHolder.PatientCaseCount.Text = providerPatient.NumberOfCases > 1 ? providerPatient.NumberOfCases.ToString() + " cases" : providerPatient.NumberOfCases.ToString() + " case";

                    // The photo path is trimmed, so a whitespace-only path counts as no photo.
                    if (!string.IsNullOrEmpty(providerPatient.PatientPhoto?.Trim()))
                    {
                        string path = providerPatient.PatientPhoto.Trim();
                        // Clears the default-picture background that a recycled holder may still
                        // carry from a row without a photo.
                        viewHolder.PatientProfileImage.SetBackgroundResource(0);
                        // The placeholder shows while loading and on failure. Loading retries up
                        // to 3 times, 200 ms apart, and the image is downsampled to 300 by 300.
                        ImageService.Instance.LoadUrl(path)
                            .LoadingPlaceholder("https://i.stack.imgur.com/l60Hf.png", FFImageLoading.Work.ImageSource.Url)
                            .ErrorPlaceholder("https://i.stack.imgur.com/l60Hf.png", FFImageLoading.Work.ImageSource.Url)
                            .Retry(3, 200)
                            .DownSample(300, 300)
                            .Into(viewHolder.PatientProfileImage);
                    }
                    else
                    {
                        // Clears any bitmap left from a recycled holder before the default picture
                        // is shown.
                        viewHolder.PatientProfileImage.SetImageBitmap(null);
                        viewHolder.PatientProfileImage.SetBackgroundResource(Resource.Drawable.default_pic);
                    }

                    //Item click event
                    viewHolder.PatientItemLayout.Click -= PatientItemLayout_Click;
                    // Holders are bound many times, so removing the handler first stops one tap
                    // from starting several navigations.
                    viewHolder.PatientItemLayout.Click += PatientItemLayout_Click;
                }
            }
            catch (Exception ex)
            {
                _providerPatientListViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Maps the tapped row view to its adapter position through the fragment's RecyclerView,
        /// then navigates on a background task. Errors from either step are posted to the view
        /// model.
        /// </summary>
        private void PatientItemLayout_Click(object objSender, EventArgs eArgs)
        {
            int position;
            try
            {
                // The position is captured at tap time, before the task starts, so the task reads
                // the row the user tapped.
                position = _providerPatientListFragment.PatientListRecyclerView.GetChildAdapterPosition((View)objSender);

                Task.Run(async () =>
                {
                    try
                    {
                        ProviderPatient providerPatient = _patientList[position];
                        await _providerPatientListViewModel.NavigateToPatientOverviewViewModel(providerPatient);
                    }
                    catch (Exception ex)
                    {
                        _providerPatientListViewModel.PostException(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                _providerPatientListViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// A null argument is ignored and the current items are kept. The caller must notify the
        /// adapter afterwards.
        /// </summary>
        public void SetItems(List<ProviderPatient> providerPatientList)
        {
            if (providerPatientList != null)
            {
                _patientList = providerPatientList;
            }
        }
    }


    /// <summary>
    /// Caches the views of one patient row so binding doesn't search the layout again.
    /// </summary>
    class PatientListItemViewHolder : RecyclerView.ViewHolder
    {

        public CircleImageView PatientProfileImage { get; private set; }

        public TextView PatientName { get; private set; }

        public TextView PatientCaseNumber { get; set; }

        public TextView PatientDOB { get; set; }

        public TextView PatientCaseCount { get; set; }

        public RelativeLayout PatientItemLayout { get; set; }

        public PatientListItemViewHolder(View itemView) : base(itemView)
        {
            PatientProfileImage = (CircleImageView)itemView.FindViewById(Resource.Id.patient_image);
            PatientName = (TextView)itemView.FindViewById(Resource.Id.upcomingday);
            PatientCaseNumber = (TextView)itemView.FindViewById(Resource.Id.patient_case_number);
            PatientDOB = (TextView)itemView.FindViewById(Resource.Id.date);
            PatientCaseCount = (TextView)itemView.FindViewById(Resource.Id.patient_case_count);
            PatientItemLayout = (RelativeLayout)itemView.FindViewById(Resource.Id.patient_item_layout);
        }
    }

    /// <summary>
    /// Caches the title view of one alphabet header row.
    /// </summary>
    class PatientListItemHeaderViewHolder : RecyclerView.ViewHolder
    {
        public TextView PatientListHeader { get; private set; }

        public PatientListItemHeaderViewHolder(View itemView) : base(itemView)
        {
            PatientListHeader = (TextView)itemView.FindViewById(Resource.Id.patientListHeader);
        }
    }

    /// <summary>
    /// The view type codes returned by GetItemViewType: Header is 0 and Item is 1. They are static
    /// fields, not constants, so they are read at run time.
    /// </summary>
    public class ItemType
    {
        public static int Header = 0;
        public static int Item = 1;
    }
}
