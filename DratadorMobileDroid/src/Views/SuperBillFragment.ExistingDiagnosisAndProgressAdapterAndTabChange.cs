/*
 * Renders and edits the rows of the superbill's existing diagnosis-and-progress list, and handles
 * switching between superbill tabs. For each row the adapter inflates a fresh view, fills
 * read-only text from the record, and wires three spinners plus pain-scale and CPT controls.
 * Spinner choices are written back to the matching record in the view model's
 * DiagnosisAndProgressList. The two controls store the row position in a static field and open
 * dialog fragments kept on the enclosing fragment. When a dialog reports a choice, the adapter
 * dismisses it and puts a new adapter over the same list on the list view, so the rows are redrawn
 * from the data; handler errors go to the view model's PostException.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Telephony;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Square.Timessquare;
using Dratador.Mobile.Core.ViewModels;
using SupBIllExistingDiagnosisAndProgress = Dratador.Mobile.Core.Model.Superbill.SupBIllExistingDiagnosisAndProgress;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {

        public partial class ExistingDiagnosisAndProgressCustomAdapter : BaseAdapter
        {

            /// <summary>
            /// Builds one row. It always inflates a new layout and never reuses convertView, so a
            /// recycled view brings back no old selections or handlers. The adapter's view fields
            /// (header, the dop_* labels, the two table rows and the two controls) are reassigned
            /// on every call, so after a pass over the list they refer to the row inflated last.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {

                try
                {
                    SupBIllExistingDiagnosisAndProgress existingdiagnosisandprogress = existing_diagnosisandprogress_List[position];
                    // These names get a "Select" entry at index 0 below, so spinner positions are
                    // one ahead of DisabilityTypes: position 2 shows DisabilityTypes[1].
                    var disabilty_field = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DisabilityTypes.Select(s => s.Name).ToList();
                    convertView = inflater.Inflate(Resource.Layout.fragment_superbill_existing_diagnosisandprogress_row_item, null);
                    this.header = convertView.FindViewById<TextView>(Resource.Id.header);
                    this.dop_apppointment_date = convertView.FindViewById<TextView>(Resource.Id.dop_apppointment_date);
                    this.dop_bodypartsidename = convertView.FindViewById<TextView>(Resource.Id.dop_bodypartsidename);
                    this.dop_bodypartsidename1 = convertView.FindViewById<TextView>(Resource.Id.dop_bodypartsidename_1);
                    this.dop_disability = convertView.FindViewById<TextView>(Resource.Id.dop_disability);
                    this.dop_percentdisability = convertView.FindViewById<TextView>(Resource.Id.dop_percentdisability);
                    var disability_field_spinner = convertView.FindViewById<Spinner>(Resource.Id.disability_field_spinner);
                    var persent_disability_field_spinner = convertView.FindViewById<Spinner>(Resource.Id.persent_disability_field_spinner);
                    var progress_field_spinner = convertView.FindViewById<Spinner>(Resource.Id.progress_field_spinner);
                    this.dop_progress = convertView.FindViewById<TextView>(Resource.Id.dop_progress);
                    this.dop_painscale = convertView.FindViewById<TextView>(Resource.Id.dop_painscale);
                    this.painscale_dailog = convertView.FindViewById<Button>(Resource.Id.painscale_dailog);
                    this.dop_painscale_selected_text = convertView.FindViewById<TextView>(Resource.Id.dop_painscale_selected_text);
                    this.linearlayoutcptcode = convertView.FindViewById<TableRow>(Resource.Id.linearlayoutcptcode);
                    this.dop_cptcode = convertView.FindViewById<TextView>(Resource.Id.dop_cptcode);
                    this.cptcodes_dailog = convertView.FindViewById<EditText>(Resource.Id.cptcodes_dailog);
                    // A non-focusable EditText raises Click on the first tap without taking focus,
                    // so the field acts as a button that opens the CPT dialog.
                    this.cptcodes_dailog.Focusable = false;
                    this.ExsistingDiagnosisCodeLayout = convertView.FindViewById<TableRow>(Resource.Id.ExsistingDiagnosisCodeLayout);
                    this.dop_exsisting_diagnosis_code = convertView.FindViewById<TextView>(Resource.Id.dop_exsisting_diagnosis_code);

                    // The lambda captures this row's record and position, so each row's button
                    // opens the pain-scale dialog for its own record.
                    painscale_dailog.Click -= (object sender, EventArgs evg) => Painscale_dailog_Click(sender, evg, existingdiagnosisandprogress, position);
                    painscale_dailog.Click += (object sender, EventArgs evg) => Painscale_dailog_Click(sender, evg, existingdiagnosisandprogress, position);

                    // Passes the enclosing fragment, this row's record and its position, so the
                    // CPT dialog opens for the row that was tapped.
                    cptcodes_dailog.Click -= (object sender, EventArgs evg) => CPTCodes_dialog_ClickEvent(sender, evg, _superBillFragment,existingdiagnosisandprogress, position);
                    cptcodes_dailog.Click += (object sender, EventArgs evg) => CPTCodes_dialog_ClickEvent(sender, evg, _superBillFragment,existingdiagnosisandprogress,position);

                    // Position 0 is a placeholder; the selection handler treats position 0 as
                    // clearing the stored id rather than as a real choice.
                    disabilty_field.Insert(0, "Select");
                    ArrayAdapter<string> DisabilityTypeAdapter = new ArrayAdapter<string>(this.acontext, Android.Resource.Layout.SimpleSpinnerItem, disabilty_field);
                    DisabilityTypeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    disability_field_spinner.Adapter = DisabilityTypeAdapter;
                    // The percent spinner is passed as the companion, so choosing "Total" here can
                    // move the percent spinner.
                    disability_field_spinner.ItemSelected -= (object spinnerSender, AdapterView.ItemSelectedEventArgs ItemSelectedEvg) => Disability_field_spinner_ItemSelected(spinnerSender, ItemSelectedEvg, existingdiagnosisandprogress, persent_disability_field_spinner);
                    disability_field_spinner.ItemSelected += (object spinnerSender, AdapterView.ItemSelectedEventArgs ItemSelectedEvg) => Disability_field_spinner_ItemSelected(spinnerSender, ItemSelectedEvg, existingdiagnosisandprogress, persent_disability_field_spinner);

                    // Percentages are shown as text, for example 50 becomes "50"; the handler
                    // converts the text back to an int to find the matching entry.
                    var degreeofdisability_field = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DegreeOfDisabilities.Select(s => s.DegreePercentage.ToString()).ToList();
                    degreeofdisability_field.Insert(0, "Select");
                    ArrayAdapter<string> DegreeOfDisabilityAdapter = new ArrayAdapter<string>(this.acontext, Android.Resource.Layout.SimpleSpinnerItem, degreeofdisability_field);
                    DegreeOfDisabilityAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    persent_disability_field_spinner.Adapter = DegreeOfDisabilityAdapter;
                    // The disability spinner is passed as the companion, so choosing 100 here can
                    // move the disability spinner.
                    persent_disability_field_spinner.ItemSelected -= (object spinnerSender, AdapterView.ItemSelectedEventArgs ItemSelectedEvg) => Disability_field_spinner_ItemSelected(spinnerSender, ItemSelectedEvg, existingdiagnosisandprogress, disability_field_spinner);
                    persent_disability_field_spinner.ItemSelected += (object spinnerSender, AdapterView.ItemSelectedEventArgs ItemSelectedEvg) => Disability_field_spinner_ItemSelected(spinnerSender, ItemSelectedEvg, existingdiagnosisandprogress, disability_field_spinner);

                    // The progress list gets no placeholder. Its position 0 is the first value of
                    // progress_field, yet the handler's position-0 branch still stores a null
                    // NewProgressId with that value's text.
                    ArrayAdapter<string> ProgressAdapter = new ArrayAdapter<string>(this.acontext, Android.Resource.Layout.SimpleSpinnerItem, progress_field.Values.ToArray());
                    ProgressAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    progress_field_spinner.Adapter = ProgressAdapter;
                    // No companion spinner is passed, so spinner1 stays null and progress choices
                    // move no other spinner.
                    progress_field_spinner.ItemSelected -= (object spinnerSender, AdapterView.ItemSelectedEventArgs ItemSelectedEvg) => Disability_field_spinner_ItemSelected(spinnerSender, ItemSelectedEvg, existingdiagnosisandprogress);
                    progress_field_spinner.ItemSelected += (object spinnerSender, AdapterView.ItemSelectedEventArgs ItemSelectedEvg) => Disability_field_spinner_ItemSelected(spinnerSender, ItemSelectedEvg, existingdiagnosisandprogress);
                    
                    // A missing appointment date shows today's date; the fallback is only
                    // displayed and never written back to the record.
                    if (existingdiagnosisandprogress.AppointmentDate != null)
                    {
                        this.dop_apppointment_date.Text = existingdiagnosisandprogress.AppointmentDate.Value.ToShortDateString();
                    }
                    else
                        this.dop_apppointment_date.Text = DateTime.Now.ToShortDateString();
                    // Both side-name labels show the same BodypartSideName value.
                    this.dop_bodypartsidename.Text = existingdiagnosisandprogress.BodypartSideName;
                    this.dop_bodypartsidename1.Text = existingdiagnosisandprogress.BodypartSideName;
                    this.dop_disability.Text = existingdiagnosisandprogress.DisabilityTypeName;
                    this.dop_percentdisability.Text = existingdiagnosisandprogress.DegreeOfDisabilityName;
                    this.dop_progress.Text = existingdiagnosisandprogress.ProgressName;
                    this.dop_painscale.Text = existingdiagnosisandprogress.PainScaleName;
                    this.dop_cptcode.Text = existingdiagnosisandprogress.ExistingBodyPartSurgeries;
                    this.dop_exsisting_diagnosis_code.Text = existingdiagnosisandprogress.ProblemCodes;
                    // The pain-scale code label takes up no space when the record has no code, and
                    // is shown with the code otherwise.
                    if (string.IsNullOrEmpty(existingdiagnosisandprogress.PainScaleCode))
                        this.dop_painscale_selected_text.Visibility = ViewStates.Gone;
                    else
                    {
                        this.dop_painscale_selected_text.Visibility = ViewStates.Visible;
                        this.dop_painscale_selected_text.Text = existingdiagnosisandprogress.PainScaleCode;
                    }

                    // Shows the record's surgery CPT codes joined by commas, or an empty string
                    // when there are none.
                    cptcodes_dailog.Text = getCPTcodes(existingdiagnosisandprogress);
                    // Restores each spinner from the record's New*Name text. The handler stores
                    // the placeholder text for position 0, so that maps back to 0. A name missing
                    // from the list gives IndexOf -1. Because the handlers are already attached,
                    // these calls can raise ItemSelected.
                    disability_field_spinner.SetSelection(disabilty_field.IndexOf(existingdiagnosisandprogress.NewDisabilityTypeName));
                    persent_disability_field_spinner.SetSelection(degreeofdisability_field.IndexOf(existingdiagnosisandprogress.NewDegreeOfDisabilityName));
                    progress_field_spinner.SetSelection(progress_field.Values.ToList().IndexOf(existingdiagnosisandprogress.NewProgressName));


                    // Unless the schedule's AppointmentTypeId is 9, 11, 12, 33 or 40, the CPT and
                    // existing-diagnosis rows are hidden. The id is read through _viewModel, not
                    // through _superBillFragment.ViewModel.
                    if (_viewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 9 && _viewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 12 && _viewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 40
                        && _viewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 11 && _viewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 33)
                    {
                        this.linearlayoutcptcode.Visibility = ViewStates.Gone;
                        this.ExsistingDiagnosisCodeLayout.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    // After an exception the row is returned as far as it got, possibly with some
                    // labels or spinners not yet filled.
                    _superBillFragment.ViewModel.PostException(exp);
                }

                // Returns the view inflated in this call, or the original convertView if inflation
                // itself threw.
                return convertView;
            }
            /// <summary>
            /// Opens the CPT-code dialog for one row when its CPT field is tapped.
            /// </summary>
            private void CPTCodes_dialog_ClickEvent(object sender, EventArgs evg, SuperBillFragment superBillFragment, SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress, int position)
            {
                try
                {
                    // The row position goes into a static field shared by all instances, so only
                    // the last tapped row is remembered.
                    SuperBillFragment.ExsistingDiagnosisListViewSelectedIndex = position;
                    FragmentManager manager = ((AppCompatActivity)this.acontext).SupportFragmentManager;
                    // The dialog is kept on the fragment so that SelectedCPTFromDialog can dismiss
                    // it later. It receives this adapter so it can call back with the result.
                    _superBillFragment.existingDiagnosisAndProgressCptCodeDailogFragment = new ExistingDiagnosisAndProgressCptCodeDailogFragment(_superBillFragment, this, supBIllExistingDiagnosisAndProgress);
                    _superBillFragment.existingDiagnosisAndProgressCptCodeDailogFragment.Show(manager, "Dialog Fragment");
                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }
            }

            /// <summary>
            /// One handler serves all three spinners and picks its branch by the sender's view id.
            /// spinner1 is the companion spinner to adjust, or null for the progress spinner.
            /// </summary>
            private void Disability_field_spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e, SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress, Spinner spinner1 = null)
            {
                try
                {
                    Spinner spinner = sender as Spinner;
                    // Changes go to the first list entry with the same BodyPartId and
                    // BodypartSideId, not necessarily to the passed object itself. If no entry
                    // matches, the selection changes nothing.
                    SupBIllExistingDiagnosisAndProgress _supBIllExistingDiagnosisAndProgress = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(dp => dp.BodyPartId == supBIllExistingDiagnosisAndProgress.BodyPartId && dp.BodypartSideId == supBIllExistingDiagnosisAndProgress.BodypartSideId).FirstOrDefault();
                    if (_supBIllExistingDiagnosisAndProgress != null)
                    {
                        // A position above 0 is a real choice. Position 0 is handled in the else
                        // branch as clearing the id.
                        if (e.Position > 0)
                        {
                            if (spinner.Id == Resource.Id.disability_field_spinner)
                            {
                                // Maps the shown name back to the Id of the first DisabilityTypes
                                // entry with that Name.
                                _supBIllExistingDiagnosisAndProgress.NewDisabilityTypeId = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DisabilityTypes.Where(s => s.Name == spinner.SelectedItem.ToString()).FirstOrDefault().Id;
                                _supBIllExistingDiagnosisAndProgress.NewDisabilityTypeName = spinner.SelectedItem.ToString();

                                // Choosing "Total" moves the percent spinner to "100". With
                                // degrees 25, 50 and 100, the list is [select, 25, 50, 100] and
                                // IndexOf("100") gives 3, which matches the spinner's own layout
                                // because only index 0 differs in text.
                                if (spinner.SelectedItem.ToString().Equals("Total"))
                                {
                                    var degreeofdisability_field = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DegreeOfDisabilities.Select(s => s.DegreePercentage.ToString()).ToList();
                                    degreeofdisability_field.Insert(0, "select");
                                    if (spinner1 != null)
                                        spinner1.SetSelection(degreeofdisability_field.IndexOf("100"));
                                }
                            }
                            if (spinner.Id == Resource.Id.persent_disability_field_spinner)
                            {
                                // Converts the shown text back to an int and takes the Id of the
                                // first DegreeOfDisabilities entry with that percentage; for
                                // example "50" matches DegreePercentage 50.
                                _supBIllExistingDiagnosisAndProgress.NewDegreeOfDisabilityId = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DegreeOfDisabilities.Where(s => s.DegreePercentage == Convert.ToInt32(spinner.SelectedItem.ToString())).FirstOrDefault().Id;
                                _supBIllExistingDiagnosisAndProgress.NewDegreeOfDisabilityName = spinner.SelectedItem.ToString();
                                // Choosing 100 moves the companion disability spinner to position
                                // 1, the first type after the placeholder. Together with the
                                // "Total" branch, each spinner can set the other and raise its
                                // ItemSelected in turn.
                                if (spinner.SelectedItem.ToString().Trim().Equals("100"))
                                {
                                    if (spinner1 != null)
                                        spinner1.SetSelection(1);
                                }
                            }
                            if (spinner.Id == Resource.Id.progress_field_spinner)
                            {
                                // progress_field maps ids to display text, so the id is the key of
                                // the first entry whose value equals the chosen text.
                                _supBIllExistingDiagnosisAndProgress.NewProgressId = progress_field.Where(s => s.Value == spinner.SelectedItem.ToString()).FirstOrDefault().Key;
                                _supBIllExistingDiagnosisAndProgress.NewProgressName = spinner.SelectedItem.ToString();
                            }
                        }
                        else
                        {
                            // At position 0 the id is set to null and the name is set to the shown
                            // text, so GetView later restores the spinner to position 0.
                            if (spinner.Id == Resource.Id.disability_field_spinner)
                            {
                                _supBIllExistingDiagnosisAndProgress.NewDisabilityTypeId = null;
                                _supBIllExistingDiagnosisAndProgress.NewDisabilityTypeName = spinner.SelectedItem.ToString();
                            }
                            if (spinner.Id == Resource.Id.persent_disability_field_spinner)
                            {
                                _supBIllExistingDiagnosisAndProgress.NewDegreeOfDisabilityId = null;
                                _supBIllExistingDiagnosisAndProgress.NewDegreeOfDisabilityName = spinner.SelectedItem.ToString();
                            }
                            if (spinner.Id == Resource.Id.progress_field_spinner)
                            {
                                _supBIllExistingDiagnosisAndProgress.NewProgressId = null;
                                _supBIllExistingDiagnosisAndProgress.NewProgressName = spinner.SelectedItem.ToString();
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }

            }
            /// <summary>
            /// Opens the pain-scale dialog for one row when its button is tapped.
            /// </summary>
            public void Painscale_dailog_Click(object sender, EventArgs e, SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress, int position)
            {
                try
                {
                    // Records the tapped row in the same static field the CPT dialog uses.
                    SuperBillFragment.ExsistingDiagnosisListViewSelectedIndex = position;
                    FragmentManager manager = ((AppCompatActivity)this.acontext).SupportFragmentManager;
                    // The pain-scale dialog also receives _viewModel, unlike the CPT dialog. It is
                    // stored on the fragment so SelectedPainScaleFromDialog can dismiss it.
                    _superBillFragment.existingDiagnosisPainScaleDialogFragment = new ExistingDiagnosisPainScaleDialogFragment(_superBillFragment, _viewModel, this, supBIllExistingDiagnosisAndProgress);
                    _superBillFragment.existingDiagnosisPainScaleDialogFragment.Show(manager, "Dialog Fragment");
                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }
            }
            /// <summary>
            /// Called with the chosen pain-scale text. Work is marshalled to the UI thread because
            /// it touches views and the list adapter.
            /// </summary>
            public void SelectedPainScaleFromDialog(string psDetails, SupBIllExistingDiagnosisAndProgress supBIllExistingDiagnosisAndProgress)
            {
                try
                {
                    ((Activity)this.acontext).RunOnUiThread(() =>
                    {
                        // The dialog is dismissed before the list is rebuilt.
                        this._superBillFragment.existingDiagnosisPainScaleDialogFragment.Dismiss();
                        // The label written here is the one held in the current adapter's field,
                        // which refers to the view of the row inflated last.
                        this._superBillFragment.existingdiagnosisandprogress_adapter.dop_painscale_selected_text.Visibility = ViewStates.Visible;
                        this._superBillFragment.existingdiagnosisandprogress_adapter.dop_painscale_selected_text.Text = psDetails;
                        // A new adapter over the same list replaces the old one. Assigning it to
                        // the list view makes every row bind again from its record. If the list
                        // view is null, only the fragment's field changes.
                        this._superBillFragment.existingdiagnosisandprogress_adapter = new ExistingDiagnosisAndProgressCustomAdapter(this.acontext, _superBillFragment, this._superBillFragment.existingdiagnosisandprogress_adapter.existing_diagnosisandprogress_List);
                        if (this._superBillFragment.existingdiagnosis_bodypart_detail_listview != null)
                            this._superBillFragment.existingdiagnosis_bodypart_detail_listview.Adapter = this._superBillFragment.existingdiagnosisandprogress_adapter;
                    });
                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }
            }
            /// <summary>
            /// Hides the soft keyboard for the given EditText's window.
            /// </summary>
            public void HideSoftInputWindow(object sender)
            {
                try
                {
                    // A null sender passes the cast and is skipped. A non-EditText sender throws
                    // InvalidCastException, which is caught and posted.
                    EditText idview = (EditText)sender;
                    if (idview != null)
                    {
                        var inputMethodManager = (InputMethodManager)acontext.GetSystemService(Context.InputMethodService);
                        inputMethodManager.HideSoftInputFromWindow(idview.WindowToken, 0);
                    }
                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }
            }
            /// <summary>
            /// Closes the CPT dialog and rebuilds the list from the existing list object, so
            /// changes the dialog made to a record's surgeries appear on the redrawn rows.
            /// </summary>
            public void SelectedCPTFromDialog(SupBIllExistingDiagnosisAndProgress _supBIllExistingDiagnosisAndProgress)
            {
                try
                {
                    _superBillFragment.existingDiagnosisAndProgressCptCodeDailogFragment.Dismiss();
                    this._superBillFragment.existingdiagnosisandprogress_adapter = new ExistingDiagnosisAndProgressCustomAdapter(this.acontext, _superBillFragment, this._superBillFragment.existingdiagnosisandprogress_adapter.existing_diagnosisandprogress_List);
                    if (this._superBillFragment.existingdiagnosis_bodypart_detail_listview != null)
                        this._superBillFragment.existingdiagnosis_bodypart_detail_listview.Adapter = this._superBillFragment.existingdiagnosisandprogress_adapter;

                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }
            }
            /// <summary>
            /// Joins the CPT values of the record's BodyPartSurgeries with ", ". For example, CPT
            /// values X1 and X2 give "X1, X2". A null record, a null list or an empty list gives an
            /// empty string.
            /// </summary>
            public string getCPTcodes(SupBIllExistingDiagnosisAndProgress _supBIllExistingDiagnosisAndProgress)
            {
                string cptcodes = string.Empty;
                try
                {
                    if (_supBIllExistingDiagnosisAndProgress != null && _supBIllExistingDiagnosisAndProgress.BodyPartSurgeries != null && _supBIllExistingDiagnosisAndProgress.BodyPartSurgeries.Count > 0)
                    {
                        // The null check repeats the one in the enclosing condition, so the join
                        // always runs here.
                        cptcodes = _supBIllExistingDiagnosisAndProgress.BodyPartSurgeries != null ? string.Join(", ", _supBIllExistingDiagnosisAndProgress.BodyPartSurgeries.Select(s => s.CPT).ToArray()) : string.Empty;
                    }
                }
                catch (Exception exp)
                {
                    _superBillFragment.ViewModel.PostException(exp);
                }
                // After a posted exception the empty initial value is returned.
                return cptcodes;
            }
        }

        #region "User interface related methods"
        /// <summary>
        /// Switches the superbill to another tab and resets the state of the tab being shown.
        /// </summary>
        public async Task OnTabChangedAsync(int nextTab)
        {
            try
            {
                // The action reads this.selectedTab rather than nextTab, so it relies on
                // selectedTab holding the wanted tab by the time the action runs.
                await this.OnTabChangedToDoAsync(nextTab, new Action(() =>
                {
                    // The title shows the name of the section at selectedTab, and the pager moves
                    // to that index with animation.
                    this.superBillTitle.Text = this.ViewModel.SuperBillSections.SuperBillSectionsList[this.selectedTab].Name;
                    this.viewPagerSuperBill.SetCurrentItem(this.selectedTab, true);
                    // Opening the recommended tab always resets it to its selected-CPT-codes view,
                    // however it was left.
                    if (this.ViewModel.SuperBillSections.SuperBillSectionsList[this.selectedTab].Id == (int)SuperbillTabs.ReComanded)
                    {
                        VisitTreatmentSummaryTab = (int)VisitTreatmenSummaryCPTCodes.SelectedCPTCodes;
                        // The selected-codes button gets the two colors the other two buttons use,
                        // swapped, to mark it as the current view.
                        this.TreatmentSummarySelectedCptCodes.SetTextColor(Color.ParseColor("#FFFFFF"));
                        this.TreatmentSummarySelectedCptCodes.SetBackgroundColor(Color.ParseColor("#5C88D9"));
                        this.TreatmentSummaryPreviousCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        this.TreatmentSummaryPreviousCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                        this.TreatmentSummaryAllCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        this.TreatmentSummaryAllCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                        // The search bar is hidden because the selected-codes view does not
                        // search.
                        this.TreatmentSummarySearchLayout.Visibility = ViewStates.Gone;
                        // Search text is cleared only when some is present; the selected codes are
                        // then rebound either way.
                        if (!string.IsNullOrEmpty(this.TreatmentSummarySearchText.Text))
                            this.TreatmentSummarySearchText.Text = string.Empty;
                        this.adapter.BindSelectedCPTCodes();
                    }
                    // On the X-ray tab, the full code list is rebound only when a previous search
                    // has to be cleared. An empty search leaves the list as it is.
                    if (this.ViewModel.SuperBillSections.SuperBillSectionsList[this.selectedTab].Id == (int)SuperbillTabs.XRayCode)
                    {
                        if (!string.IsNullOrEmpty(this.XRayCodesSearchText.Text))
                        {
                            this.XRayCodesSearchText.Text = string.Empty;
                            this.adapter.BindXRayAllCodes();
                        }
                    }
                }));
            }
            catch (Exception exp)
            {
                // Exceptions that reach this method through the awaited call are passed to the
                // view model instead of being thrown to the caller.
                this.ViewModel.PostException(exp);
            }
        }
        #endregion
    }
}
