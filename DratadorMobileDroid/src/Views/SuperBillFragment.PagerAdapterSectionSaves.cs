/*
 * Binds the super bill tab list views and saves each tab's data through the view model's
 * SaveSuperBill, passing the fragment's selectedTab each time. The save methods share one guard:
 * isSaveInProgress stops a second save while one is running, unless isSaveAll is set, and a local
 * saveStarted flag makes sure only the call that raised the guard lowers it. The bind methods
 * build adapters from view model data and attach them inside RunOnUiThread on the context cast to
 * Activity. Notes, dictation and speech-recognition handlers also live here. Caught exceptions go
 * to ViewModel.PostException and are not rethrown, so awaiting callers always complete normally.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Speech;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.IO;
using Java.Util;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Newtonsoft.Json;
using Refractored.Controls;
using Square.Timessquare;
using Syncfusion.SfRadialMenu.Android;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Uri = Android.Net.Uri;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using File = Java.IO.File;
using Path = System.IO.Path;
using StickyList.Headers;
using AlertDialog = Android.App.AlertDialog;
using FragmentTransaction = Android.App.FragmentTransaction;
using TouchEventArgs = Android.Views.View.TouchEventArgs;
using SearchView = Android.Support.V7.Widget.SearchView;
using Dratador.Mobile.Core.Utility.Enumeration;
using Color = Android.Graphics.Color;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Support.V4.App;
using Xamarin.Essentials;
using Android.Support.Design.Widget;
using Android.Animation;
using MvvmCross;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvvmCross.Droid.Support.V4.MvxFragment<SuperBillViewModel>
    {
        #region pagerAdapter

        public partial class SamplePagerAdapter : PagerAdapter
        {
            #region Save Treatment Plan 


            /// <summary>
            /// Rebuilds the planned appointments from the therapy and follow-up spinners and from
            /// the chosen referral providers, then saves the whole SuperBillPlannedAppointments
            /// object.
            /// </summary>
            public async Task SaveTreatmentPlan()
            {
                // Set only when this call takes the guard, so the finally block clears
                // isSaveInProgress only for the save that raised it. A call that is skipped
                // because another save is running leaves that save's flag alone.
                bool saveStarted = false;
                try
                {
                    // Runs when no save is active, or when isSaveAll is set; in the second case it
                    // runs even though the flag is already raised.
                    if(!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        isSaveInProgress = true;                
                        // Creates the container on first use so the later Clear and Add calls have
                        // a target object.
                        if (_superbillFragment.ViewModel.SuperBillPlannedAppointments == null)
                            _superbillFragment.ViewModel.SuperBillPlannedAppointments = new SuperBillPlannedAppointments();

                        var physicalTherapyPlannedAppointment = new SuperBillPlannedAppointment();
                        var followUpAppointment = new SuperBillPlannedAppointment();
                        //Clear the lists before adding
                        if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null && _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments != null)
                            _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments.Clear();

                        // Both lists are cleared before they are filled, so each save replaces the
                        // previous plan instead of appending duplicates on repeated saves.
                        if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null && _superbillFragment.ViewModel.SuperBillPlannedAppointments.SpecialistReferrals != null)
                            _superbillFragment.ViewModel.SuperBillPlannedAppointments.SpecialistReferrals.Clear();

                        // The physical therapy entry is added only when this validation returns
                        // true. The follow-up entry below is added in every case.
                        if (RecommendedTreatmentPlanValidation_Physical_Theorapy())
                        {
                            // "Select" is the spinner placeholder and maps to 0. Otherwise the
                            // first space-separated token of the item text is parsed, so an item
                            // starting with "3 " gives 3. A non-numeric first token makes Convert
                            // throw, which the catch below reports.
                            if (_superbillFragment.PhysicalTherapyXWeeksSelectedItem == "Select")
                                physicalTherapyPlannedAppointment.NumberOfAppointmentsPerWeek = 0;
                            else
                                physicalTherapyPlannedAppointment.NumberOfAppointmentsPerWeek = Convert.ToInt64(_superbillFragment.PhysicalTherapyXWeeksSelectedItem.ToString().Split(' ')[0]);
                            // The week count is parsed from the spinner's current item text, using
                            // the same first-token rule as above.
                            if (_superbillFragment.PhysicalTherapyWeeksSelectedItem == "Select")
                                physicalTherapyPlannedAppointment.NumberOfWeeks = 0;
                            else
                                physicalTherapyPlannedAppointment.NumberOfWeeks = Convert.ToInt32(_superbillFragment.Physical_Therapy_weeks_spinner.SelectedItem.ToString().Split(' ')[0]);

                            physicalTherapyPlannedAppointment.AppointmentTypeId = 9;

                            if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null && _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments != null)
                                _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments.Add(physicalTherapyPlannedAppointment);
                        }


                        // The follow-up counts use the same "Select" to 0 rule and first-token
                        // parsing, read from the follow-up spinners' selected items.
                        if (_superbillFragment.FollowUpXWeeksSelectedItem == "Select")
                            followUpAppointment.NumberOfAppointmentsPerWeek = 0;
                        else
                            followUpAppointment.NumberOfAppointmentsPerWeek = Convert.ToInt64(_superbillFragment.follow_up_x_weeks_spinner.SelectedItem.ToString().Split(' ')[0]);
                        if (_superbillFragment.FollowUpWeeksSelectedItem == "Select")
                            followUpAppointment.NumberOfWeeks = 0;
                        else
                            followUpAppointment.NumberOfWeeks = Convert.ToInt32(_superbillFragment.follow_up_spinner.SelectedItem.ToString().Split(' ')[0]);
                        followUpAppointment.AppointmentTypeId = 1;

                        if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null && _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments != null)
                            _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments.Add(followUpAppointment);

                        // Each providerDictionary entry becomes one referral: the int key chooses
                        // the referral type, and the value supplies the member id and the name.
                        foreach (KeyValuePair<int, SpecialistReferralMember> KeyValue in _superbillFragment.providerDictionary)
                        {
                            SpecialistReferrals specialistReferrals = new SpecialistReferrals();

                            // Maps between two enums by member name. The key is parsed as a
                            // SpecialistType, that member's name is parsed as a
                            // SpecialistSaveType, and the result is converted to int. A
                            // SpecialistType name with no SpecialistSaveType member of the same
                            // name makes Enum.Parse throw, and that aborts the save.
                            specialistReferrals.SpecialistReferralId = Convert.ToInt32(Enum.Parse(typeof(SpecialistSaveType), Enum.Parse(typeof(SpecialistType), KeyValue.Key.ToString()).ToString()));
                            specialistReferrals.MemberId = KeyValue.Value.Id;
                            specialistReferrals.ProviderName = KeyValue.Value.Name;
                            if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null && _superbillFragment.ViewModel.SuperBillPlannedAppointments.SpecialistReferrals != null)
                                _superbillFragment.ViewModel.SuperBillPlannedAppointments.SpecialistReferrals.Add(specialistReferrals);
                        }

                        // The save is awaited while the guard is held, so other non-save-all saves
                        // are skipped until it finishes.
                        if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null)
                            await _superbillFragment.ViewModel.SaveSuperBill(_superbillFragment.ViewModel.SuperBillPlannedAppointments, _superbillFragment.selectedTab);
                        // Clears the flag on the normal path. The finally block covers the
                        // exception path.
                        isSaveInProgress = false;
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure, including the parse errors above, is reported here and not
                    // rethrown.
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }

            #endregion           

            #region DiagnosisTestMethods

            /// <summary>
            /// Flattens grouped body parts into one list for a sectioned adapter. Each group adds a
            /// header-only row, then one row per body part carrying the same header. For example,
            /// group A with two parts and group B with one part give five rows: A, A1, A2, B, B1.
            /// With no groups, nothing is rebuilt and the current adapter stays in place.
            /// </summary>
            public void BindDiagnosisTestView()
            {
                List<CheifComplaintsBodypartsResponse> listDiagnosticTest;
                try
                {
                    if (_superbillFragment.ViewModel.GroupedChiefComplaintBodyParts != null && _superbillFragment.ViewModel.GroupedChiefComplaintBodyParts.Count > 0)
                    {
                        listDiagnosticTest = new List<CheifComplaintsBodypartsResponse>();
                        foreach (var groupedChiefComplaintBodyPart in _superbillFragment.ViewModel.GroupedChiefComplaintBodyParts)
                        {
                            listDiagnosticTest.Add(new CheifComplaintsBodypartsResponse { DiagnosticHeader = groupedChiefComplaintBodyPart.HeaderName });
                            foreach (var chiefComplaints in groupedChiefComplaintBodyPart.ChiefComplaintBodyPartsList)
                            {
                                listDiagnosticTest.Add(new CheifComplaintsBodypartsResponse { ChiefComplaintBodyPart = chiefComplaints, DiagnosticHeader = groupedChiefComplaintBodyPart.HeaderName });
                            }
                        }

                        ((Activity)_context).RunOnUiThread(() =>
                        {
                            // The adapter is stored on the fragment so other code can reach it. It
                            // is attached only if the list view has been inflated.
                            _superbillFragment.diagnostic_adapter = new DiagnosticTestCustomAdapter(_context, _superbillFragment.ViewModel, listDiagnosticTest, _superbillFragment);
                            if (diagnosistest_view != null)
                                diagnosistest_view.Adapter = _superbillFragment.diagnostic_adapter;
                        });
                    }
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }


            // DataBase functions
            public async Task saveDiagnosisTest()
            {
                // Saves the body parts produced by MergeDiagnosis, stamped with the current member
                // id, under the same save guard. Unlike SaveXray, it sets no SupBillDetailsId and
                // does not store the object on the view model.
                bool saveStarted = false;
                try
                {
                    if (!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        isSaveInProgress = true;
                        SuperBillDiagnosisBodyParts superBillDiagnosisBodyParts = new SuperBillDiagnosisBodyParts();

                        // MergeDiagnosis is awaited first. If it throws, SaveSuperBill is never
                        // called and the error is posted.
                        superBillDiagnosisBodyParts.BodyParts = await MergeDiagnosis();

                        superBillDiagnosisBodyParts.CreatedBy = Convert.ToInt64(UserAccount.MemberId);

                        await _superbillFragment.ViewModel.SaveSuperBill(superBillDiagnosisBodyParts, _superbillFragment.selectedTab);

                        isSaveInProgress = false;
                    }
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }
            #endregion

            #region ExistingDiagnosisCodeMethods

            /// <summary>
            /// Rebuilds the existing-diagnosis adapter on the UI thread, then hides the section if
            /// the adapter is empty. RunOnUiThread runs the action at once when it is called on the
            /// UI thread, so from there the count check reads the freshly created adapter.
            /// </summary>
            public void BindExistingDiagnosisCodeView()
            {
                try
                {
                    ((Activity)_context).RunOnUiThread(() =>
                    {
                        _superbillFragment.existingdiagnosis_adapter = new ExistingDiagnosisCodeCustomAdapter(_context, _superbillFragment.ViewModel);
                        if (existingdiagnosis_view != null)
                            existingdiagnosis_view.Adapter = _superbillFragment.existingdiagnosis_adapter;
                    });
                    // Only hides the layout. Nothing in this method makes it visible again if
                    // later data is non-empty.
                    if (_superbillFragment.existingdiagnosis_adapter.Count == 0)
                        exsistingDiaLinearLayout.Visibility = ViewStates.Gone;

                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }

            }

            #endregion

            #region NotesMethods


            /// <summary>
            /// Copies the saved notes into the edit text. It needs both the work state and the edit
            /// text to exist, otherwise it does nothing.
            /// </summary>
            public void LoadExistingNotes()
            {
                try
                {
                    if (_superbillFragment.ViewModel.SupBillWorkState != null && _superbillFragment.NoteSpeechToTextEditText != null)
                        _superbillFragment.NoteSpeechToTextEditText.Text = _superbillFragment.ViewModel.SupBillWorkState.Notes;
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }


            /// <summary>
            /// Trims the edit text into SupBillWorkState.Notes and saves that string. The view
            /// model keeps the trimmed notes even if the save then fails. A null work state or edit
            /// text throws, and the error is posted.
            /// </summary>
            public async Task SaveNotes()
            {
                bool saveStarted = false;
                try
                {
                    if (!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        // The notes are assigned before the guard flag is raised, inside the
                        // branch that the guard allows.
                        _superbillFragment.ViewModel.SupBillWorkState.Notes = _superbillFragment.NoteSpeechToTextEditText.Text.Trim();
                        isSaveInProgress = true;
                        await _superbillFragment.ViewModel.SaveSuperBill(_superbillFragment.ViewModel.SupBillWorkState.Notes, _superbillFragment.selectedTab);
                        isSaveInProgress = false;
                    }

                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }

            /// <summary>
            /// Opens the dictation dialog only when the user holds at least one of the four listed
            /// role ids. Otherwise it shows a toast.
            /// </summary>
            void Transcription_dictate_Click(object sender, EventArgs e)
            {
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(2) || s.RoleId.Equals(34) || s.RoleId.Equals(1) || s.RoleId.Equals(56)).Count() > 0)
                {
                    // Uses the activity's platform FragmentManager, while the comments dialog
                    // below uses the support fragment manager.
                    FragmentTransaction dictationDialogFragmentTransaction = ((Activity)_context).FragmentManager.BeginTransaction();
                    dictationDialogSuperBillFragment = new DictationDialogSuperBillFragment(_superbillFragment.ViewModel);
                    dictationDialogSuperBillFragment.Show(dictationDialogFragmentTransaction, "Dialog Fragment");
                }
                else
                    Toast.MakeText(_context, "Dictation is Not Permitted...!!!", ToastLength.Long).Show();
            }

            /// <summary>
            /// Toggles isRecording. When the toggle makes it true, the method launches the system
            /// speech recognizer for a result with the fragment's VOICE request code, then resets
            /// the flag to false. As a result, each click starts a new recognition and never acts
            /// as a stop button.
            /// </summary>
            private void RecButton_Click(object sender, EventArgs e)
            {
                _superbillFragment.recButton.Text = "  ";
                _superbillFragment.isRecording = !_superbillFragment.isRecording;
                if (_superbillFragment.isRecording)
                {
                    Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                    intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
                    intent.PutExtra(RecognizerIntent.ExtraPrompt, Application.Context.GetString(Resource.String.Speak_now));
                    // The silence lengths and the minimum input length are all requested as 5000
                    // ms.
                    intent.PutExtra(RecognizerIntent.ExtraSpeechInputCompleteSilenceLengthMillis, 5000);
                    intent.PutExtra(RecognizerIntent.ExtraSpeechInputPossiblyCompleteSilenceLengthMillis, 5000);
                    intent.PutExtra(RecognizerIntent.ExtraSpeechInputMinimumLengthMillis, 5000);
                    // Asks for a single result, so only the best match is returned.
                    intent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
                    intent.PutExtra(RecognizerIntent.ExtraLanguage, Java.Util.Locale.Default);

                    ((Activity)_context).StartActivityForResult(intent, _superbillFragment.VOICE);
                    _superbillFragment.isRecording = false;
                }
            }

            #endregion

            #region Diagnosis

            /// <summary>
            /// The progress bar is a static on the fragment, so it may be null; it is shown only
            /// when it exists, on the UI thread.
            /// </summary>
            void ShowProgessBar()
            {
                ((Activity)_context).RunOnUiThread(() =>
                {
                    if (SuperBillFragment.SupebillProgressBar != null)
                        SuperBillFragment.SupebillProgressBar.Show();
                });
            }

            /// <summary>
            /// Dismisses only when the bar exists and is showing, so repeated calls do no harm.
            /// </summary>
            void DismissProgessBar()
            {
                ((Activity)_context).RunOnUiThread(() =>
                {
                    if (SuperBillFragment.SupebillProgressBar != null && SuperBillFragment.SupebillProgressBar.IsShowing)
                        SuperBillFragment.SupebillProgressBar.Dismiss();
                });
            }

            /// <summary>
            /// Posts a short toast, centred horizontally, on the UI thread, so callers may invoke
            /// it from any thread.
            /// </summary>
            void ShowToastMessage(string Message)
            {
                ((Activity)_context).RunOnUiThread(() =>
                {
                    var toast = Toast.MakeText(_context, Message, ToastLength.Short);
                    toast.SetGravity(GravityFlags.CenterHorizontal, 0, 0);
                    toast.Show();
                });
            }

            /// <summary>
            /// Opens the treatment summary comments dialog with the fragment's support
            /// FragmentManager.
            /// </summary>
            void TreatmentSummmaryComments_Click(object sender, EventArgs e)
            {
                Android.Support.V4.App.FragmentManager ft = _superbillFragment.FragmentManager;
                var dialog = new SuperbillCommentsDialogFragment(_superbillFragment);
                dialog.Show(ft, "superbillCommentsDialogFragment");
            }

            /// <summary>
            /// Passes through to the fragment's TextView so adapters can update the selected-count
            /// label without holding the fragment field directly.
            /// </summary>
            public TextView SelectedTreatmentSummaryItemCountText_Ref
            {
                get
                {
                    return _superbillFragment.SelectedTreatmentSummaryItemCountText;
                }
                set
                {
                    _superbillFragment.SelectedTreatmentSummaryItemCountText = value;
                }
            }


            /// <summary>
            /// Builds a Treatment list from every selected surgery and saves it as the visit's
            /// treatment summary. Selected surgeries without a BodyPartId each give one Treatment
            /// built from their own fields. Those with a BodyPartId instead give one Treatment per
            /// existing-diagnosis body part whose surgeries contain the same Id, taking body part
            /// and side from that diagnosis entry. So a surgery matched under two body parts gives
            /// two Treatments, and with no diagnosis list it gives none.
            /// </summary>
            public async Task SaveVisitActivityTreatmentSummary()
            {
                bool saveStarted = false;
                try
                {
                    if (!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        isSaveInProgress = true;
                        TreatmentSummary treatmentSummary = new TreatmentSummary();
                        List<Treatment> treatmentsList = new List<Treatment>();
                        // Groups with null or empty Surgeries are skipped before the items are
                        // walked.
                        _superbillFragment.ViewModel.SelectedGroupedSurgeryLists.Where(s => s.Surgeries != null && s.Surgeries.Count > 0).ToList().ForEach(sl =>
                        {
                            foreach (Surgery item in sl.Surgeries)
                            {
                                if (item.Selected)
                                {
                                    if (item.BodyPartId != null)
                                    {
                                        if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress != null && _superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList != null && _superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Count > 0)
                                        {
                                            _superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.ForEach(e =>
                                            {
                                                if (e.BodyPartSurgeries != null && e.BodyPartSurgeries.Count > 0)
                                                {
                                                    e.BodyPartSurgeries.ForEach(cpt =>
                                                    {
                                                        // Matching is by surgery Id only; GroupId comes from
                                                        // the selected item, and the body part fields come
                                                        // from the diagnosis entry.
                                                        if (cpt.Id == item.Id)
                                                        {
                                                            Treatment treatment = new Treatment();
                                                            // A null Id stays null. Otherwise it is converted to
                                                            // long.
                                                            treatment.SurgeryId = cpt.Id == null ? (long?)null : Convert.ToInt64(cpt.Id);
                                                            treatment.GroupId = item.GroupId;
                                                            treatment.BodyPartId = e.BodyPartId;
                                                            treatment.BodypartSideId = e.BodypartSideId;
                                                            treatmentsList.Add(treatment);
                                                        }
                                                    });
                                                }

                                            });
                                        }
                                    }
                                    else
                                    {
                                        Treatment treatment = new Treatment();
                                        treatment.SurgeryId = item.Id == null ? (long?)null : Convert.ToInt64(item.Id);
                                        treatment.GroupId = item.GroupId;
                                        treatment.BodyPartId = item.BodyPartId;
                                        treatment.BodypartSideId = item.BodypartSideId;
                                        treatmentsList.Add(treatment);
                                    }
                                }

                            }

                        });

                        // A non-empty comment is also stored on the view model and appended as an
                        // extra Treatment with only Comments set.
                        if (!String.IsNullOrEmpty(_superbillFragment.TreatmentSummaryCommentsAdded)) {
                            _superbillFragment.ViewModel.VisitActivitySummaryComment = _superbillFragment.TreatmentSummaryCommentsAdded;
                            Treatment treatment = new Treatment();
                            treatment.Comments = _superbillFragment.TreatmentSummaryCommentsAdded;
                            treatmentsList.Add(treatment);
                        }

                        treatmentSummary.SupBillDetailsId = _superbillFragment._superbillDetailsid;
                        treatmentSummary.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                        treatmentSummary.TreatmentList = treatmentsList;
                        // The summary is stored on the view model before the save, so it holds the
                        // new list even if SaveSuperBill fails.
                        _superbillFragment.ViewModel.TreatmentSummary = treatmentSummary;
                        await _superbillFragment.ViewModel.SaveSuperBill(treatmentSummary, _superbillFragment.selectedTab);
                        isSaveInProgress = false;
                    }
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }


            #endregion

            #region XRay 

            /**
             * Binds x ray ListView Records
             * */
            public void BindXRayListView()
            {
                // All work runs on the UI thread. When XRaySurgeries is null or empty, neither the
                // adapter nor the count label is touched. Otherwise the adapter is rebuilt and the
                // label shows the number of selected surgeries, for example "3 Selected", or is
                // hidden when none are selected.
                try
                {
                    ((Activity)_context).RunOnUiThread(() =>
                    {
                        if (_superbillFragment.ViewModel.XRaySurgeries != null && _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Count > 0)
                        {
                            _superbillFragment.xray_adapter = new XRAYCustomAdapter(_context, this, _superbillFragment, _superbillFragment.ViewModel.XRaySurgeries.Surgeries);
                            if (xray_view != null)
                                xray_view.Adapter = _superbillFragment.xray_adapter;
                        }
                        if (_superbillFragment.ViewModel.XRaySurgeries != null && _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Count > 0)
                        {
                            List<Surgery> selectedSurgeryList = _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Where(s => s.Selected).ToList();
                            if (selectedSurgeryList != null && selectedSurgeryList.Count > 0)
                            {
                                if (_superbillFragment.SelectedXRayItemCountText != null)
                                {
                                    _superbillFragment.SelectedXRayItemCountText.Visibility = ViewStates.Visible;
                                    _superbillFragment.SelectedXRayItemCountText.Text = selectedSurgeryList.Count.ToString() + " Selected";
                                }
                            } else
                            {
                                if (_superbillFragment.SelectedXRayItemCountText != null)
                                {
                                    _superbillFragment.SelectedXRayItemCountText.Visibility = ViewStates.Gone;
                                }
                            }
                        }
                    });
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }

            }


            /// <summary>
            /// Passes through to the fragment's x-ray count label so adapters can update it.
            /// </summary>
            public TextView SelectedXRayItemCountText_Ref
            {
                get
                {
                    return _superbillFragment.SelectedXRayItemCountText;
                }
                set
                {
                    _superbillFragment.SelectedXRayItemCountText = value;
                }
            }

            #endregion

            #region Save XRay

            /**
             * Saving X Ray changes
             * */
            public async Task SaveXray()
            {
                // Saves the MergeDiagnosis body parts with the details id and creator set, and
                // stores them on ViewModel.SuperBillDiagnosisBodyParts before saving. It uses the
                // same guard as the other saves.
                bool saveStarted = false;
                try
                {
                    if (!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        isSaveInProgress = true;
                        SuperBillDiagnosisBodyParts diagnosisBodyParts = new SuperBillDiagnosisBodyParts();
                        diagnosisBodyParts.SupBillDetailsId = _superbillFragment._superbillDetailsid;
                        diagnosisBodyParts.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                        diagnosisBodyParts.BodyParts = await MergeDiagnosis();
                        _superbillFragment.ViewModel.SuperBillDiagnosisBodyParts = diagnosisBodyParts;
                        await _superbillFragment.ViewModel.SaveSuperBill(diagnosisBodyParts, _superbillFragment.selectedTab);
                        isSaveInProgress = false;
                    }
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }
            #endregion

            #region Bind Diagnosis ListView
            //Build Diagnosis List View
            public void BindDiagnosisListView()
            {
                ((Activity)_context).RunOnUiThread(() =>
                {

                    // The icon shows whether a diagnosis comment exists: a non-empty
                    // DiagnosisComment gets the modified icon, otherwise the microphone icon. It
                    // is posted again through the fragment's activity.
                    _superbillFragment._thisActivity.RunOnUiThread(() =>
                    {
                        if (!string.IsNullOrEmpty(_superbillFragment.ViewModel.DiagnosisComment))
                        {
                            if (_superbillFragment.diagnosistextYourText != null)
                                _superbillFragment.diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.modified_dictate_icon);
                        }
                        else
                        {
                            if (_superbillFragment.diagnosistextYourText != null)
                                _superbillFragment.diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.microphone_icon);
                        }
                    });
                    // The adapter is rebuilt on every bind. A positive static
                    // DiagnosisListViewSelectedIndex scrolls to that row once and is then reset to
                    // 0, so later binds start at the top. An index of 0 means there is nothing to
                    // restore.
                    if (_superbillFragment.diagnosis_listView != null)
                    {
                        diagnosisCustomAdapter = new DiagnosisCustomAdapter(_context, _superbillFragment);
                        if (_superbillFragment.diagnosis_listView != null)
                            _superbillFragment.diagnosis_listView.Adapter = diagnosisCustomAdapter;
                        if (SuperBillFragment.DiagnosisListViewSelectedIndex > 0)
                        {
                            _superbillFragment.diagnosis_listView.SetSelection(SuperBillFragment.DiagnosisListViewSelectedIndex);
                            DiagnosisListViewSelectedIndex = 0;
                        }
                    }
                });
            }

            /// <summary>
            /// The sender must be an EditText or null. A null sender does nothing, and a non-null
            /// sender hides the keyboard for its window.
            /// </summary>
            public void HideSoftInputWindow(object sender)
            {
                EditText currentFocus = (EditText)sender;
                if (currentFocus != null)
                {
                    InputMethodManager inputManager = (InputMethodManager)((Activity)_context).GetSystemService(Context.InputMethodService);
                    inputManager.HideSoftInputFromWindow(currentFocus.WindowToken, HideSoftInputFlags.None);
                }
            }
            #endregion

            #region Save Diagnosis

            /// <summary>
            /// Recomputes body parts by side and pushes the diagnoses to the diagnostic test data,
            /// then saves ChiefComplaintBodyParts. The two updates run before the guard check, so
            /// they happen even when another save is active and this save is skipped.
            /// </summary>
            public async Task SaveDiagnosis()
            {
                bool saveStarted = false;
                try
                {
                        await _superbillFragment.ViewModel.UpdatedBodypartsBySide();
                        await _superbillFragment.ViewModel.UpdateDaignosisToDiagnosticTest();
                        if (!isSaveInProgress || isSaveAll)
                        {
                            saveStarted = true;
                            isSaveInProgress = true;
                            await _superbillFragment.ViewModel.SaveSuperBill(_superbillFragment.ViewModel.ChiefComplaintBodyParts, _superbillFragment.selectedTab);
                            isSaveInProgress = false;
                        }
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }
            #endregion
        }

        #endregion
    }
}
