using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Droid.Views
{
	/// <summary>
	/// The fragment's own helpers: the tab, section and appointment-type numbers its adapters test, the header
	/// names of the treatment summary, page navigation and the diagnostic test row handlers.
	/// </summary>
	public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
	{
		public static class H_Enums
		{
			/// <summary>The treatment summary's three lists (VisitTreatmentSummaryTab 1, 2, 3).</summary>
			public enum VisitTreatmentSummaryTab { TreatmentRendered = 1, PreviousTreatments = 2, AllOfficeTreatment = 3 }
		}
		public enum VistTreatmentSummaryTabs { SelectedCPTCodesTab = H_Enums.VisitTreatmentSummaryTab.TreatmentRendered }
		public enum VisitTreatmenSummaryCPTCodes { SelectedCPTCodes = H_Enums.VisitTreatmentSummaryTab.TreatmentRendered }

		/// <summary>Section ids (SuperBillingSectionList) of the treatment summary and x-ray tabs.</summary>
		public enum SuperbillSections { Treatment_Summary = SuperBillingSectionList.VisitActivityTreatmentSummary, XRaysMRISurgeries = SuperBillingSectionList.XRay }
		public enum SuperbillTabs { ReComanded = SuperBillingSectionList.VisitActivityTreatmentSummary, XRayCode = SuperBillingSectionList.XRay }

		public static class TwPHPHelperEnums
		{
			/// <summary>Initial and follow-up exams whose work status is checked against the disability of diagnosis and progress.</summary>
			public enum AppointmentTypes
			{
				InitialExamGpPsych = Core.Utility.Enumeration.AppointmentTypes.Initial_Evaluation,
				InitialExamGpFp = Core.Utility.Enumeration.AppointmentTypes.Initial_Evaluation,
				FollowupExamGpPsych = Core.Utility.Enumeration.AppointmentTypes.Follow_Up_Visit,
				FollowupExamGPSpec = Core.Utility.Enumeration.AppointmentTypes.Follow_Up_Visit,
				FollowupExamGpFP = Core.Utility.Enumeration.AppointmentTypes.Follow_Up_Visit
			}
		}

		/// <summary>Study visits whose CPT codes are not toggled; PhotoSession has no appointment type here (-1 matches none).</summary>
		public enum EyAppointmentTypes
		{
			Mri = AppointmentTypes.MRI,
			NerveStudies = AppointmentTypes.Upper_NCV,
			NeuroDiagnosticStudies = AppointmentTypes.Upper_EMG,
			Ultrasound = AppointmentTypes.Diagnostic_Ultrasound,
			PhotoSession = -1
		}

		/// <summary>
		/// Visit kinds the treatment summary rows test. Those AppointmentTypes knows take its numbers; the rest
		/// have no appointment type here and take negative numbers, which match none.
		/// </summary>
		public enum AppointmentType
		{
			TeleMedicineInitialConsult = AppointmentTypes.Telemedicine_Initial_Evaluation,
			TeleMedicineStandardConsult = Core.Utility.Enumeration.AppointmentType.GenericTelehealth,
			TeleMedicineFollowupConsult = AppointmentTypes.Telemedicine_Follow_Up,
			TeleMedicineFollowUpVisit = AppointmentTypes.Telemedicine_Post_Op_Follow_Up,
			ProcedureVisit = AppointmentTypes.In_Office_Procedure,
			PreOpFollowUpVisit = AppointmentTypes.Surgery_Consultation,
			GroupAppointment = -1,
			SelfOwnedInitialConsult = -2,
			SelfOwnedStandardConsult = -3,
			PROMotionConsult = -4,
			SelfBivalentConsult = -5
		}

		/// <summary>Treatment summary group headers (as sent) and the titles shown for them.</summary>
		public static class CommonConstant
		{
			public const string CHIEF_COMPLAINT = "CHIEF COMPLAINT", CHIEF_COMPLAINT_DISPLAY = "Chief Complaint";
			public const string XRAY_STATUS = "XRAY STATUS", XRAY_STATUS_DISPLAY = "X-Ray Status";
			public const string PROGRESS_STATUS = "PROGRESS STATUS", PROGRESSION_STATUS_DISPLAY = "Progression Status";
			public const string DIAGNOSIS_STATUS = "DIAGNOSIS STATUS", DIAGNOSIS_STATUS_DISPLAY = "Diagnosis Status";
			public const string PREAUTH_STATUS = "PREAUTH STATUS", PREAUTH_STATUS_DISPLAY = "Pre-Authorization Status";
			public const string POST_OP_STATUS = "POST OP STATUS", POST_OP_STATUS_DISPLAY = "Post-Op Status";
		}

		/// <summary>Moves to the next or previous tab: the current section is saved first (OnTabChangedAsync).</summary>
		public Task NextPage() => OnTabChangedAsync(selectedTab + 1);
		public Task BackPage() => OnTabChangedAsync(selectedTab - 1);

		/// <summary>Saves the current section, selects nextTab and then updates the screen on the UI thread.</summary>
		public async Task OnTabChangedToDoAsync(int nextTab, Action updateView)
		{
			await this.SaveSuperBillSection(false);
			selectedTab = nextTab;
			_thisActivity.RunOnUiThread(updateView);
		}

		public partial class DiagnosticTestCustomAdapter
		{
			/// <summary>The body part as the view model groups it under the row's diagnostic test, else the row's own.</summary>
			ChiefComplaintBodyPart GroupedBodyPart(CheifComplaintsBodypartsResponse row)
			{
				var group = _viewModel.GroupedChiefComplaintBodyParts?.FirstOrDefault(g => g.HeaderName.Equals(row.DiagnosticHeader));
				var categoryId = _viewModel.DiagnosticTestHeader?.FirstOrDefault(dt => dt.Name.Equals(row.DiagnosticHeader))?.Id;
				return group?.ChiefComplaintBodyPartsList.FirstOrDefault(s => s.Id.Equals(row.ChiefComplaintBodyPart.Id)
					&& s.DiagnosticTestCategoryId == categoryId && s.IsNew.Equals(true)) ?? row.ChiefComplaintBodyPart;
			}

			/// <summary>The active sides of a body part, comma separated.</summary>
			string DisplayDiagnosisTestSeletedBodyParts(ChiefComplaintBodyPart bpObj)
				=> string.Join(",", bpObj.ChiefComplaintBodyPartSidesList.Where(s => s.IsActive).Select(s => s.Name));

			/// <summary>A side switch of a diagnostic test row: marks the side active or not and shows the active sides.</summary>
			void DT_left_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e, CheifComplaintsBodypartsResponse row, TextView selectedSides, Switch sideSwitch)
			{
				try
				{
					var bodyPart = GroupedBodyPart(row);
					foreach (var bp in new[] { bodyPart, row.ChiefComplaintBodyPart }.Distinct())
					{
						var side = bp.ChiefComplaintBodyPartSidesList.FirstOrDefault(s => s.Name.Equals(sideSwitch.Text));
						if (side != null)
							side.IsActive = e.IsChecked;
					}
					sideSwitch.SetTypeface(Typeface.Default, e.IsChecked ? TypefaceStyle.Bold : TypefaceStyle.Normal);
					selectedSides.Text = DisplayDiagnosisTestSeletedBodyParts(bodyPart);
				}
				catch (Exception ex)
				{
					_superBillFragment.ViewModel.PostException(ex);
				}
			}

			/// <summary>Opens or closes a diagnostic test row: the body part is selected while its sides show.</summary>
			void DaignosticTextView_Click(object sender, EventArgs e, LinearLayout sidesLayout, CheifComplaintsBodypartsResponse row, ImageView arrow, View itemView)
			{
				try
				{
					var bodyPart = GroupedBodyPart(row);
					bodyPart.IsSelected = row.ChiefComplaintBodyPart.IsSelected = sidesLayout.Visibility == ViewStates.Gone;
					sidesLayout.Visibility = itemView.Visibility = bodyPart.IsSelected ? ViewStates.Visible : ViewStates.Gone;
					arrow.SetBackgroundResource(bodyPart.IsSelected ? Resource.Drawable.DiagnosticCollapseArrow : Resource.Drawable.DiagnosticExpandArrow);
				}
				catch (Exception ex)
				{
					_superBillFragment.ViewModel.PostException(ex);
				}
			}
		}
	}
}
