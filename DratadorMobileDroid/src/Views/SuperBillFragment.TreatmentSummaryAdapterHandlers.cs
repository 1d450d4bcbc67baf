/*
 * Toggles the selection of a CPT code row when its header row is tapped in the treatment summary
 * list, then brings the view model's selection lists, the "N Selected" counter and the adapter
 * back in line. The handler reads the clicked row's position and takes that item out of
 * SelectedSurgeryItems. It then toggles the matching new entry in the grouped list for the active
 * tab. For some entries it first asks for confirmation in a dialog. It then keeps only
 * still-selected items, hands them to UpdateSelectedGroupedSurgeryList, updates the counter and
 * rebinds the list; RefreshSelectionAfterConfirm repeats that refresh once a dialog's Yes has been
 * handled.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Square.Timessquare;
using Syncfusion.SfPdfViewer.Android;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Square.Timessquare;
using StickyListHeaders;
using Syncfusion.SfPdfViewer.Android;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.IO;

using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Android;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views.InputMethods;
using Java.Util;
using Square.Timessquare;
using Refractored.Controls;
using Syncfusion.SfPdfViewer.Android;

namespace Dratador.Mobile.Droid.Views
{
	public partial class SuperBillFragment : MvvmCross.Droid.Support.V4.MvxFragment<SuperBillViewModel>
	{
		public partial class TreatmentSummaryCustomAdapter : RecyclerView.Adapter
		{
			/// <summary>
			/// Click handler for a CPT code header row; all three tab branches follow the same
			/// shape: toggle matching entries in the tab's grouped list, filter
			/// SelectedSurgeryItems to selected ones, update the counter, and finally
			/// NotifyDataSetChanged.
			/// </summary>
			void CptCodeHeaderLayout_Click(object sender, EventArgs e)
			{
				try
				{
					// The row's Tag must hold its index into surgeryList; a sender that is not a
					// TableRow gives a null dereference, which the catch below posts to the view
					// model.
					int pos = (int)(sender as TableRow).Tag;
					var surgeryListResponse = surgeryList[pos];
					// Looks up by Id rather than by reference; when nothing matches, null is
					// passed to Remove and nothing is taken out.
					var surgeryAvailable = _superBillFragment.ViewModel.SelectedSurgeryItems.FirstOrDefault(en => en.Id == surgeryListResponse.Surgeries.Id);

					//Remove
					_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryAvailable);

					// The tab decides which grouped list is searched: SelectedGroupedSurgeryLists
					// here, GroupedPreviousSurgeryLists or GroupedAllSurgeryLists below; any other
					// tab value only rebinds the adapter.
					if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.TreatmentRendered)
					{
						// Only groups whose HeaderName equals the clicked item's header and that
						// hold at least one surgery are visited, so an empty or unmatched header
						// changes nothing.
						_viewModel.SelectedGroupedSurgeryLists.Where(s => s.HeaderName.Equals(surgeryListResponse.SurgeryHeader) && s.Surgeries != null && s.Surgeries.Count > 0).ToList().ForEach(sl =>
						{
                            // The appointment-type test does not depend on the group, so every
                            // visited group takes the same path: direct toggle for other types,
                            // confirmation logic for the five listed types.
                            if (_superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)EyAppointmentTypes.Mri &&
                            _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)EyAppointmentTypes.NerveStudies &&
                            _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)EyAppointmentTypes.NeuroDiagnosticStudies &&
							_superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)EyAppointmentTypes.Ultrasound &&
							_superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)EyAppointmentTypes.PhotoSession)
							{
								// Matches on Id, GroupId and IsNew; an entry that is not flagged
								// new is never toggled here.
								var cptCode = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.GroupId.Equals(surgeryListResponse.Surgeries.GroupId) && sg.IsNew.Equals(true));
								if (cptCode != null)
								{
									//Remove
									if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
									{
										// The item is removed and added again below, so it stays
										// in SelectedSurgeryItems even when deselected; the
										// Selected filter after the loop is what drops it.
										_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
									};

									//Choose
									if (!surgeryListResponse.Surgeries.Selected)
									{
										// The new state is the inverse of the clicked item's
										// Selected and is written to the group's matching entry.
										cptCode.Selected = true;
									}
									else
									{
										cptCode.Selected = false;
									}

									//Add choosen cptcode
									_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
								}
							}
							else
							{
								// Only selecting an item can trigger the confirmation dialog;
								// deselecting always toggles directly.
								if (!surgeryListResponse.Surgeries.Selected)
								{
									// Both body part and side must be set for the dialog; if
									// either is null the item is toggled at once in the else
									// branch.
									if (surgeryListResponse.Surgeries.BodyPartId != null && surgeryListResponse.Surgeries.BodypartSideId != null)
									{
										// A separate dialog is built for each matching group, so
										// several groups with the same header give several
										// dialogs.
										AlertDialog.Builder builder = new AlertDialog.Builder(this.acontext);
										var alert = builder.Create();
										alert.SetTitle("Alert");
										// Back and outside taps are disabled, so the dialog closes
										// only through Yes or No.
										alert.SetCancelable(false);
										alert.SetCanceledOnTouchOutside(false);
										alert.SetMessage("Are you sure you want to disassociate the selected CPT Code? If Yes CPT Code added against the bodypart will also be disassociated");
										alert.SetIcon(Resource.Drawable.alert_icon);
										// SetButton is the positive button. Its lambda runs after
										// this handler has returned, outside the surrounding try,
										// so an exception thrown there is not passed to
										// PostException.
										alert.SetButton("Yes", (s, ev) =>
										{
                                            // Unlike the direct path, this lookup compares Id and
                                            // IsNew only, not GroupId.
                                            var cptCode = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
                                            if (cptCode != null)
                                            {
                                                //Remove
                                                if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                                {
                                                    _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                                };

                                                //Choose
                                                if (!surgeryListResponse.Surgeries.Selected)
                                                {
                                                    cptCode.Selected = true;
                                                }
                                                else
                                                {
                                                    cptCode.Selected = false;
                                                }

                                                //Add choosen cptcode
                                                _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                            }
                                            // The refresh after the loop ran when the dialog was
                                            // shown, before this toggle, so the lists, counter and
                                            // adapter are refreshed again here.
                                            RefreshSelectionAfterConfirm();
										});
										// No leaves the selection as it was; the refresh done
										// after the loop already matches that state.
										alert.SetButton2("No", (s, ev) =>
										{
										});
										// Show does not block, so the code after the loop runs at
										// once with this item still unselected.
										alert.Show();
									}
									else
									{
                                        // Path with no body part or side: the toggle happens
                                        // immediately, without a dialog.
                                        var existSurgery = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
										// Called from a click on the UI thread, RunOnUiThread runs
										// its action immediately, so Selected is already set when
										// SelectedSurgeryItems is filtered after the loop.
										if (existSurgery != null)
										{
											//Remove
											if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
											{
												_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
											};

											//Choose
											if (!surgeryListResponse.Surgeries.Selected)
											{
												((Activity)acontext).RunOnUiThread(() =>
												{
													existSurgery.Selected = true;
												});
											}
											else
											{
												((Activity)acontext).RunOnUiThread(() =>
												{
													existSurgery.Selected = false;
												});

											}
											// Re-adding means a deselected item is removed again
											// by the Selected filter below.
											_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
										}
									}
								}
								else 
								{
                                    // Deselecting an already selected item never asks for
                                    // confirmation, even when a body part is set.
                                    var existSurgery = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
									if (existSurgery != null)
									{
										//Remove
										if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
										{
											_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
										};

										//Choose
										if (!surgeryListResponse.Surgeries.Selected)
										{
											((Activity)acontext).RunOnUiThread(() =>
											{
												existSurgery.Selected = true;
											});
										}
										else
										{
											((Activity)acontext).RunOnUiThread(() =>
											{
												existSurgery.Selected = false;
											});
										}
										//Add choosen cptcode
										_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);

                                    }
								}
							}
						});

						// Collects every selected surgery across all groups; Distinct drops
						// repeats of the same item under default equality, so an entry listed in
						// two groups is counted once.
						var _SelectedSurgeryList = _superBillFragment.ViewModel.SelectedGroupedSurgeryLists.SelectMany(s => s.Surgeries).ToList().Where(s => s.Selected).Distinct().ToList();
						// Replaces SelectedSurgeryItems with a new list of only the selected
						// entries, which drops the items that were re-added above after being
						// toggled off.
						_superBillFragment.ViewModel.SelectedSurgeryItems = _superBillFragment.ViewModel.SelectedSurgeryItems.Where(b => b.Selected).ToList();

						// The view model receives the filtered list after the toggles are applied.
						_superBillFragment.ViewModel.UpdateSelectedGroupedSurgeryList(_superBillFragment.ViewModel.SelectedSurgeryItems);
                        
                            // Counter example: if two surgeries remain selected, the label becomes
                            // visible with "2 Selected"; with none it is hidden.
                            if (_SelectedSurgeryList != null)
						{
							var _selectedSurgery = _SelectedSurgeryList.Where(sg => sg.Selected).ToList();
							if (_selectedSurgery != null && _selectedSurgery.Count > 0)
							{
                                // The label is shown only on the TreatmentRendered tab, which the
                                // outer branch has already confirmed here.
                                if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.TreatmentRendered)
                                {
										_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = ViewStates.Visible;
										_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Text = _selectedSurgery.Count + " Selected";
                                }
							}
							else
							{
								// With no selection left the label is removed from the layout
								// instead of showing "0 Selected".
								_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = ViewStates.Gone;
							}
						}


					}
					else if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.PreviousTreatments)
					{
                        
						// Previous-treatments branch: there is no appointment-type test, so body
						// part and side alone decide whether selecting asks for confirmation.
						_viewModel.GroupedPreviousSurgeryLists.Where(s => s.HeaderName.Equals(surgeryListResponse.SurgeryHeader) && s.Surgeries != null && s.Surgeries.Count > 0).ToList().ForEach(sl =>
						{
                            if (!surgeryListResponse.Surgeries.Selected)
							{
								// Same rule as above: both body part and side must be set for the
								// dialog.
								if (surgeryListResponse.Surgeries.BodyPartId != null && surgeryListResponse.Surgeries.BodypartSideId != null)
								{
									AlertDialog.Builder builder = new AlertDialog.Builder(this.acontext);
									var alert = builder.Create();
									alert.SetTitle("Alert");
									alert.SetCancelable(false);
									alert.SetCanceledOnTouchOutside(false);
									alert.SetMessage("Are you sure you want to disassociate the selected CPT Code? If Yes CPT Code added against the bodypart will also be disassociated");
									alert.SetIcon(Resource.Drawable.alert_icon);
									alert.SetButton("Yes", (s, ev) =>
									{
                                        // Looks up the entry in the previous-treatments group;
                                        // GroupId is not compared.
                                        var cptCode = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
                                    
                                        if (cptCode != null)
										{
											//Remove
											if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
											{
												_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
											};

											//Choose
											if (!surgeryListResponse.Surgeries.Selected)
											{
												cptCode.Selected = true;
											}
											else
											{
												cptCode.Selected = false;
											}
											_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
										}
										// The refresh recounts from SelectedGroupedSurgeryLists,
										// not from GroupedPreviousSurgeryLists.
										RefreshSelectionAfterConfirm();
									});
									alert.SetButton2("No", (s, ev) =>
									{
									});
									alert.Show();
								}
								else
								{
									// Direct toggle when body part or side is missing; the action
									// runs inline because this is on the UI thread.
									var existSurgery = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
									if (existSurgery != null)
									{
										//Remove
										if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
										{
											_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
										};

										//Choose
										if (!surgeryListResponse.Surgeries.Selected)
										{
											((Activity)acontext).RunOnUiThread(() =>
											{
												existSurgery.Selected = true;
											});
										}
										else
										{
											((Activity)acontext).RunOnUiThread(() =>
											{
												existSurgery.Selected = false;
											});

										}
										_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
									}
								}
							}
							else
							{
								// Deselecting toggles at once, as in the other tabs.
								var existSurgery = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
								if (existSurgery != null)
								{
									//Remove
									if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
									{
										_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
									};

									//Choose
									if (!surgeryListResponse.Surgeries.Selected)
									{
										((Activity)acontext).RunOnUiThread(() =>
										{
											existSurgery.Selected = true;
										});
									}
									else
									{
										((Activity)acontext).RunOnUiThread(() =>
										{
											existSurgery.Selected = false;
										});
									}
									//Add choosen cptcode
									_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
								}
							}
						});

						// Counts selected entries from the previous-treatments groups, not from
						// SelectedGroupedSurgeryLists as the TreatmentRendered branch does.
						var _SelectedSurgeryList = _superBillFragment.ViewModel.GroupedPreviousSurgeryLists.SelectMany(s => s.Surgeries).ToList().Where(s => s.Selected).Distinct().ToList();
						_superBillFragment.ViewModel.SelectedSurgeryItems = _superBillFragment.ViewModel.SelectedSurgeryItems.Where(b => b.Selected).ToList();

						_superBillFragment.ViewModel.UpdateSelectedGroupedSurgeryList(_superBillFragment.ViewModel.SelectedSurgeryItems);

						// The label is made visible only for the TreatmentRendered tab, so from
						// this tab only the empty case changes it: it is hidden.
						if (_SelectedSurgeryList != null)
						{
							var _selectedSurgery = _SelectedSurgeryList.Where(sg => sg.Selected).ToList();
							if (_selectedSurgery != null && _selectedSurgery.Count > 0)
							{
								if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.TreatmentRendered)
								{
										_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = ViewStates.Visible;
										_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Text = _selectedSurgery.Count + " Selected";
								}
							}
							else
							{
								_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = ViewStates.Gone;
							}
						}
                    }
					else if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.AllOfficeTreatment)
					{
						// All-office branch: same steps as the previous-treatments branch, applied
						// to GroupedAllSurgeryLists.
						_viewModel.GroupedAllSurgeryLists.Where(s => s.HeaderName.Equals(surgeryListResponse.SurgeryHeader) && s.Surgeries != null && s.Surgeries.Count > 0).ToList().ForEach(sl =>
						{
							if (!surgeryListResponse.Surgeries.Selected)
							{
								// Selecting an entry with both body part and side set waits for
								// the dialog; otherwise it is toggled directly.
								if (surgeryListResponse.Surgeries.BodyPartId != null && surgeryListResponse.Surgeries.BodypartSideId != null)
								{

									AlertDialog.Builder builder = new AlertDialog.Builder(this.acontext);
									var alert = builder.Create();
									alert.SetTitle("Alert");
									alert.SetCancelable(false);
									alert.SetCanceledOnTouchOutside(false);
									alert.SetMessage("Are you sure you want to disassociate the selected CPT Code? If Yes CPT Code added against the bodypart will also be disassociated");
									alert.SetIcon(Resource.Drawable.alert_icon);
									alert.SetButton("Yes", (s, ev) =>
									{
										var cptCode = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
										if (cptCode != null)
										{
											//Remove
											if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
											{
												_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
											};

											//Choose
											if (!surgeryListResponse.Surgeries.Selected)
											{
												cptCode.Selected = true;
											}
											else
											{
												cptCode.Selected = false;
											}
											_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
										}
										// Recounts from SelectedGroupedSurgeryLists, whichever tab
										// opened the dialog.
										RefreshSelectionAfterConfirm();
									});
									alert.SetButton2("No", (s, ev) =>
									{
									});
									alert.Show();
								}
								else
								{
									var existSurgery = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
									if (existSurgery != null)
									{
										//Remove
										if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
										{
											_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
										};

										//Choose
										if (!surgeryListResponse.Surgeries.Selected)
										{
											((Activity)acontext).RunOnUiThread(() =>
											{
												existSurgery.Selected = true;
											});
										}
										else
										{
											((Activity)acontext).RunOnUiThread(() =>
											{
												existSurgery.Selected = false;
											});

										}
										_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
									}
								}
							}
							else
							{
								// Deselecting toggles at once; if no new entry matches the Id,
								// nothing changes for this group.
								var existSurgery = sl.Surgeries.FirstOrDefault(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true));
								if (existSurgery != null)
								{
									//Remove
									if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
									{
										_superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
									};

									//Choose
									if (!surgeryListResponse.Surgeries.Selected)
									{
										((Activity)acontext).RunOnUiThread(() =>
										{
											existSurgery.Selected = true;
										});
									}
									else
									{
										((Activity)acontext).RunOnUiThread(() =>
										{
											existSurgery.Selected = false;
										});
									}
									//Add choosen cptcode
									_superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
								}
							}
						});

						// Counts selected entries from the all-office groups for this tab's
						// counter.
						var _SelectedSurgeryList = _superBillFragment.ViewModel.GroupedAllSurgeryLists.SelectMany(s => s.Surgeries).ToList().Where(s => s.Selected).Distinct().ToList();
						_superBillFragment.ViewModel.SelectedSurgeryItems = _superBillFragment.ViewModel.SelectedSurgeryItems.Where(b => b.Selected).ToList();

						_superBillFragment.ViewModel.UpdateSelectedGroupedSurgeryList(_superBillFragment.ViewModel.SelectedSurgeryItems);

						// As in the other branches, the label is hidden when nothing is selected,
						// and shown only for the TreatmentRendered tab.
						if (_SelectedSurgeryList != null)
						{
							var _selectedSurgery = _SelectedSurgeryList.Where(sg => sg.Selected).ToList();
							if (_selectedSurgery != null && _selectedSurgery.Count > 0)
							{
								if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.TreatmentRendered)
								{
										_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = ViewStates.Visible;
										_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Text = _selectedSurgery.Count + " Selected";
								}
							}
							else
							{
								_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = ViewStates.Gone;
							}
						}
					}
					// Rebinds every row on every path, including before a pending dialog is
					// answered.
					_superBillFragment.treatmentsummary_adapter.NotifyDataSetChanged();
                }
				catch (System.Exception ex)
				{
					// Errors raised synchronously in the handler go to the view model instead of
					// crashing the app.
					_superBillFragment.ViewModel.PostException(ex);
				}
			}

			/// <summary>
			/// Runs after Yes is tapped in a confirmation dialog and repeats the end-of-handler
			/// refresh. It always counts from SelectedGroupedSurgeryLists, whichever tab showed the
			/// dialog.
			/// </summary>
			private void RefreshSelectionAfterConfirm()
			{
				// Distinct keeps each selected entry once across groups before the count is taken.
				var _SelectedSurgeryList = _superBillFragment.ViewModel.SelectedGroupedSurgeryLists.SelectMany(g => g.Surgeries).Where(g => g.Selected).Distinct().ToList();
				// Filtering drops entries the dialog's toggle just deselected; those that became
				// selected stay.
				_superBillFragment.ViewModel.SelectedSurgeryItems = _superBillFragment.ViewModel.SelectedSurgeryItems.Where(b => b.Selected).ToList();
				_superBillFragment.ViewModel.UpdateSelectedGroupedSurgeryList(_superBillFragment.ViewModel.SelectedSurgeryItems);
				// As in the handler, the counter is touched only on the TreatmentRendered tab.
				if (_superBillFragment.VisitTreatmentSummaryTab == (int)H_Enums.VisitTreatmentSummaryTab.TreatmentRendered)
				{
					// Visibility follows the count: three selected show "3 Selected", zero hides
					// the label, though its text is still set to "0 Selected".
					_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Visibility = _SelectedSurgeryList.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
					_samplePagerAdapter.SelectedTreatmentSummaryItemCountText_Ref.Text = _SelectedSurgeryList.Count + " Selected";
				}
				// Rebinds the rows so the toggled entry shows its new state.
				_superBillFragment.treatmentsummary_adapter.NotifyDataSetChanged();
			}
		}
	}
}
