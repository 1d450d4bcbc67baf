/*
 * Holds the row event handlers of the diagnosis adapter and the start of a diagnostic test
 * adapter, both working on the shared SuperBillViewModel through the owning fragment. A side
 * switch changes that side's IsActive flag, restyles the switch on the UI thread and refreshes the
 * row's summary text. Unless the appointment type id is 6, it then keeps the
 * diagnosis-and-progress list in step with the side. The code click saves the row position and
 * opens a dialog. FilterSelected closes that dialog and rebinds the list.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using Dratador.Mobile.Core.ViewModels;
using Android.Support.V7.App;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model.Superbill;
using Android.Widget;
using Android;
using Android.Content;
using Xamarin.Essentials;
using System.Collections.Generic;
using Newtonsoft.Json;
using Android.Content.PM;
using Android.Support.V4.Content;
using static Android.Provider.ContactsContract;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Provider;
using Android.Database;
using Android.Util;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Telephony;
using Debug = System.Diagnostics.Debug;
using Dratador.Mobile.Core.Model;
using Java.Lang.Ref;
using Java.Lang;
using static Android.Widget.AdapterView;
using Android.Support.V7.Widget;
using Android.Text;
using System.Linq;

namespace Dratador.Mobile.Droid.Views
{
	public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
	{
		public partial class DiagnosisCustomAdapter : BaseAdapter
		{
			/// <summary>
			/// The switch's own text is used as the side name, so the label must equal a Name in
			/// ChiefComplaintBodyPartSidesList or nothing changes.
			/// </summary>
			private void Ch_left_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e, ChiefComplaintBodyPart BodyPart, TextView selectedtextBodyParts)
			{
				var cb = sender as Switch;
				// The view model's body part is found by Id, so the flag is set on the list the
				// view model uses, not on the row's copy.
				var bpSelect = _superBillFragment.ViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(s => s.Id.Equals(BodyPart.Id)).FirstOrDefault();
				if (bpSelect != null)
				{
					var bpSide = bpSelect.ChiefComplaintBodyPartSidesList.Where(c => c.Name.Equals(cb.Text)).FirstOrDefault();
					if (bpSide != null)
					{
						// IsActive is set before the UI-thread lambda is queued, and the lambda
						// reads it later to pick bold or normal text.
						bpSide.IsActive = e.IsChecked;
						((Android.App.Activity)acontext).RunOnUiThread(() =>
						{
							if (bpSide.IsActive)
							{
								(cb).SetTypeface(Android.Graphics.Typeface.Default, TypefaceStyle.Bold);
							}
							else
							{
								(cb).SetTypeface(Android.Graphics.Typeface.Default, TypefaceStyle.Normal);
							}
						});
						// Refreshes the TextView that was passed in from the row with the sides of
						// this body part.
						DisplaySeletedBodyParts(bpSelect, selectedtextBodyParts);
					}
				}

				// For appointment type id 6 only the side flag and summary text change, and no
				// diagnosis entries are touched.
				if (_superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 6)
				{
					if (_superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress != null &&
					_superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList != null &&
					_superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Count > 0)
					{
						// Only a body part expanded through Simple_switch_CheckedChange, which
						// sets IsSelected, is synced here.
						var cbp = _superBillFragment.ViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(c => c.IsSelected.Equals(true) && c.Id.Equals(BodyPart.Id)).FirstOrDefault();
						if (cbp != null)
						{
							var bpSide = cbp.ChiefComplaintBodyPartSidesList.Where(c => c.Name.Equals(cb.Text)).FirstOrDefault();

							if (bpSide.IsActive)
							{
								// Entries are matched on both body part id and side id, so this
								// branch adds at most one entry per side.
								var diagAndProgress = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(c => c.BodyPartId == cbp.Id && c.BodypartSideId == bpSide.Id).FirstOrDefault();
								if (diagAndProgress != null)
								{
									diagAndProgress.BodypartSideId = bpSide.Id;
									diagAndProgress.BodypartSideName = bpSide.Name;
								}
								else
								{
									// IsNewlyAdded marks entries made here, so switching the side
									// off later can take them out again.
									_superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Add(new SupBIllExistingDiagnosisAndProgress()
									{
										BodyPartId = cbp.Id,
										BodyPartName = cbp.Name,
										BodypartSideId = bpSide.Id,
										BodypartSideName = bpSide.Name,
										IsNewlyAdded = true
									});
								}
							}
							else
							{
								List<SupBIllExistingDiagnosisAndProgress> supBIllExistingDiagnosisAndProgresses = new List<SupBIllExistingDiagnosisAndProgress>();
								// Only a newly added entry is removed, and only the first match,
								// so entries loaded with the existing list stay when their side is
								// switched off.
								SupBIllExistingDiagnosisAndProgress supBIllExisting = _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(c => c.BodyPartId == cbp.Id && c.BodypartSideId == bpSide.Id && c.IsNewlyAdded.Equals(true)).FirstOrDefault();
								if (supBIllExisting != null)
								{
									supBIllExistingDiagnosisAndProgresses.Add(supBIllExisting);
								}
								if (supBIllExistingDiagnosisAndProgresses.Count > 0)
								{
									supBIllExistingDiagnosisAndProgresses.ForEach(r => _superBillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Remove(r));
								}
							}
						}
					}
					else
					{
						// With no existing entries, only switching a side on acts, and the view
						// model builds entries for the whole body part.
						if (e.IsChecked)
						{
							var cbp = _superBillFragment.ViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(c => c.IsSelected.Equals(true) && c.Id.Equals(BodyPart.Id)).FirstOrDefault();
							if (cbp != null)
							{
								_superBillFragment.ViewModel.UpdateDiagnosisAndProgressFromDiagnosis(cbp);
							}
						}
					}
				}

			}

			/// <summary>
			/// The row position goes into a static field on the fragment before the dialog opens,
			/// and the dialog receives this adapter and the body part id.
			/// </summary>
			private void Diagnosis_code_Click(object sender, EventArgs e, int BodyPartId, int position)
			{
				SuperBillFragment.DiagnosisListViewSelectedIndex = position;
				FragmentManager transaction = ((AppCompatActivity)acontext).SupportFragmentManager;
				// The dialog is kept on the fragment so that FilterSelected can dismiss it.
				_superBillFragment.diagnosisDialogFragment = new DiagnosisDialogFragment(_superBillFragment.ViewModel, this, BodyPartId);
				_superBillFragment.diagnosisDialogFragment.Show(transaction, "Dialog Fragment");
			}

			/// <summary>
			/// The layout's current visibility, not the switch state, decides whether to expand or
			/// collapse, and IsSelected follows it.
			/// </summary>
			private void Simple_switch_CheckedChange(object sender, EventArgs e, LinearLayout linearLayout, ChiefComplaintBodyPart BodyPart, ImageView diagnosis_arrowicon)
			{
				var bp = _superBillFragment.ViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(s => s.Id.Equals(BodyPart.Id)).FirstOrDefault();
				if (linearLayout.Visibility == ViewStates.Gone)
				{
					if (bp != null)
					{
						// Drawable constant states show which arrow is on screen. For example, a
						// Gone layout showing back_arrow switches to next_arrow, sets IsSelected
						// and becomes visible.
						if (diagnosis_arrowicon.Background.GetConstantState() == acontext.GetDrawable(Resource.Drawable.back_arrow).GetConstantState())
						{
							diagnosis_arrowicon.SetBackgroundResource(Resource.Drawable.next_arrow);
						}
						else
						{
							diagnosis_arrowicon.SetBackgroundResource(Resource.Drawable.back_arrow);
						}
						bp.IsSelected = true;
						linearLayout.Visibility = ViewStates.Visible;
					}
				}
				else
				{
					// Clearing IsSelected keeps the collapsed body part out of the selected-only
					// lookups in Ch_left_CheckedChange.
					bp.IsSelected = false;
					linearLayout.Visibility = ViewStates.Gone;
					if (diagnosis_arrowicon.Background.GetConstantState() == acontext.GetDrawable(Resource.Drawable.back_arrow).GetConstantState())
					{
						diagnosis_arrowicon.SetBackgroundResource(Resource.Drawable.next_arrow);
					}
					else
					{
						diagnosis_arrowicon.SetBackgroundResource(Resource.Drawable.back_arrow);
					}
				}
			}

			/// <summary>
			/// The dismiss is queued on the UI thread, while the rebind runs at once on the calling
			/// thread.
			/// </summary>
			public void FilterSelected(List<ProblemMaster> diagnosisCodeList)
			{
				_superBillFragment._thisActivity.RunOnUiThread(() =>
				{
					_superBillFragment.diagnosisDialogFragment.Dismiss();
				});

				_superBillFragment.adapter.BindDiagnosisListView();
			}

			public void HideSoftInputWindow(object sender)
			{
				// The sender must be an EditText, because its window token is what the keyboard is
				// hidden from.
				EditText _edittext = (EditText)sender;
				if (_edittext != null)
				{
					InputMethodManager manager = (InputMethodManager)acontext.GetSystemService(Context.InputMethodService);
					manager.HideSoftInputFromWindow(_edittext.WindowToken, 0);
				}
			}
		}

		public partial class DiagnosticTestCustomAdapter : BaseAdapter
		{
			private SuperBillViewModel _viewModel;
			readonly LayoutInflater inflater;
			private Context acontext;
			private List<CheifComplaintsBodypartsResponse> diagnostictestList;
			private SuperBillFragment _superBillFragment;
			private Dictionary<int, string> diagnosis_statusField;

			/// <summary>
			/// Caches the inflater and context and holds the caller's list by reference, so later
			/// changes to that list show up in Count.
			/// </summary>
			public DiagnosticTestCustomAdapter(Context context, SuperBillViewModel viewModel, List<CheifComplaintsBodypartsResponse> listDiagnosticTest, SuperBillFragment superBillFragment)
			{
				inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
				_viewModel = viewModel;
				acontext = context;
				diagnostictestList = listDiagnosticTest;
				_superBillFragment = superBillFragment;

				// Maps status ids to the labels shown. Id 0 gives the Select prompt.
				diagnosis_statusField = new Dictionary<int, string>();
				diagnosis_statusField.Add(0, "Select");
				diagnosis_statusField.Add(32, "Requested");
				diagnosis_statusField.Add(9, "Completed");
				diagnosis_statusField.Add(18, "Cancelled");

			}
			public override int Count
			{
				get
				{
					// A null list reports zero rows, so the list view shows as empty.
					if (diagnostictestList != null)
					{
						return Convert.ToInt32(diagnostictestList.Count());
					}
					else
						return 0;

				}
			}
			public override long GetItemId(int position)
			{
				// Row ids are just positions, so they change when rows shift.
				return position;
			}
			public override Java.Lang.Object GetItem(int position)
			{
				// Returns the position and not the row's data, so callers index the list
				// themselves.
				return position;
			}
		}
	}
}
