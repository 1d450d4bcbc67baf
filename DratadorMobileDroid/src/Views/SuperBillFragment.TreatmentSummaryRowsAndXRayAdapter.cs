/*
 * Binds the superbill's treatment-summary rows and toggles line-item selection when a row is
 * tapped; a second adapter exposes a list of X-ray Surgery items. OnBindViewHolder reads the row
 * at the given position from surgeryList. A header row gets a title and, for some appointment
 * types, a visible "set state" button. An item row gets an indented, check-marked name and a
 * price. Each bind installs a fresh click handler. On a tap, the handler finds the view model's
 * grouped lists whose HeaderName matches the row's header, flips the Selected flag of the matching
 * new surgery, and re-adds the row's surgery to ViewModel.SelectedSurgeryItems. For some
 * appointment types it first asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Syncfusion.SfPdfViewer.Android;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Helpers;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        public partial class TreatmentSummaryCustomAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
        {

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // The holder is cast with "as", so the method relies on the adapter only creating
                // SuperBillTreatmentSummaryViewHolder instances; any other holder type would make
                // vh null.
                var vh = holder as SuperBillTreatmentSummaryViewHolder;
                var surgeryListResponse = surgeryList[position];

                // Holders are recycled, so the button is hidden at the start of every bind.
                // Otherwise a row could inherit a button left visible by the row it showed before;
                // the header branches below turn it back on only where needed.
                vh.setStateButton.Visibility = ViewStates.Gone;
                vh.setStateButton.Visibility = ViewStates.Gone;

                // Header rows carry a SurgeryHeader key rather than a Surgeries item. Each known
                // key maps to a display title, and every header hides the price column.
                if (surgeryListResponse.IsHeader)
                {
                    // Name and price are made visible first because a recycled view may have had
                    // them hidden; each header case then hides the price again.
                    vh.displayName.Visibility = ViewStates.Visible;
                    vh.cptPrice.Visibility = ViewStates.Visible;
                    vh.setStateButton.Visibility = ViewStates.Gone;

                    // For the chief complaint header, the button text and alignment are set, but
                    // the button stays hidden from the earlier reset, because no appointment type
                    // turns it on here.
                    if (surgeryListResponse.SurgeryHeader == CommonConstant.CHIEF_COMPLAINT)
                    {
                        vh.displayName.Text = CommonConstant.CHIEF_COMPLAINT_DISPLAY;
                        vh.cptPrice.Visibility = ViewStates.Gone;
                        vh.setStateButton.Text = Android.Text.Html.FromHtml("<font color ='#ffffffff'><u>" + "Set Diagnosis" + "</u></font>").ToString();
                        vh.setStateButton.TextAlignment = Android.Views.TextAlignment.ViewEnd;
                    }
                    else if (surgeryListResponse.SurgeryHeader == CommonConstant.XRAY_STATUS)
                    {
                        vh.displayName.Text = CommonConstant.XRAY_STATUS_DISPLAY;
                        vh.cptPrice.Visibility = ViewStates.Gone;

                        // Example: a TeleMedicineInitialConsult appointment shows the button on
                        // this header, while a TeleMedicineFollowupConsult leaves it hidden.
                        if (appointmentType == AppointmentType.TeleMedicineInitialConsult || appointmentType == AppointmentType.TeleMedicineStandardConsult)
                        {
                            vh.setStateButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else if (surgeryListResponse.SurgeryHeader == CommonConstant.PROGRESS_STATUS)
                    {
                        vh.displayName.Text = CommonConstant.PROGRESSION_STATUS_DISPLAY;
                        vh.cptPrice.Visibility = ViewStates.Gone;
                        vh.setStateButton.Text = Android.Text.Html.FromHtml("<font color ='#ffffffff'><u>" + "Set Progress" + "</u></font>").ToString();
                        vh.setStateButton.TextAlignment = Android.Views.TextAlignment.ViewEnd;

                        if (appointmentType == AppointmentType.TeleMedicineFollowupConsult || appointmentType == AppointmentType.TeleMedicineFollowUpVisit)
                        {
                            vh.setStateButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else if (surgeryListResponse.SurgeryHeader == CommonConstant.DIAGNOSIS_STATUS)
                    {
                        vh.displayName.Text = CommonConstant.DIAGNOSIS_STATUS_DISPLAY;
                        vh.cptPrice.Visibility = ViewStates.Gone;
                        vh.setStateButton.Text = Android.Text.Html.FromHtml("<font color ='#ffffffff'><u>" + "Set Diagnosis" + "</u></font>").ToString();
                        vh.setStateButton.TextAlignment = Android.Views.TextAlignment.ViewEnd;
                        if (appointmentType == AppointmentType.TeleMedicineFollowupConsult || appointmentType == AppointmentType.TeleMedicineFollowUpVisit)
                        {
                            vh.setStateButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else if (surgeryListResponse.SurgeryHeader == CommonConstant.PREAUTH_STATUS)
                    {
                        vh.displayName.Text = CommonConstant.PREAUTH_STATUS_DISPLAY;
                        vh.cptPrice.Visibility = ViewStates.Gone;

                        if (appointmentType == AppointmentType.ProcedureVisit ||
                            appointmentType == AppointmentType.TeleMedicineFollowupConsult ||
                            appointmentType == AppointmentType.TeleMedicineFollowUpVisit)
                        {
                            vh.setStateButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else if (surgeryListResponse.SurgeryHeader == CommonConstant.POST_OP_STATUS)
                    {
                        vh.displayName.Text = CommonConstant.POST_OP_STATUS_DISPLAY;
                        vh.cptPrice.Visibility = ViewStates.Gone;

                        if (appointmentType == AppointmentType.ProcedureVisit)
                        {
                            vh.setStateButton.Visibility = ViewStates.Visible;
                        }

                        else if (appointmentType == AppointmentType.PreOpFollowUpVisit)
                        {
                            vh.setStateButton.Visibility = ViewStates.Visible;
                        }
                    }
                }
                else
                {
                    // Sub line items are indented further, with a left padding of 30 instead of
                    // 10. SetPadding takes raw pixels, so the visible indent varies with screen
                    // density.
                    if (surgeryListResponse.Surgeries.IsSubLineItem)
                    {
                        vh.displayName.SetPadding(30, 10, 0, 10);
                    }
                    else
                    {
                        vh.displayName.SetPadding(10, 10, 0, 10);
                    }

                    // These are re-shown because the same holder may last have been bound as a
                    // header, where the price was hidden.
                    vh.displayName.Visibility = ViewStates.Visible;
                    vh.cptPrice.Visibility = ViewStates.Visible;

                    // The check state and check drawable are refreshed only for items whose
                    // VssLineItemType is null. For other items, this bind leaves both as they were
                    // on the view.
                    if (surgeryListResponse.Surgeries.VssLineItemType == null)
                    {
                        vh.displayName.Checked = surgeryListResponse.Surgeries.Selected;

                        // A selected item gets the red check drawable and an unselected one the
                        // grey, so the drawable always matches the Checked value just assigned.
                        if (surgeryListResponse.Surgeries.Selected)
                        {
                            vh.displayName.SetCheckMarkDrawable(Resource.Drawable.cbdrsred);
                        }
                        else
                        {
                            vh.displayName.SetCheckMarkDrawable(Resource.Drawable.cbdrsgrey);
                        }
                    }

                    vh.displayName.Text = surgeryListResponse.Surgeries.Name;
                    // The price is the "$" prefix followed by Cost's default string form; no
                    // further currency formatting is applied.
                    vh.cptPrice.Text = "$" + surgeryListResponse.Surgeries.Cost.ToString();
                }

                // The previous handler is detached before a new one is created. Without this, a
                // recycled holder would collect one handler per bind, and a single tap would
                // toggle the item several times.
                if (vh.DisplayNameClick != null)
                    vh.displayName.Click -= vh.DisplayNameClick;
                // The lambda captures this bind's surgeryListResponse, so a tap acts on the row
                // currently shown in the holder, not on the row the holder was first created for.
                vh.DisplayNameClick = (sender, e) =>
                {
                    // The branch depends on the view's Checked state at tap time. The unchecked
                    // branch below repeats this one step for step, so a change to one usually
                    // needs the same change in the other.
                    if (vh.displayName.Checked)
                    {
                        // Every grouped list whose HeaderName equals the row's header and that has
                        // at least one surgery is visited. ToList fixes the set of groups before
                        // ForEach runs, and a "return" inside the lambda only moves on to the next
                        // group.
                        _superBillFragment.ViewModel.SelectedGroupedSurgeryLists.Where(s => s.HeaderName.Equals(surgeryListResponse.SurgeryHeader) && s.Surgeries != null && s.Surgeries.Count > 0).ToList().ForEach(sl =>
                        {
                            // Appointment types outside the five listed here take the short path:
                            // toggle the matching item with no dialog and no call to
                            // UpdateDiagnosisAndProgressCptFromTreatmentSummary.
                            if (_superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.GroupAppointment
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.SelfOwnedInitialConsult
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.SelfOwnedStandardConsult
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.PROMotionConsult
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.SelfBivalentConsult)
                            {
                                // The match needs the same Id and GroupId, and IsNew set to true.
                                // An item that is not new is never toggled on this path.
                                var sg = sl.Surgeries.Where(s => s.Id.Equals(surgeryListResponse.Surgeries.Id) && s.GroupId.Equals(surgeryListResponse.Surgeries.GroupId) && s.IsNew.Equals(true)).FirstOrDefault();

                                // With no match in this group, the group is skipped and the
                                // selection list is left untouched.
                                if (sg == null)
                                    return;

                                // The row's surgery is removed before it is added back at the end,
                                // so it does not pile up in SelectedSurgeryItems across repeated
                                // taps. The removal is skipped when the list is empty.
                                if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                {
                                    _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                }

                                // The match takes the opposite of the row item's current Selected
                                // value. Example: a row item with Selected false sets the match to
                                // true.
                                if (!surgeryListResponse.Surgeries.Selected)
                                    sg.Selected = true;
                                else
                                    sg.Selected = false;
                                _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                return;
                            }

                            // For the listed appointment types, an unselected row item tied to
                            // both a body part and a body part side needs confirmation. Other
                            // unselected items and all selected items toggle directly.
                            if (!surgeryListResponse.Surgeries.Selected)
                            {
                                if (surgeryListResponse.Surgeries.BodyPartId != null && surgeryListResponse.Surgeries.BodypartSideId != null)
                                {
                                    AlertDialog.Builder alert;
                                    // The dialog is built on the adapter's context, the same
                                    // context later cast to Activity for RunOnUiThread.
                                    alert = new AlertDialog.Builder(acontext);
                                    var alertDialog = alert.Create();
                                    alertDialog.SetTitle("Alert");
                                    // Cancelling and outside touches are disabled, so the dialog
                                    // can only be closed with Yes or No.
                                    alertDialog.SetCancelable(false);
                                    alertDialog.SetCanceledOnTouchOutside(false);
                                    alertDialog.SetMessage("Are you sure you want to disassociate the selected CPT Code? If Yes CPT Code added against the bodypart will also be disassociated");
                                    alertDialog.SetIcon(Resource.Drawable.alert);
                                    // The Yes handler runs later, after the click handler has
                                    // returned. It re-reads Selected at that moment rather than
                                    // using the value seen when the dialog opened.
                                    alertDialog.SetButton("Yes", (c, ev) =>
                                    {
                                        // Unlike the short path, this match uses only Id and
                                        // IsNew, not GroupId.
                                        var existSurgery = sl.Surgeries.Where(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true)).FirstOrDefault();
                                        if (existSurgery != null)
                                        {
                                            if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                            {
                                                _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                            }

                                            // Selecting is posted to the UI thread, while
                                            // deselecting is assigned at once. In both cases the
                                            // surgery is re-added to SelectedSurgeryItems right
                                            // after.
                                            if (!surgeryListResponse.Surgeries.Selected)
                                                ((Activity)acontext).RunOnUiThread(() => {
                                                    existSurgery.Selected = true;
                                                });
                                            else
                                            {
                                                existSurgery.Selected = false;
                                            }
                                            _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                        }
                                        // This update runs on every Yes, even when no matching new
                                        // surgery was found in the group. It receives the row's
                                        // surgery, not the matched one.
                                        _superBillFragment.ViewModel.UpdateDiagnosisAndProgressCptFromTreatmentSummary(surgeryListResponse.Surgeries);
                                        alertDialog.Dismiss();
                                    });
                                    // No only dismisses the dialog; the selection and
                                    // SelectedSurgeryItems stay as they were.
                                    alertDialog.SetButton2("No", (c, ev) =>
                                    {
                                        ((Activity)acontext).RunOnUiThread(() => {
                                        });
                                        alertDialog.Dismiss();
                                    });
                                    // Show does not wait for an answer, so ForEach moves straight
                                    // on. If several groups match the header, each one opens its
                                    // own dialog.
                                    alertDialog.Show();
                                }
                                else
                                {
                                    // Without both a body part and a side, the same toggle happens
                                    // with no dialog and no call to
                                    // UpdateDiagnosisAndProgressCptFromTreatmentSummary.
                                    var existSurgery = sl.Surgeries.Where(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true)).FirstOrDefault();
                                    if (existSurgery != null)
                                    {
                                        if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                        {
                                            _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                        }

                                        // Both outcomes are posted through RunOnUiThread here, so
                                        // the Selected change may land after the surgery has
                                        // already been re-added to SelectedSurgeryItems.
                                        if (!surgeryListResponse.Surgeries.Selected)
                                            ((Activity)acontext).RunOnUiThread(() => {
                                                existSurgery.Selected = true;
                                            });
                                        else
                                            ((Activity)acontext).RunOnUiThread(() => {
                                                existSurgery.Selected = false;
                                            });
                                        _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                    }
                                }
                            }
                            else
                            {
                                // A row item that is already selected is toggled directly, with no
                                // confirmation, whether or not it has a body part.
                                var existSurgery = sl.Surgeries.Where(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true)).FirstOrDefault();
                                if (existSurgery != null)
                                {
                                    if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                    {
                                        _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                    }

                                    if (!surgeryListResponse.Surgeries.Selected)
                                        ((Activity)acontext).RunOnUiThread(() => {
                                            existSurgery.Selected = true;
                                        });
                                    else
                                        ((Activity)acontext).RunOnUiThread(() => {
                                            existSurgery.Selected = false;
                                        });
                                    _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                }
                            }
                        });
                    }
                    else
                    {
                        // Unchecked-view branch: it runs the same group search, appointment-type
                        // test, confirmation and toggle as the checked branch.
                        _superBillFragment.ViewModel.SelectedGroupedSurgeryLists.Where(s => s.HeaderName.Equals(surgeryListResponse.SurgeryHeader) && s.Surgeries != null && s.Surgeries.Count > 0).ToList().ForEach(sl =>
                        {
                            if (_superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.GroupAppointment
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.SelfOwnedInitialConsult
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.SelfOwnedStandardConsult
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.PROMotionConsult
                                && _superBillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != (int)AppointmentType.SelfBivalentConsult)
                            {
                                // Same match as the checked branch: Id, GroupId and IsNew must all
                                // agree, or the group is skipped.
                                var sg = sl.Surgeries.Where(s => s.Id.Equals(surgeryListResponse.Surgeries.Id) && s.GroupId.Equals(surgeryListResponse.Surgeries.GroupId) && s.IsNew.Equals(true)).FirstOrDefault();

                                if (sg == null)
                                    return;

                                if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                {
                                    _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                }

                                if (!surgeryListResponse.Surgeries.Selected)
                                    sg.Selected = true;
                                else
                                    sg.Selected = false;
                                _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                return;
                            }

                            if (!surgeryListResponse.Surgeries.Selected)
                            {
                                // The confirmation rule is the same as above: both BodyPartId and
                                // BodypartSideId must be set for the dialog to appear.
                                if (surgeryListResponse.Surgeries.BodyPartId != null && surgeryListResponse.Surgeries.BodypartSideId != null)
                                {
                                    AlertDialog.Builder alert;
                                    alert = new AlertDialog.Builder(acontext);
                                    var alertDialog = alert.Create();
                                    alertDialog.SetTitle("Alert");
                                    alertDialog.SetCancelable(false);
                                    alertDialog.SetCanceledOnTouchOutside(false);
                                    alertDialog.SetMessage("Are you sure you want to disassociate the selected CPT Code? If Yes CPT Code added against the bodypart will also be disassociated");
                                    alertDialog.SetIcon(Resource.Drawable.alert);
                                    alertDialog.SetButton("Yes", (c, ev) =>
                                    {
                                        var existSurgery = sl.Surgeries.Where(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true)).FirstOrDefault();
                                        if (existSurgery != null)
                                        {
                                            if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                            {
                                                _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                            }

                                            if (!surgeryListResponse.Surgeries.Selected)
                                                ((Activity)acontext).RunOnUiThread(() => {
                                                    existSurgery.Selected = true;
                                                });
                                            else
                                            {
                                                existSurgery.Selected = false;
                                            }
                                            _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                        }
                                        // As in the checked branch, the diagnosis and progress
                                        // update runs on Yes even if no matching surgery was
                                        // found.
                                        _superBillFragment.ViewModel.UpdateDiagnosisAndProgressCptFromTreatmentSummary(surgeryListResponse.Surgeries);
                                        alertDialog.Dismiss();
                                    });
                                    alertDialog.SetButton2("No", (c, ev) =>
                                    {
                                        ((Activity)acontext).RunOnUiThread(() => {
                                        });
                                        alertDialog.Dismiss();
                                    });
                                    alertDialog.Show();
                                }
                                else
                                {
                                    // Items without a body part and side toggle here with no
                                    // dialog.
                                    var existSurgery = sl.Surgeries.Where(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true)).FirstOrDefault();
                                    if (existSurgery != null)
                                    {
                                        if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                        {
                                            _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                        }

                                        if (!surgeryListResponse.Surgeries.Selected)
                                            ((Activity)acontext).RunOnUiThread(() => {
                                                existSurgery.Selected = true;
                                            });
                                        else
                                            ((Activity)acontext).RunOnUiThread(() => {
                                                existSurgery.Selected = false;
                                            });
                                        _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                    }
                                }
                            }
                            else
                            {
                                // Selected items toggle directly, mirroring the checked branch.
                                var existSurgery = sl.Surgeries.Where(sg => sg.Id.Equals(surgeryListResponse.Surgeries.Id) && sg.IsNew.Equals(true)).FirstOrDefault();
                                if (existSurgery != null)
                                {
                                    if (_superBillFragment.ViewModel.SelectedSurgeryItems != null && _superBillFragment.ViewModel.SelectedSurgeryItems.Count > 0)
                                    {
                                        _superBillFragment.ViewModel.SelectedSurgeryItems.Remove(surgeryListResponse.Surgeries);
                                    }

                                    if (!surgeryListResponse.Surgeries.Selected)
                                        ((Activity)acontext).RunOnUiThread(() => {
                                            existSurgery.Selected = true;
                                        });
                                    else
                                        ((Activity)acontext).RunOnUiThread(() => {
                                            existSurgery.Selected = false;
                                        });
                                    _superBillFragment.ViewModel.SelectedSurgeryItems.Add(surgeryListResponse.Surgeries);
                                }
                            }
                        });
                    }
                };
                // The handler is stored on the holder before it is attached, so the next bind of
                // this holder can find and detach it.
                vh.displayName.Click += vh.DisplayNameClick;
            }
        }

        public partial class XRAYCustomAdapter : Android.Widget.BaseAdapter
        {
            /// <summary>
            /// The fragment's ViewModel is captured once at construction, so a view model set on
            /// the fragment later is not seen through this field.
            /// </summary>
            private SuperBillViewModel _viewModel;
            /// <summary>
            /// The inflater comes from the context passed to the constructor, not from the
            /// fragment.
            /// </summary>
            readonly LayoutInflater inflater;
            private Context acontext;
            /// <summary>
            /// The caller's list reference is kept as given, so items added to or removed from that
            /// list later show up in Count.
            /// </summary>
            List<Surgery> xraysurgeryList;
            private SamplePagerAdapter _samplePagerAdapter;
            SuperBillFragment _superbillFragment;

            /// <summary>
            /// The fragment must already have its ViewModel when this constructor runs, because it
            /// is read immediately.
            /// </summary>
            public XRAYCustomAdapter(Context context, SamplePagerAdapter samplePagerAdapter, SuperBillFragment superbillFragment, List<Surgery> XRayCodeList)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _superbillFragment = superbillFragment;
                _viewModel = superbillFragment.ViewModel;
                acontext = context;
                xraysurgeryList = XRayCodeList;
                _samplePagerAdapter = samplePagerAdapter;
            }

            /// <summary>
            /// A null list reports zero rows rather than throwing, so the adapter can be built
            /// before the X-ray codes are loaded.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (xraysurgeryList != null)
                    {
                        // Count() on the list already returns an int, so the conversion leaves the
                        // value unchanged; for example, three codes give 3.
                        return Convert.ToInt32(xraysurgeryList.Count());
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Ids are positions, so they are unique within one snapshot of the list but move with
            /// their rows when items are inserted or removed.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// The position itself is returned, boxed as a Java object, rather than the Surgery at
            /// that position; callers wanting the item must index xraysurgeryList themselves.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            /// <summary>
            /// Each position reports its own view type, so the list only offers a recycled view to
            /// the same position it came from.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                return position;
            }
        }
    }
}
