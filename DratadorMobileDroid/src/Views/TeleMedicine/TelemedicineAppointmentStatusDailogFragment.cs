/*
 * A bottom sheet that lets the user choose virtual-visit statuses for filtering the telemedicine
 * appointment list. A two-column grid, fed by AppointmentStatusCustomAdapter over the list passed
 * in, shows the statuses, and a label counts those with IsSelected set. Show result joins the ids
 * of the selected statuses in the view model's VirtualVisitStatusesList into a comma-separated
 * VirtualVisitStatusId, or sets it to null when none are selected. It then reloads the upcoming
 * list when TabMenuCount is 0 and the past list otherwise. Cancel restores the selection from
 * recentselectedIds, and the dialog cannot be closed by touching outside it or pressing back.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using Dratador.Mobile.Core.ViewModels;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Android.Widget;
using System.Linq;
using Dratador.Mobile.Core.Utility;
using Android.Annotation;
using Dratador.Mobile.Droid.Utility;
using System.Threading.Tasks;
using System.Text;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    public class TelemedicineAppointmentStatusDailogFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// Public fields, assigned in OnViewCreated.
        /// </summary>
        public TextView AppointmentStatusCountLabel, AppointmentStatusViewCancel;
        GridView AppointmentStatusGridView;
        public Button AppointmentStatusShowResult;
        AppointmentStatusCustomAdapter _appointmentStatusCustomAdapter;
        TeleMedicineFragment _teleMedicineFragment;
        List<Status> _virtualVisitStatusesList;
        public bool? isOptionUnchecked { get; set; } = null;
        /// <summary>
        /// Chooses the reload in AppointmentStatusShowResult_Click: 0 reloads upcoming
        /// appointments, and any other value reloads past ones.
        /// </summary>
        int TabMenuCount;

        /// <summary>
        /// Ids marked as selected again when Cancel is tapped; this file only reads the list.
        /// </summary>
        public List<int> recentselectedIds = new List<int>();

        /// <summary>
        /// The status list passed here is the one shown in the grid and reset on cancel.
        /// </summary>
        public TelemedicineAppointmentStatusDailogFragment(int tabmenu, TeleMedicineFragment teleMedicineFragment, List<Status> virtualVisitStatusesList)
        {
            TabMenuCount = tabmenu;
            _teleMedicineFragment = teleMedicineFragment;
            _virtualVisitStatusesList = virtualVisitStatusesList;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.layout_common_appointment_status_dialog_fragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.LayoutOuterBorder);
            AppointmentStatusCountLabel = view.FindViewById<TextView>(Resource.Id.team_appointment_status_count);
            // A placeholder label that BindAppointmentStatusListView replaces when the list has
            // items.
            AppointmentStatusCountLabel.Text = "Selected Status";
            AppointmentStatusViewCancel = view.FindViewById<TextView>(Resource.Id.team_appointment_status_view_cancel);
            AppointmentStatusGridView = view.FindViewById<GridView>(Resource.Id.team_appointment_status_grid_view);
            AppointmentStatusShowResult = view.FindViewById<Button>(Resource.Id.team_appointment_status_view_show_result);

            // Removing before adding keeps a single subscription per button if OnViewCreated runs
            // again.
            AppointmentStatusShowResult.Click -= AppointmentStatusShowResult_Click;
            AppointmentStatusShowResult.Click += AppointmentStatusShowResult_Click;

            AppointmentStatusViewCancel.Click -= AppointmentStatusViewCancel_Click;
            AppointmentStatusViewCancel.Click += AppointmentStatusViewCancel_Click;

            BindAppointmentStatusListView();
            // With both flags off, only Show result or the cancel label closes the sheet.
            this.Dialog.SetCanceledOnTouchOutside(false);
            this.Dialog.SetCancelable(false);
        }

        private void AppointmentStatusShowResult_Click(object sender, EventArgs e)
        {
            try
            {
                // Click handlers already run on the UI thread, so RunOnUiThread executes this
                // lambda at once, before the Dismiss call below.
                Activity.RunOnUiThread(() =>
                {
                    if (TabMenuCount == 0)
                    {
                        // The selection is read from the view model's VirtualVisitStatusesList,
                        // not from the list given to the constructor.
                        var selectedStatuses = _teleMedicineFragment.ViewModel.VirtualVisitStatusesList.
                                   Where(v => v.IsSelected.Equals(true)).ToList();
                        if (selectedStatuses != null && selectedStatuses.Count > 0)
                        {
                            List<Status> selectedStatus = new List<Status>();
                            StringBuilder SelectedRecord = new StringBuilder();

                            if (selectedStatuses != null && selectedStatuses.Count > 0)
                            {
                                selectedStatus.AddRange(selectedStatuses);
                                // Adds a comma after every id except the last; selected ids 3, 7
                                // and 9 give "3,7,9", and a single id 4 gives "4".
                                for (int i = 0; i < selectedStatus.Count; i++)
                                {
                                    if (i == selectedStatus.Count - 1)
                                    {
                                        SelectedRecord.Append(selectedStatus[i].Id);
                                    }
                                    else
                                    {
                                        SelectedRecord.Append(selectedStatus[i].Id + ",");
                                    }
                                }
                                _teleMedicineFragment.ViewModel.VirtualVisitStatusId = SelectedRecord.ToString();
                            }
                            // The reload runs on a background task with the fragment's current
                            // StartDate and EndDate, so the filter is applied without blocking the
                            // UI.
                            Task.Run(async () => await _teleMedicineFragment.ViewModel.GetTelemedicineUpcomingAppointmentList(false, null, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate));
                        }
                        else
                        {
                            // With nothing selected, VirtualVisitStatusId becomes null before the
                            // same reload runs.
                            _teleMedicineFragment.ViewModel.VirtualVisitStatusId = null;
                            Task.Run(async () => await _teleMedicineFragment.ViewModel.GetTelemedicineUpcomingAppointmentList(false, null, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate));
                        }
                    }
                    else
                    {
                        // This branch repeats the upcoming branch step for step but reloads past
                        // appointments.
                        var selectedStatuses = _teleMedicineFragment.ViewModel.VirtualVisitStatusesList.
                                               Where(v => v.IsSelected.Equals(true)).ToList();
                        if (selectedStatuses != null && selectedStatuses.Count > 0)
                        {
                            List<Status> selectedStatus = new List<Status>();
                            StringBuilder SelectedRecord = new StringBuilder();

                            if (selectedStatuses != null && selectedStatuses.Count > 0)
                            {
                                selectedStatus.AddRange(selectedStatuses);
                                for (int i = 0; i < selectedStatus.Count; i++)
                                {
                                    if (i == selectedStatus.Count - 1)
                                    {
                                        SelectedRecord.Append(selectedStatus[i].Id);
                                    }
                                    else
                                    {
                                        SelectedRecord.Append(selectedStatus[i].Id + ",");
                                    }
                                }
                                _teleMedicineFragment.ViewModel.VirtualVisitStatusId = SelectedRecord.ToString();
                            }
                            Task.Run(async () => await _teleMedicineFragment.ViewModel.GetTelemedicinePastAppointmentList(false, null, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate));
                        }
                        else
                        {
                            _teleMedicineFragment.ViewModel.VirtualVisitStatusId = null;
                            Task.Run(async () => await _teleMedicineFragment.ViewModel.GetTelemedicinePastAppointmentList(false, null, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate));
                        }
                    }
                });
                Dismiss();
            }
            catch (Exception ex)
            {
                _teleMedicineFragment.ViewModel.PostException(ex);
            }
        }

        private void BindAppointmentStatusListView()
        {
            Activity.RunOnUiThread(() =>
            {
                AppointmentStatusGridView.Visibility = ViewStates.Visible;
                // The grid always gets two columns and is made visible, even when there is nothing
                // to show.
                AppointmentStatusGridView.SetNumColumns(2);

                // For a null or empty list, no adapter is set and the label keeps its placeholder
                // text.
                if (_virtualVisitStatusesList != null && _virtualVisitStatusesList.Count > 0)
                {
                    var selectedStatuses = _virtualVisitStatusesList.
                                    Where(v => v.IsSelected.Equals(true)).ToList();
                    if (selectedStatuses != null && selectedStatuses.Count > 0)
                    {
                        // For example, three selected statuses give "3 Selected Status".
                        AppointmentStatusCountLabel.Text = selectedStatuses.Count().ToString() + " Selected Status";
                    }
                    else
                    {
                        AppointmentStatusCountLabel.Text = " Selected Status";
                    }

                    // The adapter also receives this dialog and the parent fragment.
                    _appointmentStatusCustomAdapter = new AppointmentStatusCustomAdapter(Activity, _virtualVisitStatusesList, this, _teleMedicineFragment);
                    if (AppointmentStatusGridView != null)
                    {
                        AppointmentStatusGridView.Adapter = _appointmentStatusCustomAdapter;
                    }
                }
            });
        }

        private void AppointmentStatusViewCancel_Click(object sender, EventArgs e)
        {
            try
            {
                #region Revoke Selection On dismiss
                // Clears every status first, so toggles made in this dialog are undone.
                foreach (var item in _virtualVisitStatusesList)
                {
                    item.IsSelected = false;
                }


                // Then it reselects the remembered ids; with statuses 1 to 5 and recentselectedIds
                // {2, 4}, only 2 and 4 end up selected.
                foreach (var item in recentselectedIds)
                {
                    var patientCheckingIn = _virtualVisitStatusesList.
                                        Where(v => v.Id == item).FirstOrDefault();
                    patientCheckingIn.IsSelected = true;
                }

                #endregion Revoke Selection On dismiss



                Dismiss();

            }
            catch (Exception ex)
            {
                _teleMedicineFragment.ViewModel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clears the shared loaded flag whenever the view is torn down, whether through Show
            // result or Cancel.
            Common.IsVirtualVisitStatusDialogFrgamentLoaded = false;
        }


    }
}
