/*
 * Shows a dialog where the user ticks CPT codes for one body part and side. The constructor copies
 * the view model's master surgery list and splits it into codes already recorded for that body
 * part (PreviousSurgeries) and the rest (Surgeries). OnCreateView ticks the codes already saved in
 * BodyPartSurgeries and binds one checkbox adapter to each list. Each checkbox writes its state
 * back into the fragment's own list, and OK gathers the ticked items from both lists, stores them
 * on the matching view model entry and hands the record to the pager adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using static Dratador.Mobile.Droid.Views.SuperBillFragment;
using Fragment = Android.App.Fragment;

namespace Dratador.Mobile.Droid.Views
{
    public class ExistingDiagnosisAndProgressCptCodeDailogFragment : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Parent fragment, whose ViewModel supplies the master surgery list and the saved
        /// diagnosis entries.
        /// </summary>
        SuperBillFragment _superBillFragment;

        private Dratador.Mobile.Core.ViewModels.SuperBillViewModel _superBillViewModel;
        /// <summary>
        /// Receives the edited record through SelectedCPTFromDialog when OK is pressed.
        /// </summary>
        private SuperBillFragment.ExistingDiagnosisAndProgressCustomAdapter _pagerAdapter;
        private ListView PreviousCptCodeList;
        private ListView NewCptCodeList;
        /// <summary>
        /// Built by BindCptCodeListView; each adapter shares the fragment's list instance rather
        /// than a copy.
        /// </summary>
        PreviousExistingDiagAndProgressCptCodeCustomAdapter previousCptCodeCustomAdapter;
        NewExistingDiagAndProgressCptCodeCustomAdapter newCptCodeCustomAdapter;
        private Button CptCodeOkButton;
        private Button CptCodeCancelButton;
        private Button AddCptCodeButton;
        /// <summary>
        /// The body part record being edited; its ExistingBodyPartSurgeries decides how the
        /// surgeries are split and which lists are visible.
        /// </summary>
        public Dratador.Mobile.Core.Model.Superbill.SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress;
        /// <summary>
        /// Surgeries not already recorded for the body part; shown in the new-codes list.
        /// </summary>
        public List<Surgery> Surgeries;
        /// <summary>
        /// Surgeries whose CPT appears in ExistingBodyPartSurgeries; shown in the previous-codes
        /// list.
        /// </summary>
        public List<Surgery> PreviousSurgeries;
        public List<Surgery> NewSurgeries;
        /// <summary>
        /// Codes parsed from ExistingBodyPartSurgeries; stays null when that string is null.
        /// </summary>
        private string[] PreCptCodesArray;

        public ExistingDiagnosisAndProgressCptCodeDailogFragment(SuperBillFragment superBillFragment,SuperBillFragment.ExistingDiagnosisAndProgressCustomAdapter pagerAdapter, Dratador.Mobile.Core.Model.Superbill.SupBIllExistingDiagnosisAndProgress _supBIllExistingDiagnosisAndProgress)
        {
            _superBillFragment = superBillFragment;
            _pagerAdapter = pagerAdapter;
            supBIllExistingDiagnosisAndProgress = _supBIllExistingDiagnosisAndProgress;
            Surgeries = new List<Surgery>();
            PreviousSurgeries = new List<Surgery>();
            // If the view model has no master list, Surgeries stays empty and both adapters show
            // nothing.
            if (_superBillFragment.ViewModel.AllSurgeries != null && _superBillFragment.ViewModel.AllSurgeries.Surgeries != null)
            {
                _superBillFragment.ViewModel.AllSurgeries.Surgeries.ForEach(masterSurgery =>
                {
                    // Each master surgery is copied into a new object with Selected cleared, so
                    // ticking boxes in this dialog changes only these copies, not AllSurgeries.
                    Surgeries.Add(new Surgery
                    {
                        Id = masterSurgery.Id,
                        Name = masterSurgery.Name,
                        CPT = masterSurgery.CPT,
                        GroupName = masterSurgery.GroupName,
                        GroupId = masterSurgery.GroupId,
                        Comments = masterSurgery.Comments,
                        SupBillDetailsId = masterSurgery.SupBillDetailsId,
                        SupBillTreatmentSummaryXML = masterSurgery.SupBillTreatmentSummaryXML,
                        ModifiedBy = masterSurgery.ModifiedBy,
                        Notes = masterSurgery.Notes,
                        IsNew = masterSurgery.IsNew,
                        Selected = false
                    });
                });
            }
            // When there are no existing codes, PreviousSurgeries stays empty and every surgery
            // remains in Surgeries.
            if(supBIllExistingDiagnosisAndProgress.ExistingBodyPartSurgeries != null)
            {
                // A value such as "27130,27447" yields two codes, each compared exactly against
                // the CPT property.
                PreCptCodesArray = supBIllExistingDiagnosisAndProgress.ExistingBodyPartSurgeries.Split(',').ToArray();
                foreach (var item in PreCptCodesArray)
                {
                   // Only the first surgery with a matching CPT is moved; codes with no match in
                   // the master list are skipped.
                   var previousSurgery = Surgeries.Where(s => s.CPT == item).FirstOrDefault();
                   if (previousSurgery != null)
                   {
                       PreviousSurgeries.Add(previousSurgery);
                   }
                }
                // Removing by CPT keeps the two lists disjoint. If two master entries share a CPT,
                // both leave Surgeries though only the first was added to PreviousSurgeries.
                Surgeries.RemoveAll(s => PreCptCodesArray.Contains(s.CPT));
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style is applied on attach so it is already set when the dialog window is built.
            this.SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogThemeWithCorners);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.layout_existing_diagnosis_and_progress_cpt_code_dialog, container, false);
            PreviousCptCodeList = view.FindViewById<ListView>(Resource.Id.Previous_Cpt_Code_List);
            CptCodeOkButton = view.FindViewById<Button>(Resource.Id.CptCodeOkButton);
            NewCptCodeList = view.FindViewById<ListView>(Resource.Id.New_Cpt_Code_List);
            AddCptCodeButton = view.FindViewById<Button>(Resource.Id.AddCptCodeButton);
            // Detaching before attaching keeps each handler registered once on a given button.
            AddCptCodeButton.Click -= AddCptCodeButton_Click;
            AddCptCodeButton.Click += AddCptCodeButton_Click;
            CptCodeOkButton.Click -= CptCodeOkButton_Click;
            CptCodeOkButton.Click += CptCodeOkButton_Click;
            CptCodeCancelButton = view.FindViewById<Button>(Resource.Id.CptCodeCancelButton);
            CptCodeCancelButton.Click -= CptCodeCancelButton_Click;
            CptCodeCancelButton.Click += CptCodeCancelButton_Click;            
            // Selections must be marked before the adapters are created, because GetView reads
            // Selected when it draws each row.
            BindCptCodeListView();
            ExistingDiagosisandProgressCptCodeVisibility();
            return view;
        }
        /// <summary>
        /// With existing codes, the previous list and the Add button are shown and the new list
        /// waits for Add; otherwise only the new list is shown. Views not set here keep their
        /// inflated visibility.
        /// </summary>
        public void ExistingDiagosisandProgressCptCodeVisibility()
        {
            if(supBIllExistingDiagnosisAndProgress.ExistingBodyPartSurgeries != null)
            {
                PreviousCptCodeList.Visibility = ViewStates.Visible;
                AddCptCodeButton.Visibility = ViewStates.Visible;
            }
            else
            {
                NewCptCodeList.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Reveals the list of remaining codes next to the previous ones.
        /// </summary>
        private void AddCptCodeButton_Click(object sender, EventArgs e)
        {
            PreviousCptCodeList.Visibility = ViewStates.Visible;
            NewCptCodeList.Visibility = ViewStates.Visible;
        }
        private void CptCodeOkButton_Click(object sender, EventArgs e)
        {
            // Finds the view model's entry for the same BodyPartId and BodypartSideId; if none
            // exists, OK does nothing and the dialog stays open.
            SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(dpl => dpl.BodyPartId.Equals(this.supBIllExistingDiagnosisAndProgress.BodyPartId) && dpl.BodypartSideId.Equals(this.supBIllExistingDiagnosisAndProgress.BodypartSideId)).FirstOrDefault();
            if (supBIllExistingDiagnosisAndProgress != null)
            {
                // ToList never returns null, so only the Count checks below affect the result.
                List<Surgery> NewSurgeries = Surgeries.Where(s => s.Selected.Equals(true)).ToList();
                List<Surgery> PreSurgeries = PreviousSurgeries.Where(s => s.Selected.Equals(true)).ToList();
                // The combined list holds ticked new codes first, then ticked previous codes.
                List<Surgery> surgeries = new List<Surgery>();
                if(NewSurgeries != null && NewSurgeries.Count > 0)
                {
                    surgeries.AddRange(NewSurgeries);
                }
                if (PreSurgeries != null && PreSurgeries.Count > 0)
                {
                   surgeries.AddRange(PreSurgeries);
                }
                // The selection is written onto the view model entry, while the dialog's own
                // record is what the pager adapter receives.
                supBIllExistingDiagnosisAndProgress.BodyPartSurgeries = surgeries;
                _pagerAdapter.SelectedCPTFromDialog(this.supBIllExistingDiagnosisAndProgress);
                this.Dismiss();
            }            
        }
        /// <summary>
        /// Closes without writing anything back; ticks made so far stay only in this dialog's
        /// copied lists.
        /// </summary>
        private void CptCodeCancelButton_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }
        public void BindCptCodeListView()
        {
            // Ticks every surgery in either list whose Id matches a saved BodyPartSurgeries item,
            // by comparing each saved item with each list entry.
            if (supBIllExistingDiagnosisAndProgress.BodyPartSurgeries != null && supBIllExistingDiagnosisAndProgress.BodyPartSurgeries.Count > 0)
            {
                supBIllExistingDiagnosisAndProgress.BodyPartSurgeries.ForEach(bps =>
                {
                    PreviousSurgeries.ForEach(sgry =>
                    {
                        if (sgry.Id.Equals(bps.Id))
                        {
                            sgry.Selected = true;
                        }
                    });
                });

                supBIllExistingDiagnosisAndProgress.BodyPartSurgeries.ForEach(bpss =>
                {
                    Surgeries.ForEach(sgryy =>
                    {
                        if (sgryy.Id.Equals(bpss.Id))
                        {
                            sgryy.Selected = true;
                        }
                    });
                });
            }

            // Activity is available here because this runs from OnCreateView while the fragment is
            // attached.
            Activity.RunOnUiThread(() =>
            {
                // Passing this fragment lets checkbox changes be written back into
                // PreviousSurgeries.
                previousCptCodeCustomAdapter = new PreviousExistingDiagAndProgressCptCodeCustomAdapter(Activity, _superBillFragment.ViewModel, PreviousSurgeries, this);
                if (PreviousCptCodeList != null)
                {
                    PreviousCptCodeList.Adapter = previousCptCodeCustomAdapter;
                }
                newCptCodeCustomAdapter = new NewExistingDiagAndProgressCptCodeCustomAdapter(Activity, _superBillFragment.ViewModel, Surgeries, this);
                if (NewCptCodeList != null)
                {
                    NewCptCodeList.Adapter = newCptCodeCustomAdapter;
                }
            });
        }

        /// <summary>
        /// Renders PreviousSurgeries as a list of checkboxes labelled "CPT - Name" and reports each
        /// tick back into the fragment's PreviousSurgeries.
        /// </summary>
        public class PreviousExistingDiagAndProgressCptCodeCustomAdapter : BaseAdapter
        {
            private Dratador.Mobile.Core.ViewModels.SuperBillViewModel _viewModel;
            private readonly LayoutInflater inflater;
            CheckBox CptCodeExistingDiagnosisandProgress;
            private Context acontext;
            List<Surgery> _surgeryList;
            TextView treatmentheader;
            RelativeLayout treatmentLinearHeader;
            LinearLayout treatmentCheckboxLinear;
            ExistingDiagnosisAndProgressCptCodeDailogFragment _existingDiagnosisAndProgressCptCodeDailogFragment;

            public PreviousExistingDiagAndProgressCptCodeCustomAdapter(Context context, SuperBillViewModel viewModel, List<Surgery> PreviousSurgeries, ExistingDiagnosisAndProgressCptCodeDailogFragment existingDiagnosisAndProgressCptCodeDailogFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                acontext = context;
                _surgeryList = PreviousSurgeries;
                _existingDiagnosisAndProgressCptCodeDailogFragment = existingDiagnosisAndProgressCptCodeDailogFragment;
            }
            /// <summary>
            /// A null list is treated as empty.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (_surgeryList != null)
                    {
                        return Convert.ToInt32(_surgeryList.Count());
                    }
                    return 0;
                }
            }

            /// <summary>
            /// The row position serves as the id.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Returns the position rather than the surgery; rows read the list directly.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }
            public override int GetItemViewType(int position)
            {
                return position;
            }            
            /// <summary>
            /// A fresh row is inflated on every call and convertView is not reused, so no checkbox
            /// state carries over from another row.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                convertView = inflater.Inflate(Resource.Layout.row_advanced_radiology_treatment, null);
                var cptcodeSurgery = _surgeryList[position];
                CptCodeExistingDiagnosisandProgress = convertView.FindViewById<CheckBox>(Resource.Id.CheckBoxTreatmentBox);
                // Label is built from the surgery's CPT and Name.
                CptCodeExistingDiagnosisandProgress.Text = cptcodeSurgery.CPT + " - " + cptcodeSurgery.Name;
                CptCodeExistingDiagnosisandProgress.CheckedChange -= (treatmentSender, eArgs) => Checkbox_treatmentbox_CheckedChange(treatmentSender, eArgs, cptcodeSurgery);
                // The lambda captures this row's surgery so the handler knows which item changed.
                CptCodeExistingDiagnosisandProgress.CheckedChange += (treatmentSender, eArgs) => Checkbox_treatmentbox_CheckedChange(treatmentSender, eArgs, cptcodeSurgery);
                // Setting Checked after the handler is attached raises CheckedChange, which sets
                // Selected to true again and so leaves the state unchanged.
                if (cptcodeSurgery.Selected)
                {
                    CptCodeExistingDiagnosisandProgress.Checked = true;
                }
                return convertView;
            }
            /// <summary>
            /// Updates every entry in PreviousSurgeries with the same Id; since the adapter shares
            /// that list, the shown item is updated too.
            /// </summary>
            private void Checkbox_treatmentbox_CheckedChange(object treatmentSender, CompoundButton.CheckedChangeEventArgs e, Surgery cptcodeSurgery)
            {
                if (_existingDiagnosisAndProgressCptCodeDailogFragment.PreviousSurgeries != null)
                {
                    _existingDiagnosisAndProgressCptCodeDailogFragment.PreviousSurgeries.ForEach(surgery =>
                    {
                        if (surgery.Id.Equals(cptcodeSurgery.Id))
                        {
                            surgery.Selected = e.IsChecked;
                        }
                    });
                }               
            }
        }
        /// <summary>
        /// Same as the previous-codes adapter but over Surgeries, the codes not yet recorded for
        /// the body part.
        /// </summary>
        public class NewExistingDiagAndProgressCptCodeCustomAdapter : BaseAdapter
        {
            private Dratador.Mobile.Core.ViewModels.SuperBillViewModel _viewModel;
            private readonly LayoutInflater inflater;
            CheckBox CptCodeExistingDiagnosisandProgress;
            private Context acontext;
            List<Surgery> _surgeryList;
            TextView treatmentheader;
            RelativeLayout treatmentLinearHeader;
            LinearLayout treatmentCheckboxLinear;
            ExistingDiagnosisAndProgressCptCodeDailogFragment _existingDiagnosisAndProgressCptCodeDailogFragment;

            public NewExistingDiagAndProgressCptCodeCustomAdapter(Context context, SuperBillViewModel viewModel, List<Surgery> Surgeries, ExistingDiagnosisAndProgressCptCodeDailogFragment existingDiagnosisAndProgressCptCodeDailogFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                acontext = context;
                _surgeryList = Surgeries;
                _existingDiagnosisAndProgressCptCodeDailogFragment = existingDiagnosisAndProgressCptCodeDailogFragment;
            }
            /// <summary>
            /// A null list is treated as empty.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (_surgeryList != null)
                    {
                        return Convert.ToInt32(_surgeryList.Count());
                    }
                    return 0;
                }
            }

            /// <summary>
            /// The row position serves as the id.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Returns the position rather than the surgery.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }
            public override int GetItemViewType(int position)
            {
                return position;
            }
            /// <summary>
            /// A new row is inflated on each call, so each checkbox starts from the layout and is
            /// ticked only when the item is Selected.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                convertView = inflater.Inflate(Resource.Layout.row_advanced_radiology_treatment, null);
                var cptcodeSurgery = _surgeryList[position];
                CptCodeExistingDiagnosisandProgress = convertView.FindViewById<CheckBox>(Resource.Id.CheckBoxTreatmentBox);
                CptCodeExistingDiagnosisandProgress.Text = cptcodeSurgery.CPT + " - " + cptcodeSurgery.Name;
                // The lambda captures this row's surgery for the handler.
                CptCodeExistingDiagnosisandProgress.CheckedChange -= (treatmentSender, eArgs) => Checkbox_treatmentbox_CheckedChange(treatmentSender, eArgs, cptcodeSurgery);
                CptCodeExistingDiagnosisandProgress.CheckedChange += (treatmentSender, eArgs) => Checkbox_treatmentbox_CheckedChange(treatmentSender, eArgs, cptcodeSurgery);
                // Setting Checked here raises CheckedChange, which sets Selected to true, matching
                // its current value.
                if (cptcodeSurgery.Selected)
                {
                    CptCodeExistingDiagnosisandProgress.Checked = true;
                }
                return convertView;
            }
            /// <summary>
            /// Sets Selected on every entry in the fragment's Surgeries with this Id, which the OK
            /// handler later collects.
            /// </summary>
            private void Checkbox_treatmentbox_CheckedChange(object treatmentSender, CompoundButton.CheckedChangeEventArgs e, Surgery cptcodeSurgery)
            {
                if (_existingDiagnosisAndProgressCptCodeDailogFragment.Surgeries != null)
                {
                    _existingDiagnosisAndProgressCptCodeDailogFragment.Surgeries.ForEach(surgery =>
                    {
                        if (surgery.Id.Equals(cptcodeSurgery.Id))
                        {
                            surgery.Selected = e.IsChecked;
                        }
                    });
                }
            }
        }
    }
}
