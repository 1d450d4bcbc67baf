/*
 * Shows a patient's documents grouped by category as an expandable list, built from the view
 * model's ProviderPatientDocumentList. The fragment binds that list into a ListView through
 * PatientDocumentListHeaderAdapter. Each category row, when tapped, opens a RecyclerView fed by
 * PatientDocumentListItemsAdapter. Tapping a document fetches its file on a background thread and
 * shows it in a PdfFragment dialog on the UI thread. The static Common.IsPdfDocumentLoaded flag is
 * shared by all rows and blocks a second fetch while one is pending. OnViewCreated must look up
 * the views before OnResume binds, and OnResume/OnPause add and drop the list-change subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientDocumentsFragment")]
    public class ProviderPatientDocumentsFragment : MvxFragment<ProviderPatientDocumentsViewModel>
    {
        #region --------------- Initializations ---------------

        /// <summary>
        /// Host activity, assigned in OnViewCreated; the adapters also read it for the context, the
        /// UI thread and the support fragment manager.
        /// </summary>
        public MainActivity _thisActivity;
        /// <summary>
        /// The toolbar header views belong to the activity's layout rather than this fragment's, so
        /// they are shown in OnViewCreated and hidden again in OnDestroyView.
        /// </summary>
        private TextView PatientDocumentToolbarHeaderText;
        private TextView NoRecordsFoundText;
        private RelativeLayout PatientDocumentToolbarHeaderLayout;
        /// <summary>
        /// Despite its name this is a ListView, and BindPatientDocumentHeaderList gives it a new
        /// adapter on every bind.
        /// </summary>
        public ListView PatientDocumentListHeaderRecyclerView;
        public PatientDocumentListHeaderAdapter _patientDocumentListAdapter;
        /// <summary>
        /// Token for the property-change subscription, kept so it can be disposed before
        /// resubscribing and when pausing.
        /// </summary>
        public IDisposable _patientDocumentListHeaderChanged;

        #endregion

        #region --------------- Overrides ---------------

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The MvvmCross binding inflate attaches this fragment's bindings to the layout; the
            // view returned by the base call is discarded.
            var view = this.BindingInflate(Resource.Layout.fragment_provider_patient_document, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The host must be a MainActivity, otherwise the `as` cast yields null and the next
            // call throws.
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("");
            PatientDocumentToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.header_layout);
            PatientDocumentToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.episodes_header);

            PatientDocumentToolbarHeaderText.Visibility = ViewStates.Visible;
            PatientDocumentToolbarHeaderLayout.Visibility = ViewStates.Visible;

            //Set PatientDocumentToolbarHeaderText
            PatientDocumentToolbarHeaderText.Text = "Documents";

            // These lookups must happen here, because OnResume calls BindPatientDocumentHeaderList
            // straight away and that method uses both fields.
            NoRecordsFoundText = view.FindViewById<TextView>(Resource.Id.noRecordsFoundText);
            PatientDocumentListHeaderRecyclerView = view.FindViewById<ListView>(Resource.Id.PatientDocumentListHeaderRecyclerView);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Dispose any earlier subscription first so a repeated resume does not leave two
            // handlers rebinding the list.
            _patientDocumentListHeaderChanged?.Dispose();
            // The weak subscription fires whenever ProviderPatientDocumentList changes, so the
            // view model does not keep this fragment alive; each change rebinds with isInitialLoad
            // true.
            _patientDocumentListHeaderChanged = ViewModel.WeakSubscribe(() => ViewModel.ProviderPatientDocumentList, (sender, eventArgs) =>
            {
                BindPatientDocumentHeaderList(true);
            });
            // The first bind passes false, so if the data has not arrived yet the list is hidden
            // but the no-records text is not forced visible before loading finishes.
            BindPatientDocumentHeaderList(false);
        }

        public override void OnPause()
        {
            // While paused, list changes are ignored; OnResume rebinds from whatever value the
            // list holds then.
            _patientDocumentListHeaderChanged?.Dispose();
            _patientDocumentListHeaderChanged = null;
            base.OnPause();
        }

        #endregion

        #region --------------- Private methods ---------------

        /// <summary>
        /// Builds a fresh header adapter on each call rather than notifying the old one, because
        /// that adapter keeps the list reference it was given at construction. For a null list, a
        /// null CategoryList or an empty one, the ListView is hidden, and the no-records text is
        /// shown only when isInitialLoad is true. For example, the first resume with a null list
        /// hides the ListView and leaves the text's visibility unchanged. A later change to an
        /// empty list then shows the text.
        /// </summary>
        private void BindPatientDocumentHeaderList(Boolean isInitialLoad)
        {
            try
            {
                if (ViewModel.ProviderPatientDocumentList != null &&
                    ViewModel.ProviderPatientDocumentList.CategoryList != null &&
                    ViewModel.ProviderPatientDocumentList.CategoryList.Count > 0)
                {
                    PatientDocumentListHeaderRecyclerView.Visibility = ViewStates.Visible;
                    NoRecordsFoundText.Visibility = ViewStates.Gone;
                    _patientDocumentListAdapter = new PatientDocumentListHeaderAdapter(_thisActivity, this);
                    PatientDocumentListHeaderRecyclerView.Adapter = _patientDocumentListAdapter;
                }
                else
                {
                    PatientDocumentListHeaderRecyclerView.Visibility = ViewStates.Gone;
                    if (isInitialLoad)
                    {
                        NoRecordsFoundText.Visibility = ViewStates.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are handed to the view model instead of escaping from a lifecycle
                // callback.
                ViewModel.PostException(ex);
            }
        }

        #endregion

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clears the shared flag so that leaving the screen while a document is loading or
            // open does not block taps the next time the screen is shown.
            Common.IsPdfDocumentLoaded = false;
            _patientDocumentListHeaderChanged?.Dispose();
            // Hide the activity's header views that OnViewCreated made visible.
            PatientDocumentToolbarHeaderText.Visibility = ViewStates.Gone;
            PatientDocumentToolbarHeaderLayout.Visibility = ViewStates.Gone;
        }
    }

    /// <summary>
    /// Supplies one ListView row per document category, each row holding its own collapsible
    /// RecyclerView of that category's documents.
    /// </summary>
    public class PatientDocumentListHeaderAdapter : BaseAdapter
    {
        #region --------------- Variables ---------------

        private MainActivity _thisActivity;
        private ProviderPatientDocumentsFragment _providerPatientDocumentsFragment;
        private ProviderPatientDocumentsViewModel _providerPatientDocumentsViewModel;
        /// <summary>
        /// Same reference the view model held when this adapter was built; a replacement list in
        /// the view model reaches the screen only through a new adapter.
        /// </summary>
        public DocumentCategoryList _providerPatientDocumentList;
        readonly LayoutInflater inflater;
        /// <summary>
        /// Overwritten on every GetView call, since each row's RecyclerView needs its own layout
        /// manager.
        /// </summary>
        public RecyclerView.LayoutManager LayoutManager;
        /// <summary>
        /// Items adapter of the category most recently expanded.
        /// </summary>
        public PatientDocumentListItemsAdapter _patientDocumentListItemsAdapter;

        #endregion

        #region --------------- Constructor ---------------

        public PatientDocumentListHeaderAdapter(MainActivity thisActivity, ProviderPatientDocumentsFragment providerPatientDocumentsFragment)
        {
            _thisActivity = thisActivity;
            inflater = (LayoutInflater)_thisActivity.GetSystemService(Context.LayoutInflaterService);
            _providerPatientDocumentsFragment = providerPatientDocumentsFragment;
            _providerPatientDocumentsViewModel = providerPatientDocumentsFragment.ViewModel;
            _providerPatientDocumentList = providerPatientDocumentsFragment.ViewModel.ProviderPatientDocumentList;
        }

        #endregion

        #region --------------- Overrides ---------------

        /// <summary>
        /// The caller creates this adapter only when CategoryList is non-null and has at least one
        /// entry.
        /// </summary>
        public override int Count => _providerPatientDocumentList.CategoryList.Count;


        public override long GetItemId(int position)
        {
            return position;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The position itself is returned; row data is read by index in GetView instead.
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // ToArray copies the category collection on every call just to index it by position.
            ProviderPatientDocumentCategory documentHeader = this._providerPatientDocumentList.CategoryList.ToArray()[position];
            // A new row is inflated each time and convertView is not reused, so a row scrolled
            // back into view starts in the layout's initial expanded or collapsed state.
            convertView = inflater.Inflate(Resource.Layout.document_list_header_column, null);

            View DocumentHeaderLayout = convertView.FindViewById<LinearLayout>(Resource.Id.DocumentHeaderLayout);
            TextView DocumentHeaderText = convertView.FindViewById<TextView>(Resource.Id.DocumentHeaderText);
            TextView DocumentHeadereCountText = convertView.FindViewById<TextView>(Resource.Id.DocumentHeadereCountText);
            ImageView DocumentArrowIcon = convertView.FindViewById<ImageView>(Resource.Id.DocumentArrowIcon);
            LinearLayout DocumentListLayout = convertView.FindViewById<LinearLayout>(Resource.Id.DocumentListLayout);
            MaxHeightRecyclerView DocumentListRecylerView = convertView.FindViewById<MaxHeightRecyclerView>(Resource.Id.DocumentListRecylerView);
            // A new LinearLayoutManager per row, because an Android layout manager can be attached
            // to only one RecyclerView at a time.
            LayoutManager = new Android.Support.V7.Widget.LinearLayoutManager(_providerPatientDocumentsFragment._thisActivity);
            DocumentListRecylerView.SetLayoutManager(LayoutManager);
            DocumentHeaderText.Text = documentHeader.DocumentCategory;
            // Singular only for exactly one: 1 gives "1 file", while 0 gives "0 files" and 3 gives
            // "3 files".
            DocumentHeadereCountText.Text = documentHeader.NumberOfFiles != 1 ? documentHeader.NumberOfFiles + " files" : documentHeader.NumberOfFiles + " file";
            DocumentHeaderLayout.Click -= (sender, e) => DocumentHeaderLayout_Click(sender, e, documentHeader, DocumentListLayout, DocumentArrowIcon, DocumentListRecylerView);
            // The lambda captures this row's category and views, so a tap toggles only the row it
            // belongs to.
            DocumentHeaderLayout.Click += (sender, e) => DocumentHeaderLayout_Click(sender, e, documentHeader, DocumentListLayout, DocumentArrowIcon, DocumentListRecylerView);

            return convertView;
        }

        #endregion

        #region --------------- Private & public methods ---------------

        /// <summary>
        /// Toggles one category row, choosing expand or collapse from the list layout's current
        /// visibility. Expanding builds a new items adapter from documentHeader.DocumentFiles each
        /// time. Collapsing only hides the views and leaves the adapter attached. The arrow is
        /// drawn as a background: clearing the image resource first means only the up or down
        /// background arrow shows.
        /// </summary>
        private void DocumentHeaderLayout_Click(object sender, EventArgs e, ProviderPatientDocumentCategory documentHeader, LinearLayout documentListLayout, ImageView documentArrowIcon, Android.Support.V7.Widget.RecyclerView documentListRecylerView)
        {
            if (documentListLayout.Visibility == ViewStates.Gone)
            {
                documentListLayout.Visibility = ViewStates.Visible;
                documentListRecylerView.Visibility = ViewStates.Visible;
                documentArrowIcon.Invalidate();
                documentArrowIcon.SetImageResource(0);
                documentArrowIcon.SetBackgroundResource(Resource.Drawable.accordion_catergories_icon_up);
                _patientDocumentListItemsAdapter = new PatientDocumentListItemsAdapter(_providerPatientDocumentsFragment, documentHeader.DocumentFiles);
                documentListRecylerView.SetAdapter(_patientDocumentListItemsAdapter);
            }
            else
            {
                documentListLayout.Visibility = ViewStates.Gone;
                documentListRecylerView.Visibility = ViewStates.Gone;
                documentArrowIcon.Invalidate();
                documentArrowIcon.SetImageResource(0);
                documentArrowIcon.SetBackgroundResource(Resource.Drawable.accordion_catergories_icon_down);
            }
        }

        #endregion
    }

    /// <summary>
    /// Binds one category's ProviderPatientDocument list to RecyclerView rows and starts the file
    /// fetch when a row is tapped.
    /// </summary>
    public class PatientDocumentListItemsAdapter : RecyclerView.Adapter
    {
        #region --------------- Variables ---------------

        private ProviderPatientDocumentsFragment _providerPatientDocumentsFragment;
        private List<ProviderPatientDocument> _patientDocumentItemList;
        private ProviderPatientDocumentsViewModel _providerPatientDocumentsViewModel;

        #endregion

        #region --------------- Overrides ---------------

        public PatientDocumentListItemsAdapter(ProviderPatientDocumentsFragment providerPatientDocumentsFragment, List<ProviderPatientDocument> documentFiles)
        {
            _providerPatientDocumentsFragment = providerPatientDocumentsFragment;
            _patientDocumentItemList = documentFiles;
            _providerPatientDocumentsViewModel = providerPatientDocumentsFragment.ViewModel;
        }

        public override int ItemCount => _patientDocumentItemList.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating against the parent with attachToRoot false gives the row correct layout
            // params while leaving the attaching to the RecyclerView.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.document_list_item_row, parent, false);
            return new PatientDocumentItemViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var patientDocumentItemHolder = holder as PatientDocumentItemViewHolder;
                ProviderPatientDocument patientDocumentItem = _patientDocumentItemList[position];
                // Storing the document on the holder lets the click handler, attached only once
                // per holder, read whichever document the holder currently shows after being
                // recycled.
                patientDocumentItemHolder.Document = patientDocumentItem;
                patientDocumentItemHolder.DocumentTypeName.Text = patientDocumentItem.DocumentTypeName;
                // Invisible rather than Gone keeps the space the text takes, so the row's other
                // views do not shift.
                if (patientDocumentItem.TreatmentDate == null)
                {
                    patientDocumentItemHolder.TreatmentDateText.Visibility = ViewStates.Invisible;
                }
                else
                {
                    patientDocumentItemHolder.TreatmentDateText.Visibility = ViewStates.Visible;
                    // Two-digit month, two-digit day and four-digit year; in .NET the '/' in the
                    // format is the current culture's date separator.
                    patientDocumentItemHolder.TreatmentDateText.Text = patientDocumentItem.TreatmentDate?.ToString("MM/dd/yyyy");
                }
                if (string.IsNullOrEmpty(patientDocumentItem.ProviderName))
                {
                    patientDocumentItemHolder.ProviderNameText.Visibility = ViewStates.Invisible;
                }
                else
                {
                    patientDocumentItemHolder.ProviderNameText.Visibility = ViewStates.Visible;
                    patientDocumentItemHolder.ProviderNameText.Text = patientDocumentItem.ProviderName;
                }

                // Recycled holders already carry the handler, so adding it again would start one
                // fetch per attached handler on a single tap.
                if (!patientDocumentItemHolder.DocumentItemLayout.HasOnClickListeners)
                {
                    patientDocumentItemHolder.DocumentItemLayout.Click += (sender, e) =>
                    {
                        // Shared static guard: while a fetch is in progress, or after a document
                        // has opened, further taps on any row do nothing. It is set before the
                        // background work starts, so a rapid double tap starts only one fetch.
                        if (!Common.IsPdfDocumentLoaded)
                        {
                            Common.IsPdfDocumentLoaded = true;
                            var selectedDocument = patientDocumentItemHolder.Document;
                            // The fetch runs off the UI thread, and RunOnUiThread carries the
                            // result back because views, toasts and the fragment manager must be
                            // touched on the main thread.
                            Task.Run(async () =>
                            {
                                EpisodeDocument fileInfo = null;
                                try
                                {
                                    // Any exception is posted to the view model and leaves
                                    // fileInfo null, which leads to the "Report Not Available"
                                    // toast below.
                                    fileInfo = await _providerPatientDocumentsViewModel.GetPatientDocumentFile(selectedDocument.PhysicalFileName);
                                }
                                catch (Exception ex)
                                {
                                    _providerPatientDocumentsViewModel.PostException(ex);
                                }
                                _providerPatientDocumentsFragment._thisActivity.RunOnUiThread(() =>
                                {
                                    // Success needs both a returned file and non-empty
                                    // Base64Content, which PdfFragment receives together with the
                                    // file name.
                                    if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                                    {
                                        Android.Support.V4.App.FragmentManager fm = _providerPatientDocumentsFragment._thisActivity.SupportFragmentManager;
                                        var pdfFrag = new PdfFragment(fileInfo.FileName, fileInfo.Base64Content);
                                        // The PDF is shown as a dialog under the "Pdf_tag" tag,
                                        // and the guard flag stays set in this branch.
                                        pdfFrag.Show(fm, "Pdf_tag");
                                    }
                                    else
                                    {
                                        Toast toast = Toast.MakeText(_providerPatientDocumentsFragment._thisActivity, "Report Not Available", ToastLength.Short);
                                        toast.SetGravity(GravityFlags.Center, 0, 0);
                                        toast.Show();
                                        // Only the failure path clears the flag here, so the user
                                        // can tap again.
                                        Common.IsPdfDocumentLoaded = false;
                                    }
                                });
                            });
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                // Binding errors for a row are posted to the view model, so they do not propagate
                // out of the bind.
                _providerPatientDocumentsViewModel.PostException(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Looks up a row's views once per inflated row and keeps the document most recently bound to
    /// it for the click handler.
    /// </summary>
    public class PatientDocumentItemViewHolder : RecyclerView.ViewHolder
    {

        #region --------------- Initializations ---------------

        public TextView TreatmentDateText { get; private set; }
        public TextView ProviderNameText { get; private set; }
        public TextView DocumentTypeName { get; private set; }
        public RelativeLayout DocumentItemLayout { get; private set; }
        public ProviderPatientDocument Document { get; set; }

        #endregion

        #region --------------- Overrides ---------------

        public PatientDocumentItemViewHolder(View itemView) : base(itemView)
        {
            DocumentItemLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.DocumentItemLayout);
            TreatmentDateText = itemView.FindViewById<TextView>(Resource.Id.TreatmentDateText);
            ProviderNameText = itemView.FindViewById<TextView>(Resource.Id.ProviderNameText);
            DocumentTypeName = itemView.FindViewById<TextView>(Resource.Id.DocumentTypeName);
        }

        #endregion
    }
}
