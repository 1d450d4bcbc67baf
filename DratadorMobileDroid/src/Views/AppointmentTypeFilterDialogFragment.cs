/*
 * Shows a non-cancelable dialog that lists the appointment types from DataStore as checkboxes, and
 * reports the chosen type ids to MainActivity. The nested adapter builds one checkbox row per
 * type. On each check change it writes IsSelected onto every type in the fragment's list with the
 * same Id. OK collects the selected types, joins their Ids with commas, passes the string to
 * MainActivity.AppointmentTypeFilterSelected and dismisses; Cancel only dismisses. While rows are
 * drawn, MainActivity.IsClearFilter forces every row unchecked and clears its IsSelected.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    public class AppointmentTypeFilterDialogFragment : DialogFragment
    {
        /// <summary>
        /// The adapter receives this same list, so the IsSelected values it writes are the ones OK
        /// later reads. The field stays null when DataStore has no types.
        /// </summary>
        List<AppointmentType> _appointmentTypes;
        ListView AppointmentTypesListView;
        Button AppointmentTypeOkButton;
        Button AppointmentTypeCancelButton;
        public AppointmentTypeCustomAdapter _appointmentTypeCustomAdapter;
        MainActivity _mainActivity;
        /// <summary>
        /// Holds the comma-separated Ids from the last OK that had a selection. An OK with nothing
        /// selected leaves it unchanged, and it is null before any selection.
        /// </summary>
        string AppointmentTypeIds;
        /// <summary>
        /// MainActivity receives the result and supplies IsClearFilter. The list reference is taken
        /// here, before any view exists.
        /// </summary>
        public AppointmentTypeFilterDialogFragment(MainActivity mainActivity)
        {
            _mainActivity = mainActivity;
            if (DataStore.AppointmentTypes != null)
            {
                _appointmentTypes = DataStore.AppointmentTypes;
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var rootView = inflater.Inflate(Resource.Layout.appointment_type_listview_filter, container, false);
            AppointmentTypesListView = rootView.FindViewById<ListView>(Resource.Id.appointmentTypesListView);
            AppointmentTypeOkButton = rootView.FindViewById<Button>(Resource.Id.appointmentTypeOkButton);
            AppointmentTypeOkButton.Click -= AppointmentTypeOkButton_Click;
            AppointmentTypeOkButton.Click += AppointmentTypeOkButton_Click;
            AppointmentTypeCancelButton = rootView.FindViewById<Button>(Resource.Id.appointmentTypeCancelButton);
            AppointmentTypeCancelButton.Click -= AppointmentTypeCancelButton_Click;
            AppointmentTypeCancelButton.Click += AppointmentTypeCancelButton_Click;
            // Neither outside touches nor the back button close the dialog, so it ends only
            // through OK or Cancel.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            BindAppointmentTypesListView();
            return rootView;
        }

        /// <summary>
        /// Exceptions while building or attaching the adapter are caught and discarded, and the
        /// list view is then left without rows.
        /// </summary>
        void BindAppointmentTypesListView()
        {
            try
            {
                _appointmentTypeCustomAdapter = new AppointmentTypeCustomAdapter(this.Activity, _appointmentTypes, this, _mainActivity);
                if (AppointmentTypesListView != null)
                {
                    AppointmentTypesListView.Adapter = _appointmentTypeCustomAdapter;
                }
            }
            catch (Exception ex)
            {

            }
        }
        void AppointmentTypeOkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A null list gives null here, and the count check below treats that the same as
                // an empty selection.
                var selectedAppointmentTypes = _appointmentTypes?.Where(s => s.IsSelected == true).ToList();
                var AppointmentTypesCollections = new List<AppointmentType>();
                if (selectedAppointmentTypes != null && selectedAppointmentTypes.Count > 0)
                {
                    AppointmentTypesCollections.AddRange(selectedAppointmentTypes);
                }
                if (AppointmentTypesCollections != null && AppointmentTypesCollections.Count > 0)
                {
                    // Ids keep the list's order. For example, if the types with Ids 3 and 7 are
                    // checked, the result is "3,7".
                    AppointmentTypeIds = AppointmentTypesCollections != null ? string.Join(",", AppointmentTypesCollections.Select(s => s.Id).ToArray()) : string.Empty;
                }
                // This is called even when nothing is selected, and then passes the earlier value
                // of AppointmentTypeIds.
                _mainActivity.AppointmentTypeFilterSelected(AppointmentTypeIds);
                Dismiss();
            }
            catch (Exception ex)
            {

            }
        }
        void AppointmentTypeCancelButton_Click(object sender, EventArgs e)
        {
            // Closes without calling MainActivity. Check changes already written to IsSelected
            // stay on the list's objects.
            Dismiss();
        }

        /// <summary>
        /// The adapter keeps no row cache. Only the most recently created checkbox is held in
        /// AppointmentTypeCheckbox.
        /// </summary>
        public class AppointmentTypeCustomAdapter : BaseAdapter
        {
            MainActivity mainActivity;
            readonly LayoutInflater inflater;
            CheckBox AppointmentTypeCheckbox;
            Context _context;
            List<AppointmentType> _appointmentTypes;
            AppointmentTypeFilterDialogFragment _appointmentTypeFilterDialogFragment;

            public AppointmentTypeCustomAdapter(Context context, List<AppointmentType> appointmentTypes, AppointmentTypeFilterDialogFragment appointmentTypeFilterDialogFragment, MainActivity activity)
            {
                // The inflater comes from the context passed in, which the fragment supplies as
                // its Activity.
                this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                this._context = context;
                this._appointmentTypes = appointmentTypes;
                this._appointmentTypeFilterDialogFragment = appointmentTypeFilterDialogFragment;
                this.mainActivity = activity;
            }

            public override int Count
            {
                get
                {
                    // A null list gives zero rows instead of an exception.
                    if (_appointmentTypes != null)
                    {
                        return Convert.ToInt32(_appointmentTypes.Count());
                    }
                    return 0;
                }
            }

            /// <summary>
            /// GetItemId and GetItem both return the row position, not anything taken from the
            /// AppointmentType.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var appointmentType = this._appointmentTypes[position];
                // The recycled convertView is ignored and a new row is inflated on every call, so
                // each handler below is attached to a new checkbox.
                convertView = inflater.Inflate(Resource.Layout.Filter_receiver_ListView_layout, null);
                AppointmentTypeCheckbox = convertView.FindViewById<CheckBox>(Resource.Id.checkbox);
                AppointmentTypeCheckbox.Text = appointmentType.Name;
                AppointmentTypeCheckbox.CheckedChange -= (treatmentSender, eArgs) => Checkbox_AppointmentType_CheckedChange(treatmentSender, eArgs, appointmentType);
                // The lambda captures this row's appointmentType, so the handler knows which type
                // to update.
                AppointmentTypeCheckbox.CheckedChange += (treatmentSender, eArgs) => Checkbox_AppointmentType_CheckedChange(treatmentSender, eArgs, appointmentType);
                // Clear-filter mode takes priority over stored selections. Otherwise a selected
                // type is checked, and because the handler is already attached, this also runs
                // Checkbox_AppointmentType_CheckedChange, which writes true back.
                if (mainActivity.IsClearFilter)
                {
                    AppointmentTypeCheckbox.Checked = false;
                    appointmentType.IsSelected = false;
                }
                else if (appointmentType.IsSelected)
                {
                    AppointmentTypeCheckbox.Checked = true;
                }
                return convertView;
            }

            /// <summary>
            /// Matches by Id rather than by reference, so every entry in the fragment's list with
            /// the row's Id gets the new IsChecked value.
            /// </summary>
            void Checkbox_AppointmentType_CheckedChange(object treatmentSender, CheckBox.CheckedChangeEventArgs eArgs, AppointmentType appointmentType)
            {
                if (_appointmentTypeFilterDialogFragment._appointmentTypes != null)
                {
                    _appointmentTypeFilterDialogFragment._appointmentTypes.ForEach(appointmenttype =>
                    {
                        if (appointmenttype.Id.Equals(appointmentType.Id))
                        {
                            appointmenttype.IsSelected = eArgs.IsChecked;
                        }
                    });
                }
            }
        }
    }
}
