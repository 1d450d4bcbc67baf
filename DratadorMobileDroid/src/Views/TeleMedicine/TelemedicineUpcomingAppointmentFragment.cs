/*
 * Shows a patient's upcoming telemedicine appointments as a date-grouped list with lazy loading,
 * plus a status filter. TelemedicineUpcomingAppointmentFragment subscribes to the view model's
 * grouped appointments in OnResume. Each change flattens the groups into one list of header and
 * item entries and rebinds a new TelemedicineUpcomingAppointmentList adapter. Scrolling to the
 * last row while idle asks the view model for more appointments with the parent fragment's search
 * text and date range, and the next change notice restores the scroll position. The adapter draws
 * header rows and appointment rows from the same list, and an appointment's join call button opens
 * an actions dialog for that appointment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    /// <summary>
    /// The fragment is placed in the content_frame of the MainViewModel host and added to the back
    /// stack, and popping it removes it inclusively.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, 
        popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    /// <summary>
    /// This fragment handles the showing of upcoming appointments of a patient.
    /// </summary>
    [Android.Runtime.Register("dratador.mobile.droid.views.TelemedicineUpcomingAppointmentFragment")]
    public class TelemedicineUpcomingAppointmentFragment : MvvmCross.Droid.Support.V4.MvxFragment
    
    {
        public MainActivity _thisActivity;
        public TeleMedicineViewModel _teleMedicineViewModel;
        /// <summary>
        /// A new adapter replaces this one on every bind, so it only ever holds the latest
        /// flattened list.
        /// </summary>
        public TelemedicineUpcomingAppointmentList mAdapter;
        ListView TelemedicineUpcomingAppointmentsList;
        LinearLayoutManager mLayoutManager;
        /// <summary>
        /// Guards against starting a second load while one is running; it is cleared by the
        /// continuation of the load task.
        /// </summary>
        bool isFetching;
        bool isDataLoaded = false;
        /// <summary>
        /// The current weak subscription to GroupedTelemedicineUpcoming; it is disposed before
        /// being replaced in OnResume and again in OnDestroyView.
        /// </summary>
        private IDisposable _telemedicineUpcomingListChanged;
        /// <summary>
        /// Updated on every Scroll event, so the lazy load check and the position restore use the
        /// latest scroll state.
        /// </summary>
        int currentVisibleItemCount;
        int currentFirstVisibleItem;
        int TotalItemCount;
        /// <summary>
        /// Set when a lazy load starts, so that the next change notice restores the scroll position
        /// once and then clears it.
        /// </summary>
        private bool isLazyload = false;
        private int LastVisibleItem;
        /// <summary>
        /// When a caller sets this above zero, the next OnResume scrolls back to the first visible
        /// row and resets it to 0.
        /// </summary>
        public int selectedItem = 0;
        private TextView UpcomingAppointmentStatusFilterLabel;
        private TeleMedicineFragment _teleMedicineFragment;
        private TelemedicineAppointmentStatusDailogFragment _telemedicineAppointmentStatusDailogFragment;

        /// <summary>
        /// The parent fragment supplies the search text and date range for lazy loads, and the view
        /// model supplies the data.
        /// </summary>
        public TelemedicineUpcomingAppointmentFragment(TeleMedicineFragment teleMedicineFragment, TeleMedicineViewModel teleMedicineViewModel)
        {
            _teleMedicineViewModel = teleMedicineViewModel;
            _teleMedicineFragment = teleMedicineFragment;
        }

        // This method basically inflates the basic view that is requied for this fragment
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
             // The layout is inflated with MvvmCross binding and no parent view.
             return this.BindingInflate(Resource.Layout.TelemedicineUpcomingAppointmentFragment, null);
        }

        // This method basically can help as the Main method to create an instance for the fragment, initialize the variables declared.
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {

            base.OnViewCreated(view, savedInstanceState);
            // The activity is assumed to be a MainActivity; it is used to set the title, reach the
            // fragment manager and run on the UI thread.
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("");
            TelemedicineUpcomingAppointmentsList = (ListView)view.FindViewById(Resource.Id.TelemedicineUpcomingAppointmentsList);
            UpcomingAppointmentStatusFilterLabel =(TextView)view.FindViewById(Resource.Id.UpcomingAppointmentStatusFilterLabel);
            // Removing the handler before adding it keeps a single subscription if the view is set
            // up again.
            UpcomingAppointmentStatusFilterLabel.Click -= UpcomingAppointmentStatusFilterLabel_Click;
            UpcomingAppointmentStatusFilterLabel.Click += UpcomingAppointmentStatusFilterLabel_Click;
        }

        private void UpcomingAppointmentStatusFilterLabel_Click(object sender, EventArgs e)
        {
            // The filter dialog opens only when there are statuses to choose from.
            if(_teleMedicineViewModel.VirtualVisitStatusesList!=null && 
                _teleMedicineViewModel.VirtualVisitStatusesList.Count>0)
            {
                var fragmentTransaction = _thisActivity.SupportFragmentManager;
                _telemedicineAppointmentStatusDailogFragment = new TelemedicineAppointmentStatusDailogFragment(0,_teleMedicineFragment, _teleMedicineViewModel.VirtualVisitStatusesList);
                _telemedicineAppointmentStatusDailogFragment.recentselectedIds = new List<int>();
                   // The dialog is pre-filled with the Ids of the statuses whose IsSelected flag
                   // is currently true, so it opens with the current filter checked.
                   var selectedRights = _teleMedicineViewModel.VirtualVisitStatusesList.Where(v => v.IsSelected.Equals(true)).ToList();

                    foreach (var right in selectedRights)
                    {
                    _telemedicineAppointmentStatusDailogFragment.recentselectedIds.Add(right.Id);
                    }
                _telemedicineAppointmentStatusDailogFragment.Show(fragmentTransaction, "Dialog Fragment");
            }
        }

        // This method basically subscribes to changes of the upcoming appointments and binds them to the list view.
        public override void OnResume()
        {
            base.OnResume();
            try
            {
                
                    // Scroll handlers are detached and reattached on every resume, so each is
                    // subscribed exactly once.
                    TelemedicineUpcomingAppointmentsList.Scroll -= TelemedicineUpcomingAppointmentsList_Scroll;
                    TelemedicineUpcomingAppointmentsList.Scroll += TelemedicineUpcomingAppointmentsList_Scroll;
                    TelemedicineUpcomingAppointmentsList.ScrollStateChanged -= TelemedicineUpcomingAppointmentsList_ScrollStateChanged;
                    TelemedicineUpcomingAppointmentsList.ScrollStateChanged += TelemedicineUpcomingAppointmentsList_ScrollStateChanged;
                    // Any earlier subscription is disposed first, so repeated resumes do not stack
                    // callbacks.
                    _telemedicineUpcomingListChanged?.Dispose();
                    // Each change to GroupedTelemedicineUpcoming rebuilds the flattened list and
                    // rebinds the adapter; the position restore is posted to the UI thread.
                    _telemedicineUpcomingListChanged = _teleMedicineViewModel.WeakSubscribe(() => _teleMedicineViewModel.GroupedTelemedicineUpcoming,
                           (sender, eventArgs) =>
                           {
                               OrderedUpcomingAppointmentList();
                               BindUpcomingAppointmentList();
                               _thisActivity.RunOnUiThread(() =>
                               {
                                   if (isLazyload)
                                   {
                                       // This works out to currentFirstVisibleItem + 1; for
                                       // example, with LastVisibleItem 19 and
                                       // currentFirstVisibleItem 12 it selects 19 - (19 - 12 - 1)
                                       // = 13.
                                       TelemedicineUpcomingAppointmentsList.SetSelection(this.LastVisibleItem - (this.LastVisibleItem - currentFirstVisibleItem - 1));
                                       isLazyload = false;
                                   }
                               }
                                );
                           });
                    // On resume the list is bound from whatever the view model already holds,
                    // without waiting for a change notice.
                    if (TelemedicineUpcomingAppointmentsList != null)
                    {
                        BindUpcomingAppointmentList();
                        if(selectedItem>0)
                        {
                            // This works out to currentFirstVisibleItem, so the list reopens at
                            // the row that was at the top before.
                            TelemedicineUpcomingAppointmentsList.SetSelection(this.LastVisibleItem - (this.LastVisibleItem - currentFirstVisibleItem));
                        selectedItem = 0;
                        }
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        // This method basically binds the appointment list, calls an adapter class defined below
        private void BindUpcomingAppointmentList()
        {
            try
            {
                // An empty result still gets an adapter, with a null list, so the ListView is
                // cleared rather than showing stale rows.
                var UpcomingAppointmentList = OrderedUpcomingAppointmentList();
                if (UpcomingAppointmentList != null && UpcomingAppointmentList.Count > 0)
                {
                    mAdapter = new TelemedicineUpcomingAppointmentList(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, this,
                    UpcomingAppointmentList);
                    TelemedicineUpcomingAppointmentsList.Adapter = mAdapter;
                }
                else
                {
                    mAdapter = new TelemedicineUpcomingAppointmentList(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, this,
                    null);
                    TelemedicineUpcomingAppointmentsList.Adapter = mAdapter;

                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }

        }

        // This method lists all the appointments in a grouped way, with a header row for each date group
        private List<TelMedScheduleDetails> OrderedUpcomingAppointmentList()
        {
            // Starts empty so that a null or empty grouping, or a failure part-way, returns an
            // empty or partial list rather than null.
            var UpcomingAppointmentList = new List<TelMedScheduleDetails>();
            try
            {
                if (_teleMedicineViewModel.GroupedTelemedicineUpcoming != null && _teleMedicineViewModel.GroupedTelemedicineUpcoming.Count > 0)
                {
                    // The groups are flattened in order, each as a header entry followed by its
                    // appointments; two groups of 2 and 1 appointments give 5 entries: header,
                    // item, item, header, item.
                    foreach (var headerGroup in _teleMedicineViewModel.GroupedTelemedicineUpcoming)
                    {
                        UpcomingAppointmentList.Add(new TelMedScheduleDetails()
                        {
                            ItemcHeader = headerGroup.HeaderTitle,
                            type = ItemType.Header
                        });
                        foreach (var appointments in headerGroup.telMedScheduleList)
                        {
                            // This sets the type on the view model's own appointment objects, not
                            // on copies.
                            appointments.type = ItemType.Item;
                            UpcomingAppointmentList.Add(appointments);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
            return UpcomingAppointmentList;
        }

        // This method basically acts like a lazy loading. It Loads the contents in a list view dynamically to show based on user interaction.
        private void TelemedicineUpcomingAppointmentsList_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
           
            try
            {
                // Blank or whitespace-only search text is sent as null.
                string SearchString = _teleMedicineFragment.TelemedicineAppointmentSearchText.Text.Trim();
                if (string.IsNullOrEmpty(SearchString))
                {
                    SearchString = null;
                }
                // A load starts only when the last row recorded by the Scroll handler is visible,
                // scrolling has stopped and no load is running; with 40 rows that means
                // LastVisiblePosition 39.
                if (((ListView)sender).LastVisiblePosition == TotalItemCount - 1
                      && e.ScrollState == ScrollState.Idle
                      && !isFetching)
                {
                    //Load more items here
                    isFetching = true;
                    //load more items
                    Task.Run(async () =>
                    {
                        // The load runs on a background task; passing true and the parent's search
                        // and date range asks the view model to fetch more appointments for the
                        // current filter.
                        await _teleMedicineViewModel.GetTelemedicineUpcomingAppointmentList(true, SearchString, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate);
                    }).ContinueWith((c) =>
                    {
                        // The continuation runs whether the load succeeds or fails, so isFetching
                        // is always cleared and later scrolls can load again.
                        return isFetching = false;
                    });
                    // These are set right after the task starts, ready for the change notice that
                    // the load triggers.
                    isLazyload = true;
                    LastVisibleItem = ((ListView)sender).LastVisiblePosition;
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        // This method basically records the current scroll position of the list view.
        private void TelemedicineUpcomingAppointmentsList_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            currentVisibleItemCount = e.VisibleItemCount;
            currentFirstVisibleItem = e.FirstVisibleItem;

            // TotalItemCount includes header rows, because the adapter counts every entry of the
            // flattened list.
            TotalItemCount = e.TotalItemCount;

        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Disposing here stops change notices from rebinding a list whose view has been
            // destroyed.
            _telemedicineUpcomingListChanged?.Dispose();
        }
    }

    /// <summary>
    /// This class works as an adapter for binding a list from API to the Fragment's ListView.
    /// It Calls the repetitive Item View layout from layout resources and binds it with the values from the object in the list.
    /// Prepares a list view to be shown.
    /// </summary>
    public class TelemedicineUpcomingAppointmentList : BaseAdapter
    {
        MainActivity _thisActivity;
        TelemedicineUpcomingAppointmentFragment telemedicineUpcomingAppointmentFragment;
        readonly LayoutInflater inflater;
        private TeleMedicineViewModel _teleMedicineViewModel;
        List<TelMedScheduleDetails> _upcomingAppointmentList;

        public TelemedicineUpcomingAppointmentList(Android.Content.Context context, IMvxAndroidBindingContext bindingContext,
            TelemedicineUpcomingAppointmentFragment telemedicineUpcomingAppointmentFragment, List<TelMedScheduleDetails> UpcomingAppointmentList)
        {
            // The layout inflater is taken from the context's system service; the binding context
            // argument is not stored.
            inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            this.telemedicineUpcomingAppointmentFragment = telemedicineUpcomingAppointmentFragment;
            _teleMedicineViewModel = telemedicineUpcomingAppointmentFragment._teleMedicineViewModel;
            _upcomingAppointmentList = UpcomingAppointmentList;
        }

        /// <summary>
        /// A null list gives 0 rows, which is how BindUpcomingAppointmentList clears the list.
        /// </summary>
        public override int Count
        {
            get
            {

                if (_upcomingAppointmentList != null)
                {
                    return _upcomingAppointmentList.Count;
                }
                else
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// Returns the position itself as the item, not the appointment entry.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {

            // Any entry with a non-empty ItemcHeader is drawn as a date header and every other
            // entry as an appointment row.
            if (!string.IsNullOrEmpty(_upcomingAppointmentList[position].ItemcHeader))
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }

        // This method basically gets the individual items from the list and maps it to individual views of the listview, binds the data to it.
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TelMedScheduleDetails UpcomingAppointment;
            try
            {

                // A new view is inflated on every call, so the recycled convertView is replaced
                // rather than reused.
                UpcomingAppointment = _upcomingAppointmentList[position];


                if (GetItemViewType(position) == 1)
                {
                    convertView = inflater.Inflate(Resource.Layout.ScheduleTeleMedicineAppointmentHeader, null);
                    TextView AppointmentDateText = (TextView)convertView.FindViewById(Resource.Id.AppointmentDateText);
                    // Header rows show only the group title that OrderedUpcomingAppointmentList
                    // copied from HeaderTitle.
                    AppointmentDateText.Text = UpcomingAppointment.ItemcHeader;
                }
                else
                {
                    convertView = inflater.Inflate(Resource.Layout.TelemedicineUpcomingAppointmentItemView, null);
                    TextView appointmentTimeText = (TextView)convertView.FindViewById(Resource.Id.appointmentTimeText);
                    TextView appointmentTypeText = (TextView)convertView.FindViewById(Resource.Id.appointmentTypeText);
                    TextView appointmentCaseNumber = (TextView)convertView.FindViewById(Resource.Id.appointmentCaseIDText);
                    TextView appointmentStatus = (TextView)convertView.FindViewById(Resource.Id.appointmentStatusText);
                    TextView appointmentPatientText = (TextView)convertView.FindViewById(Resource.Id.appointmentPatientText);
                    TextView appointmentPhysicianText = (TextView)convertView.FindViewById(Resource.Id.appointmentPhysicianText);
                    TextView appointmentLocation = (TextView)convertView.FindViewById(Resource.Id.appointmentLocation);
                    Button _joinCallButton = (Button)convertView.FindViewById(Resource.Id.JoinCallButon);
                    // The start time is shown in 12-hour format with AM or PM, and the text is
                    // empty when there is no start date.
                    appointmentTimeText.Text = UpcomingAppointment.AppointmentStartDate?.ToString("h:mm tt");
                    appointmentTypeText.Text = UpcomingAppointment.AppointmentType; 
                    appointmentCaseNumber.Text = UpcomingAppointment.LynxId;
                    // A null status is shown as "-NA-".
                    appointmentStatus.Text = UpcomingAppointment.VirtualVisitStatus == null ? "-NA-" : UpcomingAppointment.VirtualVisitStatus;
                    appointmentPhysicianText.Text = UpcomingAppointment.ProviderName;
                    string Gender = null, Age = null;
                    // An empty gender and an age of 0 are each shown as "NA"; for example, patient
                    // Doe aged 40 with gender M reads "Doe ( M / 40 )", and Doe with no gender and
                    // age 0 reads "Doe ( NA / NA )".
                    if (string.IsNullOrEmpty(UpcomingAppointment.Gender) || UpcomingAppointment.Gender == "NA")
                        Gender = "NA";
                    else
                        Gender = UpcomingAppointment.Gender;
                    Age = UpcomingAppointment.Age == 0 ? "NA" : UpcomingAppointment.Age.ToString();

                    if (string.IsNullOrEmpty(Gender) && string.IsNullOrEmpty(Age))
                    {
                        Gender = string.Empty;
                    }
                    else
                    {
                        Gender = " ( " + Gender + " / "+ Age+" )";
                    }
                    appointmentPatientText.Text = UpcomingAppointment.PatientName + Gender;

                    // The join call button is shown only for appointments with video calls
                    // enabled, and is hidden otherwise.
                    if(UpcomingAppointment.IsVideoCallEnabled)
                    {
                        _joinCallButton.Visibility = ViewStates.Visible;
                        _joinCallButton.Click -= (sender, e) =>
                        {
                            TelemedicineUpcomingAptActions_Click(sender, e, UpcomingAppointment);
                        };

                        // The handler captures this row's appointment, so a tap opens the actions
                        // dialog for that appointment.
                        _joinCallButton.Click += (sender, e) =>
                        {
                            TelemedicineUpcomingAptActions_Click(sender, e, UpcomingAppointment);
                        };
                    }
                    else
                    {
                        _joinCallButton.Visibility = ViewStates.Gone;
                    }
                }

            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
            return convertView;
        }

    
        private void TelemedicineUpcomingAptActions_Click(object sender, EventArgs e, TelMedScheduleDetails upcomingAppointment)
        {
            // The transaction comes from the activity's support fragment manager, reached through
            // the owning fragment.
            var fragmentTransaction = telemedicineUpcomingAppointmentFragment._thisActivity.SupportFragmentManager.BeginTransaction();

            // The actions dialog gets the owning fragment, the shared view model and the tapped
            // appointment.
            TelemedicineAppointmentActionsDialogFragment _dialogFragment = new TelemedicineAppointmentActionsDialogFragment(telemedicineUpcomingAppointmentFragment, _teleMedicineViewModel,
                upcomingAppointment);
            _dialogFragment.Show(fragmentTransaction, "Dialog Fragment");
        }
    }

    public class ItemType
    {
        /// <summary>
        /// These values are set on each flattened entry's type field by
        /// OrderedUpcomingAppointmentList.
        /// </summary>
        public static int Header = 0;
        public static int Item = 1;
    }
}
