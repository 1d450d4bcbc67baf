/*
 * Shows the billing claims list, lets the user select claims and approve or reject them in bulk,
 * and connects the list to search, filter, pull-to-refresh and paged loading. The nested adapter
 * draws each row and adds or removes claims in the fragment's shared claimlist as checkboxes
 * change. That selection decides whether the approve/reject footer or the radial menu is visible.
 * OnResume wires the list, the search box and the footer buttons. It also subscribes to the view
 * model's BillingClaims, HasFilter and ClaimTitle, and OnDestroyView disposes those subscriptions.
 * Paged loading sets isLazyload and LastVisibleItem, and the BillingClaims subscription reads them
 * back to restore the scroll position after new data arrives.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.ViewHolders;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Android.Views.InputMethods;
using Android.Support.V4.Widget;
using System.Threading;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Places the fragment in the main activity's content_frame, under MainViewModel, and adds it
    /// to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackstack: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Current)]
    [Register("dratador.mobile.droid.views.BillingClaimFragment")]
    public class BillingClaimFragment : MvxFragment<BillingClaimViewModel>
    {
        /// <summary>
        /// Filled in OnResume, not in OnViewCreated. The scroll handlers, the adapter setup and the
        /// selection restore all use this field.
        /// </summary>
        MvxListView claimsListview;
        /// <summary>
        /// Draws claim rows and turns checkbox changes into edits of the owning fragment's
        /// claimlist, footer and radial menu. It does this through the fragment reference passed
        /// in.
        /// </summary>
        private class CustomAdapter : MvvmCross.Platforms.Android.Binding.Views.MvxAdapter<BillingClaimResponseWrapper>
        {
            /// <summary>
            /// Takes the view model's BillingClaims list as it is at construction time. The
            /// fragment builds a new adapter whenever BillingClaims changes so that this reference
            /// stays current.
            /// </summary>
            List<BillingClaimResponseWrapper> claims_list;
            BillingClaimViewModel _viewModel;
            readonly LayoutInflater inflater;
            private Context acontext;
            BillingClaimFragment _billingClaimFragment;
            public CustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, BillingClaimViewModel viewModel, BillingClaimFragment billingClaimFragment) : base(context, bindingContext)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                claims_list = viewModel.BillingClaims;
                acontext = context;
                _billingClaimFragment = billingClaimFragment;
            }
            /// <summary>
            /// count items
            /// </summary>
            public override int Count
            {
                // Counts the list captured at construction and returns 0 when that list is null.
                get
                {
                    if (claims_list != null)
                        return claims_list.ToArray().Length;
                    else
                        return 0;

                }
            }
            /// <summary>
            /// Fills one row from the claim at the given position in ItemsSource. It sets the
            /// fonts, the text fields and the click handler, then decides from the user's role and
            /// the claim's status whether the selection checkbox is shown.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var claims = ItemsSource.ToArray()[position];
                convertView = inflater.Inflate(Resource.Layout.billing_claim_list_item, null);

                // The view holder is stored on the view's Tag, so a view that already has one
                // reuses its looked-up child views.
                ClaimsViewHolder claimHolder = (ClaimsViewHolder)convertView.Tag;
                if (claimHolder == null)
                {
                    claimHolder = new ClaimsViewHolder()
                    {
                        ClaimsStatus = convertView.FindViewById<TextView>(Resource.Id.claim_status),
                        ClaimsTime = convertView.FindViewById<TextView>(Resource.Id.claim_time),
                        DisplayLine1 = convertView.FindViewById<TextView>(Resource.Id.claim_displayline_1),
                        DisplayLine2 = convertView.FindViewById<TextView>(Resource.Id.claim_displayline_2),
                        DisplayLine3 = convertView.FindViewById<TextView>(Resource.Id.claim_displayline_3),
                        PatientClaimsStatus = convertView.FindViewById<TextView>(Resource.Id.patietclaim_status),
                        ItemsContainer = convertView.FindViewById<RelativeLayout>(Resource.Id.claim_itemsContainer),
                        ClaimSelector = convertView.FindViewById<CheckBox>(Resource.Id.claim_selector)
                    };
                    convertView.Tag = claimHolder;
                }

                // Each text field gets the same font asset. The display line and status fields are
                // bold, and the rest are normal.
                Typeface claimnametypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                claimHolder.DisplayLine1.SetTypeface(claimnametypeface, TypefaceStyle.Bold);
                Typeface claimtypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                claimHolder.ClaimsTime.SetTypeface(claimtypeface, TypefaceStyle.Normal);
                Typeface claim_values = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                claimHolder.DisplayLine2.SetTypeface(claim_values, TypefaceStyle.Normal);
                Typeface display_claim_value= Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                claimHolder.DisplayLine3.SetTypeface(display_claim_value, TypefaceStyle.Normal);
                Typeface patientclaim_values = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                claimHolder.PatientClaimsStatus.SetTypeface(patientclaim_values, TypefaceStyle.Normal);
                Typeface claimStatustypeface = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                claimHolder.ClaimsStatus.SetTypeface(claimStatustypeface, TypefaceStyle.Bold);

                claimHolder.DisplayLine1.Text = claims.Item.DisplayLine1;
                // DOS is parsed with DateTime.Parse and shown as a four-digit year, an abbreviated
                // month name and a two-digit day. A DOS string that cannot be parsed throws here.
                claimHolder.ClaimsTime.Text = DateTime.Parse(claims.Item.DOS).ToString("yyyy MMM dd");
                claimHolder.DisplayLine2.Text = claims.Item.DisplayLine2;
                claimHolder.DisplayLine3.Text = claims.Item.DisplayLine3;
                claimHolder.PatientClaimsStatus.Text = claims.Item.DisplayLine4;
                claimHolder.ClaimsStatus.Text = claims.Item.ClaimStatus;

                // The click handler is attached at most once per container view. Its captured
                // claim and position are the ones from the call that attached it.
                if (!claimHolder.ItemsContainer.HasOnClickListeners)
                    claimHolder.ItemsContainer.Click += delegate (object dictationSender, EventArgs eArgs)
                    {
                        ListItemClicked(dictationSender, eArgs, claims.Item, position);
                    };


                // Providers and PAs can select claims pending PA/provider approval. Billing
                // supervisors can select claims pending supervisor or billing-admin approval. All
                // other rows hide the checkbox, and rows with a null ClaimStatus always hide it.
                if (claims.Item.ClaimStatus != null && _viewModel.isLoggedinUserIsProviderOrPA == true
                    && claims.Item.ClaimStatusId.Equals(Convert.ToInt32(Enumeration.BillingClaimStatus.PendingApprovalPAProvider)))
                {
                    ClaimSelectable(claimHolder, claims);
                }
                else if (claims.Item.ClaimStatus != null && _viewModel.isLoggedinUserIsBillingSupervisor == true
                    && (claims.Item.ClaimStatusId.Equals(Convert.ToInt32(Enumeration.BillingClaimStatus.PendingApprovalSupervisor)) || claims.Item.ClaimStatusId.Equals(Convert.ToInt32(Enumeration.BillingClaimStatus.PendingApprovalBillingAdmin))))
                {
                    ClaimSelectable(claimHolder, claims);
                }
                else
                {
                    // Gone, not Invisible, so a row with no checkbox takes no space for it.
                    claimHolder.ClaimSelector.Visibility = ViewStates.Gone;
                }
                return convertView;
            }

            /// <summary>
            /// Makes the checkbox visible and connects it to Checkbox_CheckedChange for this claim.
            /// It pre-checks the box when the claim is already in the fragment's claimlist, so
            /// selections survive list rebuilds.
            /// </summary>
            private void ClaimSelectable(ClaimsViewHolder claimHolder, BillingClaimResponseWrapper claims)
            {
                claimHolder.ClaimSelector.CheckedChange -= delegate (object dictationSender, CheckBox.CheckedChangeEventArgs eArgs)
                {
                    Checkbox_CheckedChange(dictationSender, eArgs, claims.Item);
                };
                claimHolder.ClaimSelector.CheckedChange += delegate (object dictationSender, CheckBox.CheckedChangeEventArgs eArgs)
                {
                    Checkbox_CheckedChange(dictationSender, eArgs, claims.Item);
                };
                claimHolder.ClaimSelector.Visibility = ViewStates.Visible;

                if (_billingClaimFragment.claimlist != null && _billingClaimFragment.claimlist.Count > 0)
                    if (_billingClaimFragment.claimlist.Contains(claims.Item))
                        claimHolder.ClaimSelector.Checked = true;
            }

            /// <summary>
            /// Checking a box hides the radial menu, shows the footer and adds the claim once.
            /// Unchecking removes the claim. When the last claim is removed, the footer hides and
            /// the radial menu returns, so the footer is shown only while at least one claim is
            /// selected.
            /// </summary>
            private void Checkbox_CheckedChange(object sender, CheckBox.CheckedChangeEventArgs e, BillingClaim claim)
            {
                if (e.IsChecked == true)
                {
                    _billingClaimFragment.RadialMenuLayout.Visibility = ViewStates.Gone;
                    if (_billingClaimFragment.footer.Visibility == ViewStates.Gone)
                    {
                        _billingClaimFragment.footer.Visibility = Android.Views.ViewStates.Visible;
                    }
                    if (!_billingClaimFragment.claimlist.Contains(claim))
                    {
                        _billingClaimFragment.claimlist.Add(claim);
                    }
                }
                else
                {
                    if (_billingClaimFragment.claimlist.Contains(claim))
                    {
                        _billingClaimFragment.claimlist.Remove(claim);

                        if (_billingClaimFragment.claimlist.Count < 1)
                        {
                            _billingClaimFragment.footer.Visibility = ViewStates.Gone;
                            _billingClaimFragment.RadialMenuLayout.Visibility = ViewStates.Visible;
                        }
                    }
                }
            }

            /// <summary>
            /// Passes the claim to the view model and records the row position. OnResume uses that
            /// position to decide whether to restore the scroll.
            /// </summary>
            private void ListItemClicked(object sender, EventArgs e, BillingClaim billingClaim, int position)
            {
                _viewModel.ClaimRecordClick(billingClaim);
                _billingClaimFragment.selectedItem = position;
            }
        }

        /// <summary>
        /// Set while a next-page load is in progress, so the end-of-list handler cannot start a
        /// second load at the same time.
        /// </summary>
        private bool isFetching;
        /// <summary>
        /// Filled by ListView_Scroll on every scroll event. The paging and position-restore logic
        /// reads them.
        /// </summary>
        int currentVisibleItemCount, currentFirstVisibleItem, TotalItemCount;
        private SwipeRefreshLayout _swipeRefresh;
        private IDisposable _imageChanged, _claimsCountChanged,_clearFilter;
        CustomAdapter adapter;
        public RelativeLayout footer;
        public Button cancel;
        public Button approval;
        public Button reject;
        /// <summary>
        /// Holds the claims currently selected. The adapter and the footer buttons share it. It is
        /// created only when null, so the fragment instance keeps its selections when its view is
        /// recreated.
        /// </summary>
        public List<BillingClaim> claimlist;
        public ImageButton toolbar_has_filter;
        /// <summary>
        /// Set when a paged load starts. It tells the BillingClaims subscription to restore the
        /// scroll position once, and refresh paths set it back to false.
        /// </summary>
        bool isLazyload;
        /// <summary>
        /// The last visible row position when a paged load started.
        /// </summary>
        int LastVisibleItem;
        private EditText editText_searchview;
        private Button cancel_btn;
        /// <summary>
        /// The last clicked row position. A value above zero makes OnResume restore the scroll, so
        /// a click on row 0 triggers no restore.
        /// </summary>
        public int selectedItem;
        private LinearLayout RadialMenuLayout;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is inflated through MvvmCross binding, so bindings in the layout connect to
            // BillingClaimViewModel.
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflating with a null parent means the layout's root layout parameters are not
            // resolved against the container.
            return this.BindingInflate(Resource.Layout.billing_claim_fragment, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Billing Claims");
            // This local variable is separate from the claimsListview field, which OnResume fills.
            ListView claimsListview = view.FindViewById<ListView>(Resource.Id.billing_claims_listview);
            claimsListview.FastScrollEnabled = true;

            _swipeRefresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            if (_swipeRefresh != null)
            {
                // Removing the handler before adding it keeps a single Refresh handler even if
                // this code runs more than once for the same layout.
                _swipeRefresh.Refresh -= RefreshLayout_Refresh;
                _swipeRefresh.Refresh += RefreshLayout_Refresh;
            }
            footer = view.FindViewById<RelativeLayout>(Resource.Id.patient_provider_footer);
            approval = view.FindViewById<Button>(Resource.Id.approval);
            reject = view.FindViewById<Button>(Resource.Id.reject);
            cancel = view.FindViewById<Button>(Resource.Id.cancel);
            // The footer starts hidden because nothing is selected until a checkbox is checked.
            footer.Visibility = ViewStates.Gone;
            if (claimlist == null)
            {
                claimlist = new List<BillingClaim>();
            }

            var filter = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.btnfilter);
            filter.Visibility = ViewStates.Visible;

            toolbar_has_filter = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.toolbar_has_filter);
            isLazyload = false;
            // The toolbar's filter indicator follows the view model's HasFilter state when the
            // view is created.
            if (ViewModel.HasFilter)
            {
                toolbar_has_filter.Visibility = ViewStates.Visible;
            }
            else
            {
                toolbar_has_filter.Visibility = ViewStates.Gone;
            }
            // Removes these filter keys from the activity's shared dataPage intent, so none of
            // them remain set when this screen opens.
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
            if (MainActivity.dataPage.HasExtra("Claims Status"))
            {
                MainActivity.dataPage.RemoveExtra("Claims Status");
            }

            // The radial menu belongs to the activity, not to this fragment. The fragment shows it
            // here and toggles it against the footer.
            RadialMenuLayout = (Activity as MainActivity).FindViewById<LinearLayout>(Resource.Id.radialMenuLayout);
            RadialMenuLayout.Visibility = ViewStates.Visible;
        }
        public override void OnResume()
        {
            base.OnResume();
            // Views are looked up again on each resume. Each handler is removed before it is
            // added, so repeated resumes do not attach duplicate handlers.
            claimsListview = Activity.FindViewById<MvxListView>(Resource.Id.billing_claims_listview);
            claimsListview.Scroll -= ListView_Scroll;
            claimsListview.Scroll += ListView_Scroll;
            claimsListview.ScrollStateChanged -= ListView_ScrollStateChanged;
            claimsListview.ScrollStateChanged += ListView_ScrollStateChanged;
            editText_searchview = Activity.FindViewById(Resource.Id.editText_searchview) as EditText;
            editText_searchview.FocusChange -= EditText_searchview_FocusChange;
            editText_searchview.FocusChange += EditText_searchview_FocusChange;
            editText_searchview.EditorAction += EditText_searchview_EditorAction;
            cancel_btn = Activity.FindViewById(Resource.Id.cancel_btn) as Button;
            cancel_btn.Click -= Cancel_btn_Click;
            cancel_btn.Click += Cancel_btn_Click;

            // Any earlier subscription is disposed before a new one is created, so only one
            // listener per property is active.
            _imageChanged?.Dispose();
            _imageChanged = ViewModel.WeakSubscribe(() => ViewModel.BillingClaims, (sender, eventArgs) =>
            {
                // A new adapter is needed because CustomAdapter keeps the BillingClaims reference
                // it was given at construction.
                adapter = new CustomAdapter(Activity, (IMvxAndroidBindingContext)BindingContext, ViewModel, this);
                claimsListview.Adapter = adapter;
                Activity.RunOnUiThread(() =>
                {
                    if (isLazyload)
                    {
                        // The expression reduces to currentFirstVisibleItem + 1. For example,
                        // LastVisibleItem 19 and currentFirstVisibleItem 12 give 19 - (19 - 12 -
                        // 1) = 13, so the list resumes one row below the old first visible row.
                        claimsListview.SetSelection(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem - 1));
                        isLazyload = false;
                    }
                });
            });
            _clearFilter?.Dispose();
            // When the filter is cleared, this subscription empties the search text, drops all
            // selections and hides the footer.
            _clearFilter = ViewModel.WeakSubscribe(() => ViewModel.HasFilter, (sender, eventArgs) =>
            {
                if (ViewModel.HasFilter == false)
                {
                    editText_searchview.Text = string.Empty;
                    if (ViewModel.HasFilter == false)
                    {
                        editText_searchview.Text = string.Empty;
                    }
                    if (claimlist.Count > 0)
                    {
                        claimlist.Clear();
                    }
                    if (footer.Visibility == ViewStates.Visible)
                    {
                        footer.Visibility = Android.Views.ViewStates.Gone;                     
                    }
                }
           }); 
            // Builds the adapter right away so that the current data shows even before
            // BillingClaims changes.
            adapter = new CustomAdapter(Activity, (IMvxAndroidBindingContext)BindingContext, ViewModel,this);
            claimsListview.Adapter = adapter;
            if (selectedItem > 0)
            {
                // The expression reduces to currentFirstVisibleItem. For example, LastVisibleItem
                // 19 and first visible 12 give 19 - 7 = 12. selectedItem is then reset, so the
                // restore happens only once per click.
                claimsListview.SetSelection(LastVisibleItem - (LastVisibleItem - currentFirstVisibleItem));
                selectedItem = 0;
            }
            _claimsCountChanged?.Dispose();
            // Keeps the activity title in step with ClaimTitle. The call after it sets the title
            // immediately, without waiting for a change.
            _claimsCountChanged = ViewModel.WeakSubscribe(() => ViewModel.ClaimTitle, (sender, eventArgs) =>
            {
                (Activity as MainActivity).SetCustomTitle(ViewModel.ClaimTitle);
            });
            (Activity as MainActivity).SetCustomTitle(ViewModel.ClaimTitle);

            approval.Click -= Approval_Click;
            approval.Click += Approval_Click;
            reject.Click -= Reject_Click;
            reject.Click += Reject_Click;
            cancel.Click -= Cancel_Click;
            cancel.Click += Cancel_Click;
        }

        /// <summary>
        /// Puts back the activity-level state this fragment changed: it hides both filter buttons
        /// and shows the radial menu. It also ends the view model subscriptions and hides the
        /// keyboard, since the activity outlives this view.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.btnfilter).Visibility = ViewStates.Gone;
            (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.toolbar_has_filter).Visibility = ViewStates.Gone;
            RadialMenuLayout.Visibility = ViewStates.Visible;
            _imageChanged?.Dispose();
            _claimsCountChanged?.Dispose();
            _clearFilter?.Dispose();

            //Hide SoftKeypad input 
            if (editText_searchview != null)
            {
                (Activity.GetSystemService(Context.InputMethodService) as InputMethodManager).HideSoftInputFromWindow(editText_searchview.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// The Search, Done and Go actions send the typed text to the activity's search filter and
        /// mark the event handled. The keyboard is hidden for every editor action.
        /// </summary>
        private void EditText_searchview_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Search || e.ActionId == Android.Views.InputMethods.ImeAction.Done || e.ActionId == Android.Views.InputMethods.ImeAction.Go)
            {
                (Activity as MainActivity).PatientSearchFilterSelected((sender as EditText).Text);
                e.Handled = true;
            }
            HideSoftInputWindow(editText_searchview);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Hides the keyboard when the search box loses focus.
        /// </summary>
        private void EditText_searchview_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        /// <summary>
        /// Clears the search box and sends an empty string to the activity's search filter, which
        /// resets the search.
        /// </summary>
        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(editText_searchview.Text))
            {
                editText_searchview.Text = string.Empty;
            }
            (Activity as MainActivity).PatientSearchFilterSelected(editText_searchview.Text);
            HideSoftInputWindow(editText_searchview);
        }

        /// <summary>
        /// The sender must be an EditText or null, because the cast happens before the null check.
        /// </summary>
        private void HideSoftInputWindow(object sender)
        {
            EditText edittext = (EditText)sender;
            if (edittext != null)
            {
                (Activity.GetSystemService(Context.InputMethodService) as InputMethodManager).HideSoftInputFromWindow(edittext.WindowToken, HideSoftInputFlags.None);
            }
        }
        /// <summary>
        /// Runs the reload on a BackgroundWorker so the swipe gesture returns at once.
        /// Work_RunWorkerCompleted stops the spinner when DoWork returns.
        /// </summary>
        void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += Work_DoWork;
            backgroundWorker.RunWorkerCompleted += Work_RunWorkerCompleted;
            backgroundWorker.RunWorkerAsync();
            this.isLazyload = false;
        }

        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _swipeRefresh.Refreshing = false;
        }
        /// <summary>
        /// Blocks the worker thread until LoadData(false) finishes, so the completed event, and
        /// with it the end of the spinner, follows the finished load. The end-of-list path passes
        /// true instead.
        /// </summary>
        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            if (new WeakReference<MvxFragment<BillingClaimViewModel>>(this).TryGetTarget(out var target))
            {
                Task.Run(async () =>
                {
                    return await target.ViewModel.LoadData(false).ContinueWith(c => this.isFetching = false);
                }).Wait();
                isLazyload = false;
            }
        }

        /// <summary>
        /// Only records the scroll metrics. ScrollStateChanged makes the loading decision.
        /// </summary>
        void ListView_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            currentVisibleItemCount = e.VisibleItemCount;
            currentFirstVisibleItem = e.FirstVisibleItem;
            TotalItemCount = e.TotalItemCount;
        }

        /// <summary>
        /// Starts a next-page load when the list comes to rest with the last item visible and no
        /// load is running. For example, TotalItemCount 20 needs LastVisiblePosition 19. isFetching
        /// is cleared when LoadData(true) completes, and isLazyload tells the BillingClaims
        /// subscription to restore the position.
        /// </summary>
        void ListView_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
            if (((MvxListView)sender).LastVisiblePosition == TotalItemCount - 1 && e.ScrollState == ScrollState.Idle && !this.isFetching)
            {
                this.isFetching = true;
                Task.Run(async () =>
                {
                    return await ViewModel.LoadData(true).ContinueWith(c => this.isFetching = false);
                });
                isLazyload = true;
                LastVisibleItem = ((ListView)sender).LastVisiblePosition;
            }
        }

        /// <summary>
        /// Cancels bulk selection: it hides the footer, shows the radial menu and the filter
        /// indicator, and empties claimlist.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            toolbar_has_filter.Visibility = ViewStates.Visible;
            footer.Visibility = ViewStates.Gone;
            RadialMenuLayout.Visibility = ViewStates.Visible;
            //Change footer visibility & clear the list
            claimlist.Clear();
        }

        /// <summary>
        /// Approval sends no rejection comments.
        /// </summary>
        private void Approval_Click(object sender, EventArgs e)
        {
            
            ApproveRejectClaims(true, null);
        }

        /// <summary>
        /// Shows the comment dialog only when at least one claim is selected. OK calls
        /// ApproveRejectClaims only with a non-blank comment, passed in trimmed form, and a blank
        /// comment shows a toast instead.
        /// </summary>
        private void Reject_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            View view = LayoutInflater.Inflate(Resource.Layout.reject_comments_layout, null);
            EditText getreason = view.FindViewById<EditText>(Resource.Id.reject_reason);
            if (claimlist.Count > 0)
            {               
                AlertDialog alertDialog = builder.Create();
                alertDialog.SetTitle("Please provide reject comments");
                alertDialog.SetCancelable(false);
                alertDialog.SetCanceledOnTouchOutside(false);
                alertDialog.SetView(view);
                alertDialog.SetButton("OK", (c, ev) =>
                {
                    if (!string.IsNullOrEmpty(getreason.Text.Trim()))
                    {
                        ApproveRejectClaims(false, getreason.Text.Trim());
                    }
                    else
                    {
                        Toast toast = Toast.MakeText(Activity, "please enter rejection comment", ToastLength.Long);
                        toast.SetGravity(GravityFlags.CenterHorizontal, 0, 0);
                        toast.Show();
                        return;
                    }
                });
                alertDialog.SetButton2("CANCEL", (c, ev) => { });
                alertDialog.Show();
            }
        }

        /// <summary>
        /// Sends one ClaimUpdateRequest per selected claim, each with the same decision and
        /// comments and the current user's MemberId. A background task waits for all of them and
        /// then reloads the data on the UI thread. An empty selection shows a toast and sends
        /// nothing.
        /// </summary>
        private void ApproveRejectClaims(bool IsApproved, string Comments)
        {
            if (claimlist.Count > 0)
            {
                RadialMenuLayout.Visibility = ViewStates.Visible;
                var taskstatus = new List<Task>();
                foreach (var claims in claimlist)
                {
                    taskstatus.Add(ViewModel.ApproveRejectClaim(new ClaimUpdateRequest()
                    {
                        ClaimId = Convert.ToInt64(claims.ClaimId),
                        IsApproved = IsApproved,
                        MemberId = Convert.ToInt64(UserAccount.MemberId),
                        RejectionComments = Comments
                    }));
                }

                // taskstatus has one entry per selected claim, and the selection is non-empty
                // here.
                if (taskstatus.Count > 0)
                {
                    Task taskResult = Task.WhenAll(taskstatus);
                    try
                    {
                        Task.Run(async () =>
                        {
                            await taskResult;
                            Activity.RunOnUiThread(async () =>
                            {
                                await ViewModel.LoadData(false);
                            });
                        });
                        // The selection and footer are reset right after the wait is scheduled,
                        // without waiting for the requests to finish.
                        claimlist.Clear();
                        toolbar_has_filter.Visibility = ViewStates.Visible;
                        footer.Visibility = ViewStates.Gone;
                    }
                    catch (Exception e)
                    {
                        // Exceptions caught here are passed to the view model's AddException on a
                        // background task.
                        Task.Run(async () =>
                        {
                            await ViewModel.AddException(e);
                        });
                    }
                }
            }
            else
            {
                Toast toast = Toast.MakeText(Activity, "please select the claim", ToastLength.Long);
                toast.SetGravity(GravityFlags.CenterHorizontal, 0, 0);
                toast.Show();
                return;
            }
        }

    }
}
