/*
 * Adapters for the super bill screen that show X-ray surgeries as checkable rows, existing
 * diagnosis codes as text rows, and existing diagnosis-and-progress records grouped by body part.
 * Checking an X-ray row writes the Selected flag back to the matching view model surgery and
 * refreshes a "N Selected" label held by the pager adapter. The recycler adapter shows one button
 * per distinct body part name. Selecting a button builds a new
 * ExistingDiagnosisAndProgressCustomAdapter from that body part's records and attaches it to the
 * fragment's detail list view. All of them read their data from the SuperBillViewModel passed in
 * or reached through the fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using static Android.Widget.CompoundButton;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        #region XRAYCustomAdapter

        public partial class XRAYCustomAdapter : BaseAdapter
        {
            #region IListAdapter Implementation

            /// <summary>
            /// Builds the row for one X-ray surgery: the check box label is the CPT code and name
            /// joined by " - ", for example "73030 - Shoulder". Only rows whose surgery is already
            /// selected get bold text and the light blue background.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var xray = xraysurgeryList[position];
                // A new row is inflated on every call, so convertView's earlier contents, handlers
                // and styling are not reused.
                convertView = inflater.Inflate(Resource.Layout.X_RayCustomCellLayout, null);
                var checkbox_xraybox = convertView.FindViewById<CheckBox>(Resource.Id.checkbox_xraybox_detail);
                var XRaylinearLayout = convertView.FindViewById<LinearLayout>(Resource.Id.x_ray_menu_layout);
                checkbox_xraybox.Text = xray.CPT + " - " + xray.Name;
                checkbox_xraybox.CheckedChange -= (xraySender, eArgs) => Checkbox_xraybox_CheckedChange(xraySender, eArgs, xray, checkbox_xraybox, XRaylinearLayout);
                // The handler is attached before Checked is set below. Restoring a selected row
                // therefore raises CheckedChange, which writes Selected back to the view model and
                // refreshes the count label.
                checkbox_xraybox.CheckedChange += (xraySender, eArgs) => Checkbox_xraybox_CheckedChange(xraySender, eArgs, xray, checkbox_xraybox, XRaylinearLayout);
                if (xray.Selected && checkbox_xraybox != null)
                {
                    checkbox_xraybox.Checked = xray.Selected;
                    checkbox_xraybox.SetTypeface(checkbox_xraybox.Typeface, TypefaceStyle.Bold);
                    XRaylinearLayout.SetBackgroundColor(Color.ParseColor("#F0F7FF"));
                }
                return convertView;
            }

            /// <summary>
            /// Keeps the view model's Selected flag, the row styling and the selected-count label
            /// in step with the check box.
            /// </summary>
            private void Checkbox_xraybox_CheckedChange(object sender, CheckedChangeEventArgs e, Surgery surgeryResponse, CheckBox checkbox_xraybox, LinearLayout XRaylinearLayout)
            {
                // The surgery is matched by Id in the view model's list rather than through the
                // row's own object. If no Id matches, the event changes nothing, not even the
                // styling.
                var item = _viewModel.XRaySurgeries.Surgeries.Where(s => s.Id.Equals(surgeryResponse.Id)).FirstOrDefault();

                if (item != null)
                {
                    if (e.IsChecked)
                    {

                        item.Selected = e.IsChecked;
                        checkbox_xraybox.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                        XRaylinearLayout.SetBackgroundColor(Color.ParseColor("#F0F7FF"));
                    }
                    else
                    {
                        item.Selected = e.IsChecked;
                        checkbox_xraybox.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                        XRaylinearLayout.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                    }
                    // The count is taken over every surgery in the view model, not only the
                    // visible rows. With three selected the label reads "3 Selected"; with none it
                    // is hidden.
                    var selecteditems = _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Where(s => s.Selected == true).ToList();
                    if (selecteditems != null && selecteditems.Count > 0)
                    {
                        _samplePagerAdapter.SelectedXRayItemCountText_Ref.Visibility = ViewStates.Visible;
                        _samplePagerAdapter.SelectedXRayItemCountText_Ref.Text = selecteditems.Count.ToString() + " Selected";
                    }
                    else
                    {
                        _samplePagerAdapter.SelectedXRayItemCountText_Ref.Visibility = ViewStates.Gone;
                    }
                }
            }
            #endregion
        }
        #endregion

        #region ExistingDiagnosisCodeCustomAdapter
        /// <summary>
        /// Read-only list adapter that shows body part, side and description for each existing
        /// super bill diagnosis code.
        /// </summary>
        public class ExistingDiagnosisCodeCustomAdapter : BaseAdapter
        {
            #region Instance Variables
            SuperBillViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            /// <summary>
            /// This holds the list reference read from the view model at construction, so a list
            /// assigned to the view model later is not seen.
            /// </summary>
            private List<SupBillDiagnosis> existing_diagnosiscode_List;
            /// <summary>
            /// These view fields are overwritten on every GetView call, so they only ever point at
            /// the most recently built row.
            /// </summary>
            private TextView body_part;
            private TextView body_part_side;
            private TextView discription;

            #endregion

            #region Constructor
            public ExistingDiagnosisCodeCustomAdapter(Context context, SuperBillViewModel viewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                acontext = context;
                existing_diagnosiscode_List = viewModel.ExistingSuperBillDiagnosisCode.SuperbillDiagnosis;
            }
            #endregion

            #region IListAdapter Implementation

            public override int Count
            {
                // A null list is reported as zero rows instead of throwing.
                get { if (existing_diagnosiscode_List != null) { return Convert.ToInt32(existing_diagnosiscode_List.Count()); } else { return 0; } }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // The boxed position is returned instead of the diagnosis object, so callers of
                // GetItem get an index back.
                return position;
            }

            public override int GetItemViewType(int position)
            {
                // Each position reports its own number as its view type.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Any failure while binding is passed to the view model's PostException, and the
                // row is still returned.
                try
                {
                    var existingSuperbillDiagnosis = existing_diagnosiscode_List[position];
                    convertView = inflater.Inflate(Resource.Layout.Cpt_table_diagnosismenu_layout, null);
                    body_part = convertView.FindViewById<TextView>(Resource.Id.bodypart);
                    body_part_side = convertView.FindViewById<TextView>(Resource.Id.bodypartside);
                    discription = convertView.FindViewById<TextView>(Resource.Id.discription);
                    body_part.Text = existingSuperbillDiagnosis.BodyPartName;
                    body_part_side.Text = existingSuperbillDiagnosis.BodyPartSideName;
                    discription.Text = existingSuperbillDiagnosis.Description;
                }
                catch (Exception ex)
                {
                    _viewModel.PostException(ex);
                }
                // If the failure happened before inflation, for example when the position is out
                // of range, the convertView that was passed in is returned unchanged.
                return convertView;
            }
            #endregion
        }
        #endregion

        #region ExistingDiagnosisAndProgressCustomAdapterRecyclerView

        /// <summary>
        /// Horizontal list of body part buttons. The selected button drives which
        /// diagnosis-and-progress records appear in the fragment's detail list.
        /// </summary>
        public class ExistingDiagnosisAndProgressCustomAdapterRecyclerView : RecyclerView.Adapter
        {
            SuperBillFragment _superBillFragment;
            SuperBillViewModel _viewModel;
            Context acontext;
            /// <summary>
            /// One entry per distinct BodyPartName. Records named Knee, Knee and Shoulder give two
            /// buttons.
            /// </summary>
            private List<string> existing_diagnosisandprogress_List;
            /// <summary>
            /// This is the position of the highlighted button. It starts at 0, so the first body
            /// part is selected and its details are loaded when that row is first bound.
            /// </summary>
            int selectedBodypartButton;

            public ExistingDiagnosisAndProgressCustomAdapterRecyclerView(Context context, SuperBillViewModel viewModel, SuperBillFragment superBillFragment)
            {
                _viewModel = viewModel;
                _superBillFragment = superBillFragment;
                acontext = context;
                // If the progress data or its list is null, the name list stays null and ItemCount
                // reports zero.
                if (_superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress != null && _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList != null)
                {
                    existing_diagnosisandprogress_List = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Select(e => e.BodyPartName).Distinct().ToList();
                }
            }

            public override int ItemCount
            {
                get { if (existing_diagnosisandprogress_List != null) { return existing_diagnosisandprogress_List.ToArray().Count(); } else { return 0; } }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.DiagnosisandProgressBodyPartMainItemLayout, parent, false);
                return new ExistingDiagnosisAndProgressViewHolder(view);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    // The visual binding is posted to the UI thread through the context, which
                    // must be an Activity for the cast to succeed.
                    var existingdiagnosisandprogressviewholder = holder as ExistingDiagnosisAndProgressViewHolder;
                    ((Activity)acontext).RunOnUiThread(() =>
                    {
                        existingdiagnosisandprogressviewholder.BodyPartNameButton.Text = existing_diagnosisandprogress_List[position];
                        if (position == this.selectedBodypartButton)
                        {
                            existingdiagnosisandprogressviewholder.BodyPartNameButton.SetBackgroundResource(Resource.Drawable.DLOGreenbutton);
                            existingdiagnosisandprogressviewholder.BodyPartNameButton.SetTextColor(Color.ParseColor("#FFFFFF"));
                            // The details are found by matching record names against the button's
                            // text, which was set just above from the distinct name list.
                            var diagnosislist = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(b => b.BodyPartName.Equals(existingdiagnosisandprogressviewholder.BodyPartNameButton.Text)).ToList();
                            // Binding the selected row reloads the detail list, so every rebind of
                            // that row, including the one caused by a click, replaces the detail
                            // adapter again.
                            LoadDataforExistingDiagnosisandProgress(diagnosislist, _superBillFragment, acontext);
                        }
                        else
                        {
                            existingdiagnosisandprogressviewholder.BodyPartNameButton.SetBackgroundResource(Resource.Drawable.DLObluebutton);
                            existingdiagnosisandprogressviewholder.BodyPartNameButton.SetTextColor(Color.ParseColor("#5C88D9"));
                        }
                    });
                    // The previous handler is kept on the holder so that a recycled holder drops
                    // it before getting a new one. Without this, a click would fire once for every
                    // time the holder had been bound.
                    if (existingdiagnosisandprogressviewholder.BodyPartClickHandler != null)
                    {
                        existingdiagnosisandprogressviewholder.BodyPartNameButton.Click -= existingdiagnosisandprogressviewholder.BodyPartClickHandler;
                    }
                    // The closure captures the name and position for this binding, so the click
                    // reports the row as it was bound.
                    existingdiagnosisandprogressviewholder.BodyPartClickHandler = (objSender, eArgs) => BodyPartNameButton_Click(objSender, eArgs, existing_diagnosisandprogress_List[position], position);
                    existingdiagnosisandprogressviewholder.BodyPartNameButton.Click += existingdiagnosisandprogressviewholder.BodyPartClickHandler;
                }
                catch (Exception ex)
                {
                    _superBillFragment.ViewModel.PostException(ex);
                }

            }

            /// <summary>
            /// Marks the clicked button as selected. It then rebinds all rows so only that button
            /// is green, and loads the clicked body part's records into the detail list.
            /// </summary>
            private void BodyPartNameButton_Click(object objSender, EventArgs eArgs, string bodyPartName, int position)
            {
                try
                {
                    selectedBodypartButton = position;
                    NotifyDataSetChanged();
                    var diagnosislist = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(b => b.BodyPartName.Equals(bodyPartName)).ToList();
                    LoadDataforExistingDiagnosisandProgress(diagnosislist, _superBillFragment, acontext);
                }
                catch (Exception ex)
                {
                    _superBillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Replaces the fragment's detail adapter with one built from the given records. The
            /// adapter is stored on the fragment even when the list view is missing, and is
            /// attached only once that list view exists.
            /// </summary>
            public void LoadDataforExistingDiagnosisandProgress(List<SupBIllExistingDiagnosisAndProgress> bodyPartDetailsList, SuperBillFragment _superBillFragment, Context acontext)
            {
                try
                {
                    _superBillFragment.existingdiagnosisandprogress_adapter = new ExistingDiagnosisAndProgressCustomAdapter(this.acontext, _superBillFragment, bodyPartDetailsList);
                    if (_superBillFragment.existingdiagnosis_bodypart_detail_listview != null)
                    {
                        _superBillFragment.existingdiagnosis_bodypart_detail_listview.Adapter = _superBillFragment.existingdiagnosisandprogress_adapter;
                    }
                }
                catch (Exception ex)
                {
                    _superBillFragment.ViewModel.PostException(ex);
                }
            }

        }
        #endregion

        #region ExistingDiagnosisAndProgressViewHolder
        /// <summary>
        /// Holds the body part button for one recycler row together with the click handler
        /// currently attached to it.
        /// </summary>
        public class ExistingDiagnosisAndProgressViewHolder : RecyclerView.ViewHolder
        {
            public Button BodyPartNameButton { get; private set; }
            /// <summary>
            /// Set by OnBindViewHolder so the next binding can detach this exact delegate.
            /// </summary>
            public EventHandler BodyPartClickHandler { get; set; }
            public ExistingDiagnosisAndProgressViewHolder(View itemView) : base(itemView)
            {
                BodyPartNameButton = itemView.FindViewById<Button>(Resource.Id.button1);
            }
        }
        #endregion

        #region ExistingDiagnosisAndProgressCustomAdapter
        public partial class ExistingDiagnosisAndProgressCustomAdapter : BaseAdapter
        {
            #region Instance Variables
            SuperBillFragment _superBillFragment;
            SuperBillViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            /// <summary>
            /// Left null when the constructor receives a null list, which makes Count report zero.
            /// </summary>
            public List<SupBIllExistingDiagnosisAndProgress> existing_diagnosisandprogress_List;
            /// <summary>
            /// Maps dropdown index to label. Key 0 is the "Select" placeholder, and key k from 1 to
            /// 21 is (k-1)*5 percent, so key 3 is "10%" and key 21 is "100%".
            /// </summary>
            private Dictionary<int, string> progress_field;
            private TextView dop_apppointment_date;
            private TextView dop_bodypartsidename;
            private TextView dop_bodypartsidename1;
            private TextView dop_disability;
            private TextView dop_percentdisability;
            private TextView dop_progress;
            private TextView header;
            private TextView dop_exsisting_diagnosis_code;
            private TextView dop_painscale_selected_text;
            private TextView dop_cptcode_selected_text;
            private TextView dop_painscale;
            private TextView dop_cptcode;
            public Button painscale_dailog;
            private EditText cptcodes_dailog;

            private TableRow linearlayoutcptcode;
            private TableRow ExsistingDiagnosisCodeLayout;
            #endregion

            #region Constructor
            public ExistingDiagnosisAndProgressCustomAdapter(Context context, SuperBillFragment superBillFragment, List<Dratador.Mobile.Core.Model.Superbill.SupBIllExistingDiagnosisAndProgress> bodyPartDetailsList)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = superBillFragment.ViewModel;
                _superBillFragment = superBillFragment;
                acontext = context;
                if (bodyPartDetailsList != null)
                {
                    existing_diagnosisandprogress_List = bodyPartDetailsList;
                }
                // The keys run in order with no gaps from 0 to 21, so they can be used directly as
                // positions in a 22-item selection list.
                progress_field = new Dictionary<int, string>();
                progress_field.Add(0, "Select");
                progress_field.Add(1, "0%");
                progress_field.Add(2, "5%");
                progress_field.Add(3, "10%");
                progress_field.Add(4, "15%");
                progress_field.Add(5, "20%");
                progress_field.Add(6, "25%");
                progress_field.Add(7, "30%");
                progress_field.Add(8, "35%");
                progress_field.Add(9, "40%");
                progress_field.Add(10, "45%");
                progress_field.Add(11, "50%");
                progress_field.Add(12, "55%");
                progress_field.Add(13, "60%");
                progress_field.Add(14, "65%");
                progress_field.Add(15, "70%");
                progress_field.Add(16, "75%");
                progress_field.Add(17, "80%");
                progress_field.Add(18, "85%");
                progress_field.Add(19, "90%");
                progress_field.Add(20, "95%");
                progress_field.Add(21, "100%");
            }
            #endregion

            #region IListAdapter Implementation
            public override int Count
            {
                // A null list gives zero rows.
                get { if (existing_diagnosisandprogress_List != null) { return Convert.ToInt32(existing_diagnosisandprogress_List.Count()); } else { return 0; } }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // As in the diagnosis code adapter, the position itself is returned rather than
                // the record.
                return position;
            }

            public override int GetItemViewType(int position)
            {
                // Each position is its own view type here as well.
                return position;
            }
            #endregion
        }
        #endregion
    }
}
