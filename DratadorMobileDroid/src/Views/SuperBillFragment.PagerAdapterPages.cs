/*
 * Builds the page for each super-bill section shown in the view pager. The section id at the
 * requested position picks a layout, which is inflated, added to the container and returned as the
 * page. Each branch finds its widgets, stores them in fields of this adapter or of the outer
 * fragment, and wires their click, selection, search and focus handlers. Data comes from the
 * fragment's view model: when a section's data is still null, a SectionChanged load for that
 * section is started on the thread pool and not awaited; otherwise the matching Bind method fills
 * the page at once. The work status and notes pages start SectionChanged every time they are
 * built.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using FloatingActionButton;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Utility;
using FM.IceLink;
using Android.Net;
using Newtonsoft.Json;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V4.Media;
using Android.Support.V4.Media.Session;
using Android.Media.Session;
using Android.Views.InputMethods;
using Android.Bluetooth;
using Java.Util.Logging;
using Android.Views.Accessibility;
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Droid.Views
{
	public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {

        public partial class SamplePagerAdapter : PagerAdapter
        {
            /// <summary>
            /// Creates the page for one pager position and returns its root view, which the pager
            /// then holds as the page object for that position. The adapter reaches the fragment,
            /// its view model and its activity through _superbillFragment, so the fragment must
            /// already have its view model and activity fields set when the pager asks for a page.
            /// A branch that starts a background load returns its page before that load finishes.
            /// </summary>
            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {

                // Assigned by whichever branch matches the section id. If no branch matches, it
                // stays null and null is what the method returns. The diagnostic test branch
                // assigns it inside a UI-thread action rather than directly.
                View view = null;
                // items and sections are both indexed by the same position, so each must hold an
                // entry at this position or the indexer throws before any page is built. The
                // choice of layout comes from sections alone; items only feeds the GetItemPosition
                // call.
                var item = items[position];

                var itemcr = GetItemPosition(item);
                // The section id at this position is compared against the SuperBillSection values
                // one by one, and the first branch that matches builds the page. The enum value is
                // cast to int because the section carries its id as an int.
                if (sections[position].Id == (int)Enumeration.SuperBillSection.PatientDemograhics)
                {
                    // Inflating with the container as parent but attachToRoot set to false gives
                    // the view the container's layout params without attaching it. The AddView
                    // call that follows attaches it, and every child lookup below happens on the
                    // inflated view. Each branch repeats this inflate-then-add pattern with its
                    // own layout.
                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_patientinfo, container, false);
                    container.AddView(view);

                    // The scroll view goes onto the outer fragment, while the text views and row
                    // views of this page are kept in this adapter's own fields.
                    _superbillFragment.scroll = view.FindViewById<ScrollView>(Resource.Id.superbill_scroll);
                    practice_name = view.FindViewById<TextView>(Resource.Id.superbill_PracticeName);
                    location_name = view.FindViewById<TextView>(Resource.Id.superbill_LocationName);

                    FaxNumberText = view.FindViewById<TextView>(Resource.Id.FaxText);
                    checked_in_time_text = view.FindViewById<TextView>(Resource.Id.CheckInTimeText);
                    appointment_type_text = view.FindViewById<TextView>(Resource.Id.AppointmentTypeText);

                    TelephoneNumberText = view.FindViewById<TextView>(Resource.Id.TelephoneNoText);


                    provider_name_text = view.FindViewById<TextView>(Resource.Id.superbill_ProviderName);
                    appointment_time_text = view.FindViewById<TextView>(Resource.Id.AppointmentTimeText);
                    sv_provider_name_text = view.FindViewById<TextView>(Resource.Id.superbill_SVProviderName);
                    patient_name_text = view.FindViewById<TextView>(Resource.Id.PatientNameText);
                    telephone_no_text = view.FindViewById<TextView>(Resource.Id.TelephoneText);
                    age_text = view.FindViewById<TextView>(Resource.Id.AgeText);
                    dob_text = view.FindViewById<TextView>(Resource.Id.DobText);
                    case_no_text = view.FindViewById<TextView>(Resource.Id.CaseNoText);
                    accident_date_text = view.FindViewById<TextView>(Resource.Id.AccidentDateText);
                    case_type_text = view.FindViewById<TextView>(Resource.Id.CaseTypeText);
                    case_status_text = view.FindViewById<TextView>(Resource.Id.CaseStatusText);
                    insurance_text = view.FindViewById<TextView>(Resource.Id.InsuranceText);
                    copay_text = view.FindViewById<TextView>(Resource.Id.CopayText);
                    compliance_text = view.FindViewById<TextView>(Resource.Id.ComplianceText);
                    last_f_u_text1 = view.FindViewById<TextView>(Resource.Id.LastFUText);
                    p_t_count_text = view.FindViewById<TextView>(Resource.Id.PTCountText);
                    f_u_count_text = view.FindViewById<TextView>(Resource.Id.FUCountText);
                    case_managment_notes_text = view.FindViewById<TextView>(Resource.Id.CaseManagmentNotesText);
                    financial_status_text = view.FindViewById<TextView>(Resource.Id.FinancialStatusText);
                    pt_auth_counts_text = view.FindViewById<TextView>(Resource.Id.PTAuthCountsText);
                    next_fup_text = view.FindViewById<TextView>(Resource.Id.NextFUPText);
                    // These lookups repeat ids already used above. Each field here therefore
                    // points at the same view as its earlier counterpart: financial_status and
                    // financial_status_text, for example, both hold the FinancialStatusText view,
                    // and the same goes for the notes, follow-up count, date of birth, PT auth and
                    // next follow-up pairs.
                    financial_status = view.FindViewById<TextView>(Resource.Id.FinancialStatusText);
                    case_managment_notes = view.FindViewById<TextView>(Resource.Id.CaseManagmentNotesText);
                    F_u_count = view.FindViewById<TextView>(Resource.Id.FUCountText);
                    dob = view.FindViewById<TextView>(Resource.Id.DobText);
                    pt_auth_counts = view.FindViewById<TextView>(Resource.Id.PTAuthCountsText);
                    next_fup = view.FindViewById<TextView>(Resource.Id.NextFUPText);
                    // Plain View references for five rows are kept apart from the text views
                    // above, so code elsewhere can reach these row views by field.
                    FinancialStatusView = view.FindViewById<View>(Resource.Id.FinancialLineView);
                    FUCountView = view.FindViewById<View>(Resource.Id.FUCountLineView);
                    DOBView = view.FindViewById<View>(Resource.Id.dobLineView);
                    PTAuthCountsView = view.FindViewById<View>(Resource.Id.PTAuthCountsView);
                    NextFupView = view.FindViewById<View>(Resource.Id.NextFUPLineView);
                    // A null PatientDemographics means the section has not been loaded yet.
                    // SectionChanged for this section is then started on the thread pool and not
                    // awaited, so the page is returned before the data arrives. When the data is
                    // already present, BindDemographic is called through the fragment's adapter
                    // reference and the page is filled before this method returns.
                    if (_superbillFragment.ViewModel.PatientDemographics == null)
                        Task.Run(async () =>
                        {
                            // Because the task is not awaited, InstantiateItem never sees its
                            // result or any exception it raises. The same holds for every Task.Run
                            // load started in the other branches.
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.PatientDemograhics);
                        });
                    else
                        _superbillFragment.adapter.BindDemographic();
                }

                else if (sections[position].Id == (int)Enumeration.SuperBillSection.DiagnosisCode)
                {

                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_diagnosis, container, false);

                    container.AddView(view);

                    // The diagnosis list is stored on the fragment. The
                    // existing-diagnosis-and-progress branch writes the same field from its own
                    // layout, so this field holds whichever of the two pages was built most
                    // recently.
                    _superbillFragment.diagnosis_listView = view.FindViewById<ListView>(Resource.Id.superbill_diagnosis_listView);
                    _superbillFragment.transcription_dictate_diagnosis = view.FindViewById<ImageView>(Resource.Id.transcription_dictate_diagnosis);
                    // Removing the handler before adding it leaves one subscription of this method
                    // on the control, even if this code runs twice against the same widget
                    // instance. The method-group handler pairs throughout this method follow the
                    // same remove-then-add pattern.
                    _superbillFragment.transcription_dictate_diagnosis.Click -= Transcription_dictate_Click;
                    _superbillFragment.transcription_dictate_diagnosis.Click += Transcription_dictate_Click;
                    _superbillFragment.diagnosistextYourText = view.FindViewById<Fab>(Resource.Id.superbill_diagnosis_edittext);
                    // BlueEdit is set here as the starting drawable for the comment button. The
                    // UI-thread action just below can replace it once the view model's comment has
                    // been checked.
                    _superbillFragment.diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.BlueEdit);
                    _superbillFragment.diagnosistextYourText.Click -= DiagnosistextYourText_Click;
                    _superbillFragment.diagnosistextYourText.Click += DiagnosistextYourText_Click;

                    // Picks the comment button's drawable from the view model. GreyEdit is used
                    // when DiagnosisComment holds text, and BlueEdit when it is null or empty. The
                    // null check keeps the action from touching the fab if the field is null when
                    // the action runs. Run from the UI thread, the action executes at once; from
                    // any other thread it is posted.
                    _superbillFragment._thisActivity.RunOnUiThread(() =>
                     {
                         if (!string.IsNullOrEmpty(_superbillFragment.ViewModel.DiagnosisComment))
                         {
                             if (_superbillFragment.diagnosistextYourText != null)
                                 _superbillFragment.diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.GreyEdit);


                         }
                         else
                         {
                             if (_superbillFragment.diagnosistextYourText != null)
                                 _superbillFragment.diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.BlueEdit);

                         }
                     });

                    // ChiefComplaintBodyParts decides this page. When it is null, the diagnosis
                    // section is loaded in the background. Otherwise BindDiagnosisListView binds
                    // from the data the view model already holds, before the page is returned.
                    if (_superbillFragment.ViewModel.ChiefComplaintBodyParts == null)
                        Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.DiagnosisCode);
                        });
                    else
                        BindDiagnosisListView();

                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.RecommendedTreatmentPlan)
                {
                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_recommended_treatment_plan, container, false);
                    container.AddView(view);
                    view.FindViewById<ScrollView>(Resource.Id.recommended_treatment_plan_scrollview);
                    // All the dictation icons in this method, for diagnosis, treatment plan,
                    // diagnostic tests, work status, treatment summary and X-ray, share
                    // Transcription_dictate_Click as their handler.
                    _superbillFragment.transcription_treatmentplan_dictate = view.FindViewById<ImageView>(Resource.Id.transcription_treatmentplan_dictate);
                    _superbillFragment.transcription_treatmentplan_dictate.Click -= Transcription_dictate_Click;
                    _superbillFragment.transcription_treatmentplan_dictate.Click += Transcription_dictate_Click;

                    // Five specialist rows follow here: spine, ortho, pain, podiatry and other.
                    // Each row has an EditText that shows the chosen provider and a TextView that
                    // removes it. The click lambdas pass the row's SpecialistType as an int, so
                    // the single pair Spine_edittext_Click and Spine_text_remove_Click serves all
                    // five rows.
                    _superbillFragment.spine_edittext = view.FindViewById<EditText>(Resource.Id.spine_edittext);
                    _superbillFragment.spine_text_remove = view.FindViewById<TextView>(Resource.Id.spine_text_remove);

                    _superbillFragment.spine_edittext.Click -= (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Spine);
                    _superbillFragment.spine_edittext.Click += (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Spine);
                    // Besides the specialist type, the remove handler receives the EditText of the
                    // same row, so it knows which box belongs to the row that was tapped.
                    _superbillFragment.spine_text_remove.Click -= (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Spine, _superbillFragment.spine_edittext);
                    _superbillFragment.spine_text_remove.Click += (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Spine, _superbillFragment.spine_edittext);

                    _superbillFragment.Ortho_edittext = view.FindViewById<EditText>(Resource.Id.ortho_edittext);
                    _superbillFragment.ortho_text_remove = view.FindViewById<TextView>(Resource.Id.ortho_text_remove);

                    // The ortho row is wired the same way as the spine row, with the Ortho type
                    // and Ortho_edittext passed to the handlers.
                    _superbillFragment.Ortho_edittext.Click -= (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Ortho);
                    _superbillFragment.Ortho_edittext.Click += (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Ortho);

                    _superbillFragment.ortho_text_remove.Click -= (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Ortho, _superbillFragment.Ortho_edittext);
                    _superbillFragment.ortho_text_remove.Click += (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Ortho, _superbillFragment.Ortho_edittext);

                    _superbillFragment.Pain_edittext = view.FindViewById<EditText>(Resource.Id.pain_edittext);
                    _superbillFragment.Pain_text_remove = view.FindViewById<TextView>(Resource.Id.pain_text_remove);
                    // The pain row follows the same pattern, using the Pain type and
                    // Pain_edittext.
                    _superbillFragment.Pain_edittext.Click -= (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Pain);
                    _superbillFragment.Pain_edittext.Click += (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Pain);

                    _superbillFragment.Pain_text_remove.Click -= (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Pain, _superbillFragment.Pain_edittext);
                    _superbillFragment.Pain_text_remove.Click += (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Pain, _superbillFragment.Pain_edittext);

                    _superbillFragment.Podiatry_edittext = view.FindViewById<EditText>(Resource.Id.podiatry_edittext);
                    _superbillFragment.podiatry_text_remove = view.FindViewById<TextView>(Resource.Id.podiatry_text_remove);
                    // The podiatry row follows the same pattern, using the Podiatry type and
                    // Podiatry_edittext.
                    _superbillFragment.Podiatry_edittext.Click -= (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Podiatry);
                    _superbillFragment.Podiatry_edittext.Click += (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Podiatry);
                    _superbillFragment.podiatry_text_remove.Click -= (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Podiatry, _superbillFragment.Podiatry_edittext);
                    _superbillFragment.podiatry_text_remove.Click += (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Podiatry, _superbillFragment.Podiatry_edittext);


                    _superbillFragment.Other_edittext = view.FindViewById<EditText>(Resource.Id.other_edittext);
                    _superbillFragment.others_text_remove = view.FindViewById<TextView>(Resource.Id.others_text_remove);
                    // The last row uses SpecialistType.Other together with Other_edittext and
                    // others_text_remove.
                    _superbillFragment.Other_edittext.Click -= (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Other);
                    _superbillFragment.Other_edittext.Click += (object sender, EventArgs e) => Spine_edittext_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Other);

                    _superbillFragment.others_text_remove.Click -= (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Other, _superbillFragment.Other_edittext);
                    _superbillFragment.others_text_remove.Click += (object sender, EventArgs e) => Spine_text_remove_Click(sender, e, (int)Core.Utility.Enumeration.SpecialistType.Other, _superbillFragment.Other_edittext);

                    // Each pair of spinners, physical therapy and follow-up, uses the view model's
                    // XWeeks list for one spinner and Weeks for the other. Every spinner gets its
                    // own ArrayAdapter over that list, with the platform's simple spinner item
                    // layout and simple drop-down layout. The lists are also kept in adapter
                    // fields.
                    Physical_TherapyXweeks = _superbillFragment.ViewModel.XWeeks;
                    ArrayAdapter<String> Physical_TherapyWeeksXadapter = new ArrayAdapter<String>(_context, Android.Resource.Layout.SimpleSpinnerItem, Physical_TherapyXweeks);
                    Physical_TherapyWeeksXadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _superbillFragment.Physical_Therapy_x_weeks_spinner = view.FindViewById<Spinner>(Resource.Id.Physical_Therapy_x_weeks_spinner);
                    _superbillFragment.Physical_Therapy_x_weeks_spinner.Adapter = Physical_TherapyWeeksXadapter;
                    _superbillFragment.Physical_Therapy_x_weeks_spinner.ItemSelected -= Physical_Therapy_x_weeks_spinner_ItemSelected;
                    _superbillFragment.Physical_Therapy_x_weeks_spinner.ItemSelected += Physical_Therapy_x_weeks_spinner_ItemSelected;


                    // The physical therapy weeks spinner gets its adapter over Weeks and its own
                    // ItemSelected handler, wired the same way as the spinner above.
                    Physical_TherapyWeeks = _superbillFragment.ViewModel.Weeks;
                    ArrayAdapter<String> Physical_TherapyWeeksadapter = new ArrayAdapter<String>(_context, Android.Resource.Layout.SimpleSpinnerItem, Physical_TherapyWeeks);
                    Physical_TherapyWeeksadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _superbillFragment.Physical_Therapy_weeks_spinner = view.FindViewById<Spinner>(Resource.Id.physical_therapy_weeks_spinner);
                    _superbillFragment.Physical_Therapy_weeks_spinner.Adapter = Physical_TherapyWeeksadapter;
                    _superbillFragment.Physical_Therapy_weeks_spinner.ItemSelected -= Physical_Therapy_weeks_spinner_ItemSelected;
                    _superbillFragment.Physical_Therapy_weeks_spinner.ItemSelected += Physical_Therapy_weeks_spinner_ItemSelected;


                    // The follow-up pair repeats the physical therapy setup over the same two
                    // view-model lists, with separate adapters and handlers.
                    follow_up_Xweeks = _superbillFragment.ViewModel.XWeeks;
                    ArrayAdapter<String> follow_up_XweeksAdapter = new ArrayAdapter<String>(_context, Android.Resource.Layout.SimpleSpinnerItem, follow_up_Xweeks);
                    follow_up_XweeksAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _superbillFragment.follow_up_x_weeks_spinner = view.FindViewById<Spinner>(Resource.Id.follow_up_x_weeks_spinner);
                    _superbillFragment.follow_up_x_weeks_spinner.Adapter = follow_up_XweeksAdapter;
                    _superbillFragment.follow_up_x_weeks_spinner.ItemSelected -= Follow_up_x_weeks_spinner_ItemSelected;
                    _superbillFragment.follow_up_x_weeks_spinner.ItemSelected += Follow_up_x_weeks_spinner_ItemSelected;

                    follow_up_weeks = _superbillFragment.ViewModel.Weeks;
                    ArrayAdapter<String> follow_up_weeksAdapter = new ArrayAdapter<String>(_context, Android.Resource.Layout.SimpleSpinnerItem, follow_up_weeks);
                    follow_up_weeksAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    _superbillFragment.follow_up_spinner = view.FindViewById<Spinner>(Resource.Id.follow_up_weeks_spinner);
                    _superbillFragment.follow_up_spinner.Adapter = follow_up_weeksAdapter;
                    // A follow-up week of 0 counts as unset. Position 1 is then selected and the
                    // view model is set to 1 to match, so the later SetSelection from
                    // TreatmentplanFUWeek also lands on position 1. Example: TreatmentplanFUWeek 0
                    // becomes 1 here, and the spinner shows the second entry of Weeks. A stored
                    // value of 2 skips this block and is applied further down.
                    if (_superbillFragment.ViewModel.TreatmentplanFUWeek == 0)
                    {
                        _superbillFragment.follow_up_spinner.SetSelection(1);
                        _superbillFragment.ViewModel.TreatmentplanFUWeek = 1;
                    }
                    // The follow-up handler is attached only after the default above has been
                    // applied to both the spinner and the view model.
                    _superbillFragment.follow_up_spinner.ItemSelected -= Follow_up_spinner_ItemSelected;
                    _superbillFragment.follow_up_spinner.ItemSelected += Follow_up_spinner_ItemSelected;

                    // Each specialist box shows the Name of the provider stored under that
                    // specialist type's int key in the fragment's providerDictionary. When no
                    // entry matches, FirstOrDefault returns a default pair whose Value is null,
                    // and the box is given an empty string. Example: with no Ortho entry,
                    // Ortho_edittext ends up empty while the other boxes keep their names.
                    var SpineSpecialist = _superbillFragment.providerDictionary.Where(p => p.Key.Equals(Convert.ToInt32(Enumeration.SpecialistType.Spine))).FirstOrDefault();
                    _superbillFragment.spine_edittext.Text = SpineSpecialist.Value != null ? SpineSpecialist.Value.Name : string.Empty;
                    
                    var OrthoSpecialist = _superbillFragment.providerDictionary.Where(p => p.Key.Equals(Convert.ToInt32(Enumeration.SpecialistType.Ortho))).FirstOrDefault();
                    _superbillFragment.Ortho_edittext.Text = OrthoSpecialist.Value != null ? OrthoSpecialist.Value.Name : string.Empty;
                    
                    var PainSpecialist = _superbillFragment.providerDictionary.Where(p => p.Key.Equals(Convert.ToInt32(Enumeration.SpecialistType.Pain))).FirstOrDefault();
                    _superbillFragment.Pain_edittext.Text = PainSpecialist.Value != null ? PainSpecialist.Value.Name : string.Empty;
                    
                    var PoadiatrySpecialist = _superbillFragment.providerDictionary.Where(p => p.Key.Equals(Convert.ToInt32(Enumeration.SpecialistType.Podiatry))).FirstOrDefault();
                    _superbillFragment.Podiatry_edittext.Text = PoadiatrySpecialist.Value != null ? PoadiatrySpecialist.Value.Name : string.Empty;
                    
                    var OtherSpecialist = _superbillFragment.providerDictionary.Where(p => p.Key.Equals(Convert.ToInt32(Enumeration.SpecialistType.Other))).FirstOrDefault();
                    _superbillFragment.Other_edittext.Text = OtherSpecialist.Value != null ? OtherSpecialist.Value.Name : string.Empty;

                    //Set values from viewmodel
                    _superbillFragment.Physical_Therapy_x_weeks_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanPTxWeek);
                    // The stored view-model values are used as zero-based positions into each
                    // spinner's list. All four ItemSelected handlers are already attached when
                    // these selections are made.
                    _superbillFragment.Physical_Therapy_weeks_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanPTWeek);
                    _superbillFragment.follow_up_x_weeks_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanFUxWeek);
                    _superbillFragment.follow_up_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanFUWeek);
                    // SuperBillPlannedAppointments decides this page. When it is null, the
                    // treatment plan section is loaded in the background. Otherwise
                    // BindExistingRecommendedTreatmentPlan restores the saved plan before the page
                    // is returned.
                    if (_superbillFragment.ViewModel.SuperBillPlannedAppointments == null)
                        Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.RecommendedTreatmentPlan);
                        });
                    else
                        BindExistingRecommendedTreatmentPlan();


                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.DignosticTest)
                {
                    try
                    {
                        // _context is cast to Activity to reach RunOnUiThread, so the cast throws
                        // InvalidCastException when the context is not an Activity.
                        var thisActivity = (Activity)_context;

                        // Activity.RunOnUiThread runs the action at once when the caller is
                        // already on the UI thread, and posts it otherwise. The action assigns the
                        // captured view variable that the method returns at its end.
                        thisActivity.RunOnUiThread(new Action(() =>
                        {
                            view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_diagnosticstests, container, false);

                            container.AddView(view);

                            // The diagnostic test list is kept in an adapter field, while its
                            // dictation icon is stored on the fragment.
                            diagnosistest_view = view.FindViewById<ListView>(Resource.Id.diagnosistest_listview);
                            _superbillFragment.transcription_diagnostictest_dictate = view.FindViewById<ImageView>(Resource.Id.transcription_diagnostictest_dictate);
                            _superbillFragment.transcription_diagnostictest_dictate.Click -= Transcription_dictate_Click;
                            _superbillFragment.transcription_diagnostictest_dictate.Click += Transcription_dictate_Click;


                            // GroupedChiefComplaintBodyParts decides this page. When it is null,
                            // the diagnostic test section is loaded in the background. Otherwise
                            // BindDiagnosisTestView fills the list from the data already held.
                            if (_superbillFragment.ViewModel.GroupedChiefComplaintBodyParts == null)
                            {
                                Task.Run(async () =>
                                {
                                    await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.DignosticTest);
                                });
                            }
                            else
                                _superbillFragment.adapter.BindDiagnosisTestView();
                        }));
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the cast or from the action run inline is thrown
                        // again, so it still reaches the caller of InstantiateItem.
                        throw ex;
                    }
                                              

                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.WorkStatus)
                {
                    // This section starts a SectionChanged load every time, even before its layout
                    // is inflated. LoadExistigWorkStatus below still runs synchronously against
                    // whatever the view model holds at that moment, which may be before this load
                    // has finished.
                    Task.Run(async () =>
                    {
                        await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.WorkStatus);
                    });

                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_workstatus, container, false);
                    container.AddView(view);
                    view.FindViewById<ScrollView>(Resource.Id.scroll);
                    _superbillFragment.transcription_workstatus_dictate = view.FindViewById<ImageView>(Resource.Id.transcription_workstatus_dictate);
                    _superbillFragment.transcription_workstatus_dictate.Click -= Transcription_dictate_Click;
                    _superbillFragment.transcription_workstatus_dictate.Click += Transcription_dictate_Click;
                    // Every answer button in this section, for working, disabled, disability type
                    // and return to work, gets its own click handler with the same remove-then-add
                    // wiring.
                    CurrentlyWorkingYes = view.FindViewById<Button>(Resource.Id.CurrentlyWorkingYesbtn);
                    CurrentlyWorkingYes.Click -= CurrentlyWorkingYes_Click;
                    CurrentlyWorkingYes.Click += CurrentlyWorkingYes_Click;

                    CurrentlyWorkingNo = view.FindViewById<Button>(Resource.Id.CurrentlyWorkingNobtn);
                    CurrentlyWorkingNo.Click -= CurrentlyWorkingNo_Click;
                    CurrentlyWorkingNo.Click += CurrentlyWorkingNo_Click;

                    CurrentlyDisabledYes = view.FindViewById<Button>(Resource.Id.CurrentlyDisableYesbtn);
                    CurrentlyDisabledYes.Click -= CurrentlyDisabledYes_Click;
                    CurrentlyDisabledYes.Click += CurrentlyDisabledYes_Click;

                    CurrentlyDisabledNo = view.FindViewById<Button>(Resource.Id.CurrentlyDisableNobtn);
                    CurrentlyDisabledNo.Click -= CurrentlyDisabledNo_Click;
                    CurrentlyDisabledNo.Click += CurrentlyDisabledNo_Click;

                    // The disability layout, the return-date layout and the estimated-time header
                    // are kept in fields so that code outside this method can reach them.
                    PatientDisableLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.PatientDisableLinearLayout);

                    CurrentlyDisabledTotal = view.FindViewById<Button>(Resource.Id.CurrentlyDisabledTotalbtn);
                    CurrentlyDisabledTotal.Click -= CurrentlyDisabledTotal_Click;
                    CurrentlyDisabledTotal.Click += CurrentlyDisabledTotal_Click;

                    CurrentlyDisabledPartial = view.FindViewById<Button>(Resource.Id.CurrentlyDisabledPartialbtn);
                    CurrentlyDisabledPartial.Click -= CurrentlyDisabledPartial_Click;
                    CurrentlyDisabledPartial.Click += CurrentlyDisabledPartial_Click;

                    CurrentlyDisabledOther = view.FindViewById<Button>(Resource.Id.CurrentlyDisabledOtherbtn);
                    CurrentlyDisabledOther.Click -= CurrentlyDisabledOther_Click;
                    CurrentlyDisabledOther.Click += CurrentlyDisabledOther_Click;

                    CanPatientRetrunToWorkYes = view.FindViewById<Button>(Resource.Id.CanPatientReturnWorkYes);
                    CanPatientRetrunToWorkYes.Click -= CanPatientRetrunToWorkYes_Click;
                    CanPatientRetrunToWorkYes.Click += CanPatientRetrunToWorkYes_Click;

                    CanPatientRetrunToWorkNo = view.FindViewById<Button>(Resource.Id.CanPatientReturnWorkNo);
                    CanPatientRetrunToWorkNo.Click -= CanPatientRetrunToWorkNo_Click;
                    CanPatientRetrunToWorkNo.Click += CanPatientRetrunToWorkNo_Click;
                    LinearLayoutReturnDate = view.FindViewById<LinearLayout>(Resource.Id.LinearLayoutReturnDate);
                    EstimatedTimeHeader = view.FindViewById<TextView>(Resource.Id.EstimatedTimeLossHeader);

                    ReturnDate = view.FindViewById<EditText>(Resource.Id.ReturnDate);
                    // A non-focusable EditText cannot take keyboard focus, so no soft keyboard
                    // opens and a tap goes straight to ReturnDate_Click.
                    ReturnDate.Focusable = false;
                    ReturnDate.Click -= ReturnDate_Click;
                    ReturnDate.Click += ReturnDate_Click;

                    // Called last, once every work-status control above has been found and wired.
                    LoadExistigWorkStatus();



                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.TreatmentSummary)
                {

                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_treatmentsummary, container, false);
                    container.AddView(view);

                    _superbillFragment.TreatmentSummaryDictationBtn = view.FindViewById<ImageView>(Resource.Id.superbill_treatment_mic_icon);

                    _superbillFragment.treatmenySumEditText = view.FindViewById<Fab>(Resource.Id.superbill_treatmentsummary_edittext);
                    _superbillFragment.treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.BlueEdit);

                    treatment_summary_view = view.FindViewById<RecyclerView>(Resource.Id.superbill_treatmentsummary_listview);
                    // A LinearLayoutManager with no orientation argument lays out the treatment
                    // summary RecyclerView vertically. Its instance is also kept in
                    // mLayoutManager.
                    mLayoutManager = new LinearLayoutManager(_superbillFragment._thisActivity);
                    treatment_summary_view.SetLayoutManager(mLayoutManager);

                    TreatmentSummaryNoRecordFoundText = view.FindViewById<TextView>(Resource.Id.superbill_treatmentsummary_noRecords_textView);
                    TreatmentSummarySelectedCountText = view.FindViewById<TextView>(Resource.Id.superbill_treatmentsummary_selectedtype_count_textview);

                    // The selected-count TextView is stored twice, in this adapter and on the
                    // fragment, and both fields point at the same view.
                    _superbillFragment.SelectedTreatmentSummaryItemCountText = view.FindViewById<TextView>(Resource.Id.superbill_treatmentsummary_selectedtype_count_textview);

                    _superbillFragment.treatmenySumEditText.Click -= TreatmentSummmaryComments_Click;
                    _superbillFragment.treatmenySumEditText.Click += TreatmentSummmaryComments_Click;
                    _superbillFragment.TreatmentSummaryDictationBtn.Click -= Transcription_dictate_Click;
                    _superbillFragment.TreatmentSummaryDictationBtn.Click += Transcription_dictate_Click;

                    // Three CPT-code buttons, a search box, its layout and its cancel button are
                    // stored on the fragment. Each of them gets its own handler below.
                    _superbillFragment.TreatmentSummarySelectedCptCodes = view.FindViewById<Button>(Resource.Id.superbill_treatmentsummary_selectedcptcodes_btn);
                    _superbillFragment.TreatmentSummaryPreviousCptCodes = view.FindViewById<Button>(Resource.Id.superbill_treatmentsummary_previouscptcodes_btn);
                    _superbillFragment.TreatmentSummaryAllCptCodes = view.FindViewById<Button>(Resource.Id.superbill_treatmentsummary_allcptcodes_btn);
                    _superbillFragment.TreatmentSummarySearchLayout = view.FindViewById<RelativeLayout>(Resource.Id.superbill_treatmentsummary_search_layout);
                    _superbillFragment.TreatmentSummarySearchText = view.FindViewById<EditText>(Resource.Id.superbill_treatmentsummary_searchtext_edittext);
                    _superbillFragment.TreatmentSummarySearchCancelBtn = view.FindViewById<Button>(Resource.Id.superbill_treatmentsummary_cancelsearch_btn);
                    _superbillFragment.TreatmentSummarySelectedCptCodes.Click -= TreatmentSummarySelectedCptCodes_Click;
                    _superbillFragment.TreatmentSummarySelectedCptCodes.Click += TreatmentSummarySelectedCptCodes_Click;
                    _superbillFragment.TreatmentSummaryPreviousCptCodes.Click -= TreatmentSummaryPreviousCptCodes_Click;
                    _superbillFragment.TreatmentSummaryPreviousCptCodes.Click += TreatmentSummaryPreviousCptCodes_Click;
                    _superbillFragment.TreatmentSummaryAllCptCodes.Click -= TreatmentSummaryAllCptCodes_Click;
                    _superbillFragment.TreatmentSummaryAllCptCodes.Click += TreatmentSummaryAllCptCodes_Click;

                    // The comment and dictation handlers are wired here a second time. Because
                    // each subscription is removed before it is added, each control still ends
                    // with one subscription of each handler.
                    _superbillFragment.treatmenySumEditText.Click -= TreatmentSummmaryComments_Click;
                    _superbillFragment.treatmenySumEditText.Click += TreatmentSummmaryComments_Click;
                    _superbillFragment.TreatmentSummaryDictationBtn.Click -= Transcription_dictate_Click;
                    _superbillFragment.TreatmentSummaryDictationBtn.Click += Transcription_dictate_Click;

                    // The search box reacts both to keyboard editor actions and to focus changes,
                    // and each event has its own handler.
                    _superbillFragment.TreatmentSummarySearchText.EditorAction -= TreatmentSummarySearchText_EditorAction;
                    _superbillFragment.TreatmentSummarySearchText.EditorAction += TreatmentSummarySearchText_EditorAction;
                    _superbillFragment.TreatmentSummarySearchText.FocusChange -= TreatmentSummarySearchText_FocusChange;
                    _superbillFragment.TreatmentSummarySearchText.FocusChange += TreatmentSummarySearchText_FocusChange;
                    _superbillFragment.TreatmentSummarySearchCancelBtn.Click -= TreatmentSummarySearchCancelBtn_Click;
                    _superbillFragment.TreatmentSummarySearchCancelBtn.Click += TreatmentSummarySearchCancelBtn_Click;
                    // The drawable follows the same rule as the diagnosis comment: GreyEdit when
                    // VisitActivitySummaryComment has text, BlueEdit when it does not. Here the
                    // check runs outside the UI-thread action, and the empty case also sets
                    // BlueEdit as the fab's background resource.
                    if (!string.IsNullOrEmpty(_superbillFragment.ViewModel.VisitActivitySummaryComment))
                    {
                        _superbillFragment._thisActivity.RunOnUiThread(() =>
                        {
                            if (_superbillFragment.treatmenySumEditText != null)
                            {
                                _superbillFragment.treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.GreyEdit);
                            }


                        });
                    }
                    else
                    {
                        _superbillFragment._thisActivity.RunOnUiThread(() =>
                        {
                            if (_superbillFragment.treatmenySumEditText != null)
                            {
                                _superbillFragment.treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.BlueEdit);
                                _superbillFragment.treatmenySumEditText.SetBackgroundResource(Resource.Drawable.BlueEdit);
                            }
                        });
                    }


                    // SelectedGroupedSurgeryLists decides this page. When it is null, the
                    // treatment summary section is loaded in the background. Otherwise
                    // BindSelectedCPTCodes binds the page before it is returned.
                    if (_superbillFragment.ViewModel.SelectedGroupedSurgeryLists == null)
                        Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.TreatmentSummary);
                        });
                    else
                        _superbillFragment.adapter.BindSelectedCPTCodes();
                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.Xray)
                {

                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_xray, container, false);
                    container.AddView(view);

                    _superbillFragment.transcription_xray_dictate = view.FindViewById<ImageView>(Resource.Id.superbill_xray_mic_icon);
                    _superbillFragment.SelectedXRayItemCountText = view.FindViewById<TextView>(Resource.Id.superbill_xray_selectedtype_count_textview);
                    _superbillFragment.XRayCodesSearchText = view.FindViewById<EditText>(Resource.Id.superbill_xray_searchtext_edittext);
                    _superbillFragment.XRayCodesCancelBtn = view.FindViewById<Button>(Resource.Id.superbill_xray_cancelsearch_btn);
                    _superbillFragment.transcription_xray_dictate.Click -= Transcription_dictate_Click;
                    _superbillFragment.transcription_xray_dictate.Click += Transcription_dictate_Click;

                    // The X-ray search box uses the same editor-action, focus and cancel wiring as
                    // the treatment summary search, but with its own handlers.
                    _superbillFragment.XRayCodesSearchText.EditorAction -= XRayCodesSearchText_EditorAction;
                    _superbillFragment.XRayCodesSearchText.EditorAction += XRayCodesSearchText_EditorAction;
                    _superbillFragment.XRayCodesSearchText.FocusChange -= XRayCodesSearchText_FocusChange;
                    _superbillFragment.XRayCodesSearchText.FocusChange += XRayCodesSearchText_FocusChange;
                    _superbillFragment.XRayCodesCancelBtn.Click -= XRayCodesCancelBtn_Click;
                    _superbillFragment.XRayCodesCancelBtn.Click += XRayCodesCancelBtn_Click;
                    xray_view = view.FindViewById<ListView>(Resource.Id.superbill_xray_listview);
                    // XRaySurgeries decides this page. When it is null, the X-ray section is
                    // loaded in the background. Otherwise BindXRayListView binds the list, which
                    // was stored in xray_view just above.
                    if (_superbillFragment.ViewModel.XRaySurgeries == null)
                        Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.Xray);
                        });
                    else
                        _superbillFragment.adapter.BindXRayListView();
                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.ExistingDiagnosisCode)
                {
                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_diagnosis_code, container, false);
                    container.AddView(view);

                    existingdiagnosis_view = view.FindViewById<ListView>(Resource.Id.superbill_diagcode_existing_listview);
                    exsistingDiaLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.exsitingDiaLinearLayout);
                    // ExistingSuperBillDiagnosisCode decides this page. When it is null, the
                    // section is loaded in the background. Otherwise BindExistingDiagnosisCodeView
                    // binds into existingdiagnosis_view.
                    if (_superbillFragment.ViewModel.ExistingSuperBillDiagnosisCode == null)
                        Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.ExistingDiagnosisCode);
                        });
                    else
                        _superbillFragment.adapter.BindExistingDiagnosisCodeView();
                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.ExistingDiagnosisAndProgress)
                {
                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_diagnosis_and_progress, container, false);
                    container.AddView(view);

                    _superbillFragment.diagnosisandprogress_view = view.FindViewById<RecyclerView>(Resource.Id.superbill_diagnosisprogress_existing_listview);
                    // Orientation 0 is LinearLayoutManager's horizontal orientation, and false
                    // keeps the layout from being reversed, so this RecyclerView's items are laid
                    // out sideways.
                    RecyclerView.LayoutManager diagnosisandprogress_layoutManager = new Android.Support.V7.Widget.LinearLayoutManager(_context, 0, false);
                    _superbillFragment.diagnosisandprogress_view.SetLayoutManager(diagnosisandprogress_layoutManager);

                    _superbillFragment.existingdiagnosis_bodypart_detail_listview = view.FindViewById<ListView>(Resource.Id.existing_diagnosis_bodypart_detail);
                    // This layout carries its own superbill_diagnosis_listView. Finding it
                    // replaces the fragment field set by the diagnosis page, and the list starts
                    // hidden, while the progress RecyclerView and the body-part detail list start
                    // visible.
                    _superbillFragment.diagnosis_listView = view.FindViewById<ListView>(Resource.Id.superbill_diagnosis_listView);
                    _superbillFragment.diagnosis_listView.Visibility = ViewStates.Gone;
                    // The add, cancel and OK buttons are kept in adapter fields and each gets its
                    // own click handler.
                    diagnosis_add_btn1 = view.FindViewById<Button>(Resource.Id.superbill_diagnosis_add_btn1);
                    diagnosis_cancel_btn1 = view.FindViewById<Button>(Resource.Id.superbill_diagnosis_cancel_btn1);
                    dianosis_ok_btn = view.FindViewById<Button>(Resource.Id.superbill_diagnosis_ok_btn);
                    _superbillFragment.diagnosisandprogress_view.Visibility = ViewStates.Visible;
                    _superbillFragment.existingdiagnosis_bodypart_detail_listview.Visibility = ViewStates.Visible;
                    diagnosis_add_btn1.Click -= Diagnosis_add_btn1_Click;
                    diagnosis_add_btn1.Click += Diagnosis_add_btn1_Click;
                    diagnosis_cancel_btn1.Click -= Diagnosis_cancel_btn1_Click;
                    diagnosis_cancel_btn1.Click += Diagnosis_cancel_btn1_Click;
                    dianosis_ok_btn.Click -= Dianosis_ok_btn_Click;
                    dianosis_ok_btn.Click += Dianosis_ok_btn_Click;

                    _superbillFragment._diagnosisandprogresscomment = view.FindViewById<Fab>(Resource.Id.superbill_diagnosisandprogressor_comment_edittext);
                    _superbillFragment._diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.BlueEdit);
                    _superbillFragment._diagnosisandprogresscomment.Click -= Diagnosisandprogresscomment_Click;
                    _superbillFragment._diagnosisandprogresscomment.Click += Diagnosisandprogresscomment_Click;

                    // The comment button shows GreyEdit when ExistingDPOthersComment has text and
                    // BlueEdit when it is null or empty, chosen on the UI thread after BlueEdit
                    // has already been set as the default.
                    _superbillFragment._thisActivity.RunOnUiThread (() =>
                    {
                        if (!string.IsNullOrEmpty(_superbillFragment.ViewModel.ExistingDPOthersComment))
                        {
                            if (_superbillFragment._diagnosisandprogresscomment != null)
                                _superbillFragment._diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.GreyEdit);
                        }
                        else
                        {
                            if (_superbillFragment._diagnosisandprogresscomment != null)
                                _superbillFragment._diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.BlueEdit);
                        }
                    });

                    // SupBIllExistingDiagnosisAndProgress decides this page. When it is null, the
                    // section is loaded in the background. Otherwise
                    // BindExistingDiagnosisAndProgressView binds both lists.
                    if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress == null)
                        Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.ExistingDiagnosisAndProgress);
                        });
                    else
                        _superbillFragment.adapter.BindExistingDiagnosisAndProgressView();
                }
                else if (sections[position].Id == (int)Enumeration.SuperBillSection.Notes)
                {
                    view = LayoutInflater.From(container.Context).Inflate(Resource.Layout.fragment_superbill_notes, container, false);
                    container.AddView(view);

                    // The notes section is loaded every time this page is built, and the load is
                    // not awaited, so the saved-notes check below reads whatever the view model
                    // already holds.
                    Task.Run(async () =>
                    {
                        await _superbillFragment.ViewModel.SectionChanged((int)Enumeration.SuperBillSection.Notes);
                    });

                    view.FindViewById<ScrollView>(Resource.Id.notes_scrollview);
                    _superbillFragment.recButton = view.FindViewById<Button>(Resource.Id.recButton);
                    _superbillFragment.NoteSpeechToTextEditText = view.FindViewById<EditText>(Resource.Id.notesMicInput);
                    // Saved notes are copied into the EditText only when the work state exists and
                    // its Notes is non-empty. Otherwise the EditText keeps the text its layout
                    // gives it.
                    if (_superbillFragment.ViewModel.SupBillWorkState != null && !string.IsNullOrEmpty(_superbillFragment.ViewModel.SupBillWorkState.Notes))
                        _superbillFragment.NoteSpeechToTextEditText.Text = _superbillFragment.ViewModel.SupBillWorkState.Notes;

                    // HasSystemFeature with FeatureMicrophone reports whether the device has a
                    // microphone. Without one, a dialog is shown and RecButton_Click is never
                    // attached, so the record button has no click handler on this page.
                    if (!container.Context.PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureMicrophone))
                    {
                        // The dialog is built on the record button's context. Only after the user
                        // taps OK does the EditText show the no-microphone message and the record
                        // button get disabled.
                        var alert = new AlertDialog.Builder(_superbillFragment.recButton.Context);
                        alert.SetTitle("You don't seem to have a microphone to record with");
                        alert.SetPositiveButton("OK", (sender, e) =>
                        {
                            _superbillFragment.NoteSpeechToTextEditText.Text = "No microphone present";
                            _superbillFragment.recButton.Enabled = false;
                        });
                        alert.Show();
                    }
                    else
                    {
                        _superbillFragment.recButton.Click -= RecButton_Click;
                        _superbillFragment.recButton.Click += RecButton_Click;
                    }
                }
                // For the diagnostic test page, view was assigned inside the UI-thread action. For
                // a section id that matched no branch it is still null.
                return view;
            }
              
            
        }
    }
}
