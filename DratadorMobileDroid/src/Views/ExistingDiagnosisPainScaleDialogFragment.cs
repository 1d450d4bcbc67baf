/*
 * Shows a modal dialog for editing the pain scales of one existing diagnosis, chosen by its body
 * part and side, as a list of rows that each pair a pain-type spinner with a pain-level spinner.
 * When the view is created, the rows are rebuilt from the pain scales saved on the matching entry
 * of the view model's diagnosis list, or one empty row is added if none are saved. The Add button
 * appends a row, and the remove icon drops a row from the screen only. Picking a level records the
 * pair in a separate list view model, one entry per row. OK reads every row back from the layout,
 * writes the unique complete pairs and their joined text onto the diagnosis entry, and hands the
 * text to the list adapter.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dratador.Mobile.Droid.Views
{
    public class ExistingDiagnosisPainScaleDialogFragment : DialogFragment
    {
        /// <summary>
        /// Container whose children are the pain-scale TableRows; the OK handler casts every child
        /// to TableRow, so only rows made by NewCreatePainScaleControl should be added here.
        /// </summary>
        private LinearLayout layout;

        #region Intitalize variables
        SuperBillFragment _superBillFragment;
        SuperBillViewModel _superBillViewModel;
        SuperBillFragment.ExistingDiagnosisAndProgressCustomAdapter _existingDiagnosisAndProgressCustomAdapter;
        Spinner spinnerpaintype;
        Spinner spinnerpainlevel;
        ArrayAdapter adapter;
        /// <summary>
        /// Diagnosis entry the dialog edits; only its BodyPartId and BodypartSideId are read, to
        /// find the matching entry in the view model's list and to stamp each saved pain scale.
        /// </summary>
        SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress;
        /// <summary>
        /// Text built on OK, such as "Sharp - 5; Dull - 3; ", and passed to the adapter as the pain
        /// scale code.
        /// </summary>
        string PainScaleString;
        /// <summary>
        /// Each new row overwrites these two fields, so they point at the spinners of the row
        /// created last; the Add button validates only that row.
        /// </summary>
        Spinner spinnerpaintypeObj;
        Spinner spinnerpainlevelObj;
        /// <summary>
        /// Keyed by a row's pain-level spinner, so picking a new level on the same row replaces
        /// that row's earlier entry in BodyPartPainScale instead of adding a second one.
        /// </summary>
        Dictionary<Spinner, SupBIllExistingDiagnosisAndProgress> painScalesBySpinner = new Dictionary<Spinner, SupBIllExistingDiagnosisAndProgress>();
        #endregion

        /// <summary>
        /// Stores the callers' references and starts with no pain scale text; rows are built later,
        /// in OnCreateView, once a view exists.
        /// </summary>
        public ExistingDiagnosisPainScaleDialogFragment(SuperBillFragment superBillFragment, SuperBillViewModel superBillViewModel, SuperBillFragment.ExistingDiagnosisAndProgressCustomAdapter existingDiagnosisAndProgressCustomAdapter, SupBIllExistingDiagnosisAndProgress _supBIllExistingDiagnosisAndProgress)
        {
            _superBillFragment = superBillFragment;
            _superBillViewModel = superBillViewModel;
            _existingDiagnosisAndProgressCustomAdapter = existingDiagnosisAndProgressCustomAdapter;
            supBIllExistingDiagnosisAndProgress = _supBIllExistingDiagnosisAndProgress;
            PainScaleString = string.Empty;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var v = inflater.Inflate(Resource.Layout.Super_Bill_Painscale_Dialog_Layout, container, false);
           
            // Removing before adding keeps a single subscription per button, so one tap runs its
            // handler only once.
            v.FindViewById<Button>(Resource.Id.existing_chief_complaints_painlevel_btn_cancel_button).Click -= Cancel_btn2_Click;
            v.FindViewById<Button>(Resource.Id.existing_chief_complaints_painlevel_btn_cancel_button).Click += Cancel_btn2_Click;
            v.FindViewById<Button>(Resource.Id.existing_chief_complaints_painlevel_btn_Ok_button).Click -= Ok_btn_existing_painlevel_Click;
            v.FindViewById<Button>(Resource.Id.existing_chief_complaints_painlevel_btn_Ok_button).Click += Ok_btn_existing_painlevel_Click;
            v.FindViewById<Button>(Resource.Id.painscalebtnAdd).Click -= Painscale_add_btn_Click;
            v.FindViewById<Button>(Resource.Id.painscalebtnAdd).Click += Painscale_add_btn_Click;
            layout = v.FindViewById<LinearLayout>(Resource.Id.fragmentLinearLayout);
            // Closing by touching outside the dialog or pressing Back is turned off, so it closes
            // only through the Cancel button.
            Dialog.SetCanceledOnTouchOutside(false);
            Cancelable = false;

            // Runs after layout is assigned, because it clears and fills that container.
            AddUpdatePainScales();

            return v;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // SetStyle has to run before the dialog is built, so it is called on attach rather
            // than in OnCreateView.
            SetStyle(DialogFragment.StyleNormal, Resource.Style.DialogTheme);
        }
     
        /// <summary>
        /// Stops a new row from being added while the last row still shows the "Select"
        /// placeholder; when both spinners are unset, one combined message is shown in place of
        /// two. With no rows, a row is added without checks.
        /// </summary>
        private void Painscale_add_btn_Click(object sender, EventArgs e)
        {
            if (layout.ChildCount > 0)
            {
                if (spinnerpaintypeObj != null && spinnerpaintypeObj.SelectedItem.Equals("Select") && spinnerpainlevelObj != null && spinnerpainlevelObj.SelectedItem.Equals("Select"))
                {
                    Toast.MakeText(Activity, "Please select the Pain Type and Pain Level.", ToastLength.Short).Show();
                    return;
                }
                else
                {
                    if (spinnerpaintypeObj != null && spinnerpaintypeObj.SelectedItem.Equals("Select"))
                    {
                        Toast.MakeText(Activity, "Please select the Pain Type", ToastLength.Short).Show();
                        return;
                    }
                    if (spinnerpainlevelObj != null && spinnerpainlevelObj.SelectedItem.Equals("Select"))
                    {
                        Toast.MakeText(Activity, "Please select the Pain Level", ToastLength.Short).Show();
                        return;
                    }
                }
            }
            NewCreatePainScaleControl();
        }

        /// <summary>
        /// Walks every row and keeps a pair only when both spinners hold a real choice, so a
        /// half-filled row is dropped. Names are turned into ids by looking them up in the
        /// pain-type and pain-level lists. Example: rows (Sharp, 5), (Dull, 3) and (Sharp, 5) yield
        /// two scales and "Sharp - 5; Dull - 3; ", because the repeated pair is skipped.
        /// </summary>
        private void Ok_btn_existing_painlevel_Click(object sender, EventArgs e)
        {
            var bodyPartPainScale = new List<BodyPartPainScale>();
            // Reset here so pressing OK again rebuilds the text from scratch instead of appending
            // to the last result.
            PainScaleString = string.Empty;
            if (layout.ChildCount > 0)
            {
                for (int j = 0; j < layout.ChildCount; j++)
                {
                    var Painscale = "";

                    BodyPartPainScale BodyPartPainScaleObj = new BodyPartPainScale();
                    TableRow row = (TableRow)layout.GetChildAt(j);
                    for (int i = 0; i < row.ChildCount; i++)
                    {
                        // Only children whose runtime type is exactly AppCompatSpinner are read;
                        // other views in the row, such as the remove icon, are skipped.
                        if (row.GetChildAt(i).GetType().Equals(typeof(global::Android.Support.V7.Widget.AppCompatSpinner))) 
                        {
                            Spinner spinner = (Spinner)row.GetChildAt(i);
                            // Position 0 is the "Select" placeholder, so only a real choice sets
                            // an id.
                            if (spinner.SelectedItemPosition > 0)
                            {
                                // The Tag strings set in NewCreatePainScaleControl tell the type
                                // spinner from the level spinner. The text comes out as "Type -
                                // Level; " only when the type spinner comes before the level
                                // spinner among the row's children.
                                if (spinner.Tag.ToString() == "spinnerpaintype")
                                {
                                    BodyPartPainScaleObj.PainTypeId = _superBillFragment.ViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Where(s => s.Name == spinner.SelectedItem.ToString()).FirstOrDefault().Id;
                                    if (string.IsNullOrEmpty(Painscale))
                                    {
                                        Painscale = spinner.SelectedItem.ToString() + " - ";
                                    }
                                    else
                                    {
                                        Painscale = Painscale + spinner.SelectedItem.ToString() + " - ";
                                    }
                                }

                                if (spinner.Tag.ToString() == "spinnerpainlevel")
                                {
                                    BodyPartPainScaleObj.PainLevelId = _superBillFragment.ViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Where(s => s.Name == spinner.SelectedItem.ToString()).FirstOrDefault().Id;
                                    Painscale = Painscale + spinner.SelectedItem.ToString() + "; ";
                                }
                                BodyPartPainScaleObj.BodyPartId = supBIllExistingDiagnosisAndProgress.BodyPartId;
                                BodyPartPainScaleObj.BodypartSideId = supBIllExistingDiagnosisAndProgress.BodypartSideId;
                            }
                        }
                    }
                    if(BodyPartPainScaleObj.PainTypeId !=null)
                    {
                        if (BodyPartPainScaleObj.PainLevelId != null)
                        {
                            // A pair equal in both type id and level id to one already collected
                            // is dropped, together with its text.
                            if (bodyPartPainScale.Where<BodyPartPainScale>(ps => ps.PainTypeId.Equals(BodyPartPainScaleObj.PainTypeId) && ps.PainLevelId.Equals(BodyPartPainScaleObj.PainLevelId)).FirstOrDefault() == null)
                            {
                                bodyPartPainScale.Add(BodyPartPainScaleObj);

                                if (string.IsNullOrEmpty(PainScaleString))
                                {
                                    PainScaleString = Painscale;
                                }
                                else {
                                    PainScaleString = PainScaleString + Painscale;
                                }
                            }
                        }
                    }
                }
            }

            var list = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList;
            // The entry is found by body part and side, the same key AddUpdatePainScales uses to
            // load the rows, so saved scales show up the next time the dialog opens.
            var existingDiagnosis = list.Where(ps => ps.BodyPartId == supBIllExistingDiagnosisAndProgress.BodyPartId && ps.BodypartSideId == supBIllExistingDiagnosisAndProgress.BodypartSideId).FirstOrDefault();

            // Replaces the entry's scales and code entirely with what the rows now show, so rows
            // removed on screen are gone from the entry as well.
            existingDiagnosis.BodyPartPainScales = bodyPartPainScale;
            existingDiagnosis.PainScaleCode = PainScaleString;
            _existingDiagnosisAndProgressCustomAdapter.SelectedPainScaleFromDialog(PainScaleString, supBIllExistingDiagnosisAndProgress);
        }

        public override void OnResume()
        {
            base.OnResume();
        }
        /// <summary>
        /// Fills the spinnerpaintype and spinnerpainlevel fields straight from the view model's
        /// name lists, with no "Select" placeholder. Each spinner is filled only when its list
        /// exists and is not empty.
        /// </summary>
        public void LoadDataToSpinner()
        {
            if (_superBillViewModel.BodyPartPainTypeAndPainLevelLists != null && _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Count > 0)
            {
                String[] spinnerArray;
                spinnerArray = _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Select(s => s.Name).ToArray();

                ArrayAdapter<string> arrayAdapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, spinnerArray);
                arrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerpaintype.Adapter = arrayAdapter;
            }

            if (_superBillViewModel.BodyPartPainTypeAndPainLevelLists != null && _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Count > 0)
            {
                String[] spinnerArray;
                spinnerArray = _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Select(s => s.Name).ToArray();

                ArrayAdapter<string> arrayAdapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, spinnerArray);
                arrayAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerpainlevel.Adapter = arrayAdapter;
            }
        }


        /// <summary>
        /// Ignores the placeholder at position 0. For a real choice with a pain type set it builds
        /// a PainScale and rebuilds all rows from the saved data through AddUpdatePainScales; with
        /// no pain type set it asks for one.
        /// </summary>
        private void Spinner1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e.Position > 0)
            {
                if (spinnerpaintype.SelectedItemPosition > 0)
                {
                    PainScale painScale = new PainScale();

                    painScale.ChiefComplaintBodyPartPain = _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Where(pl => pl.Name == spinnerpaintype.SelectedItem.ToString()).FirstOrDefault();
                    painScale.ChiefComplaintBodyPartPainLevel = _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Where(pl => pl.Name == spinnerpaintype.SelectedItem.ToString()).FirstOrDefault();

                    AddUpdatePainScales();
                }
                else
                {
                    Toast.MakeText(Activity, "Please select Pain Type", ToastLength.Short).Show();
                }
            }
        }

        /// <summary>
        /// Runs for one row's level spinner, with spinnerPain being that same row's type spinner,
        /// which was captured when the row was built. It turns both chosen names into ids and
        /// records the pair in BodyPartPainScale. The list view model is created the first time it
        /// is needed.
        /// </summary>
        private void SpinnerpainlevelObj_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e, Spinner spinnerPain)
        {
            Spinner spinnerlevel = sender as Spinner;

            if (e.Position > 0)
            {
                if (spinnerPain.SelectedItemPosition > 0)
                {
                    SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgressNew = new SupBIllExistingDiagnosisAndProgress();

                    supBIllExistingDiagnosisAndProgressNew.PainTypeId = _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Where(pl => pl.Name == spinnerPain.SelectedItem.ToString()).FirstOrDefault().Id;
                    supBIllExistingDiagnosisAndProgressNew.PainLevelId = _superBillViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Where(pl => pl.Name == spinnerlevel.SelectedItem.ToString()).FirstOrDefault().Id;

                    SupBIllExistingDiagnosisAndProgress previousPainScale;
                    // Whenever no list view model exists yet, there is nothing to remove, so the
                    // lookup is skipped.
                    if (_superBillFragment.ViewModel.SuperBillDiagnosisAndProgressListViewModel != null && painScalesBySpinner.TryGetValue(spinnerlevel, out previousPainScale))
                    {
                        _superBillFragment.ViewModel.SuperBillDiagnosisAndProgressListViewModel.BodyPartPainScale.Remove(previousPainScale);
                    }
                    painScalesBySpinner[spinnerlevel] = supBIllExistingDiagnosisAndProgressNew;

                    if (_superBillFragment.ViewModel.SuperBillDiagnosisAndProgressListViewModel == null)
                    {
                        _superBillFragment.ViewModel.SuperBillDiagnosisAndProgressListViewModel = new SuperBillDiagnosisAndProgressListViewModel();
                        _superBillFragment.ViewModel.SuperBillDiagnosisAndProgressListViewModel.BodyPartPainScale.Add(supBIllExistingDiagnosisAndProgressNew);
                    }
                    else {
                        _superBillFragment.ViewModel.SuperBillDiagnosisAndProgressListViewModel.BodyPartPainScale.Add(supBIllExistingDiagnosisAndProgressNew);
                    }
                }
                else
                {
                    Toast.MakeText(Activity, "Please select Pain Type", ToastLength.Short).Show();
                }
            }
        }

        /// <summary>
        /// Detaches the row from the screen only; no model is touched until OK reads the remaining
        /// rows.
        /// </summary>
        private void RemoveButton_Click(Object sender, EventArgs e, TableRow tableRow)
        {                        
            layout.RemoveView(tableRow);
        }

        private void Cancel_btn2_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Clears every row, then adds one row for each pain scale saved on the diagnosis entry
        /// with the same body part and side. When there are none, it adds a single empty row so the
        /// user always has a row to fill in.
        /// </summary>
        private void AddUpdatePainScales()
        {
            layout.RemoveAllViewsInLayout();           

            var painScales = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(ps => ps.BodyPartId == supBIllExistingDiagnosisAndProgress.BodyPartId && ps.BodypartSideId == supBIllExistingDiagnosisAndProgress.BodypartSideId).FirstOrDefault().BodyPartPainScales;

            if (painScales!=null && painScales.Count>0)
            {
                foreach (var item in painScales)
                {
                    NewCreatePainScaleControl(item);
                }
            }
            else {
                NewCreatePainScaleControl();
            }           
        }

        /// <summary>
        /// Inflates one row holding a type spinner, a level spinner and a remove icon. Each list
        /// gets "Select" at index 0, so a catalog item sits one place later: for a catalog [Sharp,
        /// Dull] the list is [Select, Sharp, Dull], and a saved Dull type selects index 2. With no
        /// painScale, both spinners stay on the placeholder.
        /// </summary>
        private void NewCreatePainScaleControl(BodyPartPainScale painScale = null)
        {
            var inflater = (LayoutInflater)this.Context.GetSystemService(Context.LayoutInflaterService);
            var v = inflater.Inflate(Resource.Layout.New_Painscale_Controls, null, true);
            TableRow tableRow = v.FindViewById<TableRow>(Resource.Id.th_pain1);
            LinearLayout.LayoutParams toLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // LinearLayout margins are given in pixels, so this is 8 px on each side.
            toLayoutParams.SetMargins(8, 8, 8, 8);
            tableRow.LayoutParameters = toLayoutParams;

            ImageView removeCtrl = v.FindViewById<ImageView>(Resource.Id.removepainscale);
            removeCtrl.Click -= (RemoveButtonSender, evg) => RemoveButton_Click(RemoveButtonSender, evg, tableRow);
            // The lambda captures this row's TableRow, so the icon removes only its own row.
            removeCtrl.Click += (RemoveButtonSender, evg) => RemoveButton_Click(RemoveButtonSender, evg, tableRow);

            spinnerpaintypeObj = v.FindViewById<Spinner>(Resource.Id.spinnerpaintype);
            // The OK handler reads this Tag to know the spinner holds a pain type.
            spinnerpaintypeObj.Tag = "spinnerpaintype";
            var painTypeList = _superBillFragment.ViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Select(s => s.Name).ToList();
            painTypeList.Insert(0, "Select");
            ArrayAdapter<string> painTypeListadapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, painTypeList);
            painTypeListadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerpaintypeObj.Adapter = painTypeListadapter;
            if (painScale != null) 
            {
                // The saved id is mapped back to its name and then to that name's index in the
                // placeholder list.
                spinnerpaintypeObj.SetSelection(painTypeList.IndexOf(_superBillFragment.ViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainsList.Where(s => s.Id== painScale.PainTypeId).FirstOrDefault().Name));
            }
           
            spinnerpainlevelObj = v.FindViewById<Spinner>(Resource.Id.spinnerpainlevel);
            // The OK handler reads this Tag to know the spinner holds a pain level.
            spinnerpainlevelObj.Tag = "spinnerpainlevel";
            var painLevelObjList = _superBillFragment.ViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Select(s => s.Name).ToList();
            painLevelObjList.Insert(0, "Select");
            ArrayAdapter<string> adapter1 = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, painLevelObjList);
            adapter1.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerpainlevelObj.Adapter = adapter1;
            if (painScale != null) 
            {
                spinnerpainlevelObj.SetSelection(painLevelObjList.IndexOf(_superBillFragment.ViewModel.BodyPartPainTypeAndPainLevelLists.ChiefComplaintBodyPartPainLevels.Where(s => s.Id == painScale.PainLevelId).FirstOrDefault().Name));
            }

            // Copied into a local so each row's handler keeps its own type spinner; the field is
            // overwritten when the next row is built.
            var rowPainTypeSpinner = spinnerpaintypeObj;
            // Attached after SetSelection, so restoring a saved selection above does not run this
            // handler at that point.
            spinnerpainlevelObj.ItemSelected += (spinnerSender, ItemSelectedEventArg) => SpinnerpainlevelObj_ItemSelected(spinnerSender, ItemSelectedEventArg, rowPainTypeSpinner);
            layout.AddView(tableRow);
        }
    }
}
