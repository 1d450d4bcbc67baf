/*
 * Shows a non-cancellable dialog listing chief-complaint body parts and turns a tap on one of them
 * into the next step of appointment scheduling. The nested adapter holds references to this dialog
 * and to the parent scheduling fragment. On a tap it writes the chosen part's name and id into the
 * shared view model, dismisses this dialog and opens the notes dialog through the same fragment
 * manager. Cancel only dismisses. If the fragment has no view model when its view is created, it
 * dismisses itself instead of building a view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using static Android.Widget.TextView;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    public class BodyPartRangeListDialogFragment : DialogFragment
    {
        /// <summary>
        /// These three references are filled only by the three-argument constructor and stay null
        /// when the parameterless one is used.
        /// </summary>
        private ScheduleAnAppointmentFragment _fragment;
        private ScheduleAnAppointmentViewModel _viewmodel;
        List<ChiefComplaintBodyPart> _chiefComplaintBodyParts;
        private ListView BodyPartsListView;
        PatientBodyPartCustomAdapter _patientBodyPartCustomAdapter;
        private Button BodyPartsOkButton, BodyPartsCancelButton;
        ScheduleAnAppointmentNotesDialogFragment _scheduleAnAppointmentNotesDialogFragment;

        /// <summary>
        /// Leaves every reference null, so OnCreateView has to cope with a missing view model.
        /// </summary>
        public BodyPartRangeListDialogFragment()
        {
        }

        public BodyPartRangeListDialogFragment(ScheduleAnAppointmentFragment fragment, ScheduleAnAppointmentViewModel viewmodel, List<ChiefComplaintBodyPart> chiefComplaintBodyParts)
        {
            _fragment = fragment;
            _viewmodel = viewmodel;
            _chiefComplaintBodyParts = chiefComplaintBodyParts;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
        Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Without a view model the adapter and click handler have nothing to write to, so the
            // dialog closes itself and returns no view. DismissAllowingStateLoss lets this work
            // even if the host state has already been saved.
            if (_viewmodel == null)
            {
                DismissAllowingStateLoss();
                return null;
            }

            //get the View
            View view = inflater.Inflate(Resource.Layout.fragment_patient_bodypart_list, container, false);
            
            BodyPartsListView = view.FindViewById<ListView>(Resource.Id.BodyPartsListView);
            // Must run after BodyPartsListView is looked up; otherwise the null check inside skips
            // attaching the adapter.
            BindPatientBodyPartListView();
            
            
            BodyPartsCancelButton = (Button)view.FindViewById(Resource.Id.BodyPartsCancelButton);
            // Detaching before attaching keeps exactly one Cancel handler on the button.
            BodyPartsCancelButton.Click -= BodyPartsCancelButton_Click;
            BodyPartsCancelButton.Click += BodyPartsCancelButton_Click;  
            BodyPartsOkButton = (Button)view.FindViewById(Resource.Id.BodyPartsOkButton);

            // With both calls, back presses and outside taps are ignored, so the dialog closes
            // only through Cancel or by picking a body part.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            return view;
        }

        /// <summary>
        /// Builds a fresh adapter over the current list. Any exception is passed to the view
        /// model's PostException instead of propagating.
        /// </summary>
        public void BindPatientBodyPartListView()
        {
            try
            {
                _patientBodyPartCustomAdapter = new PatientBodyPartCustomAdapter(this.Activity, _viewmodel, _chiefComplaintBodyParts, this, _fragment);

                if (BodyPartsListView != null)
                {
                    BodyPartsListView.Adapter = _patientBodyPartCustomAdapter;
                }
            }
            catch (Exception ex)
            {
                _viewmodel.PostException(ex);
            }
        }

        private void BodyPartsCancelButton_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
        
        /// <summary>
        /// Renders each body part as a tappable text row. It is handed the dialog and the
        /// scheduling fragment so a tap can close one dialog and open the next.
        /// </summary>
        public class PatientBodyPartCustomAdapter : BaseAdapter
        {
            private ScheduleAnAppointmentViewModel _viewModel;
            readonly LayoutInflater inflater;    
            TextView PatientBodyPartsText;
            private Context acontext;
            private List<ChiefComplaintBodyPart> _patientBodyPart;
            
            BodyPartRangeListDialogFragment _bodyPartRangeListDialogFragment;
            ScheduleAnAppointmentFragment _scheduleAnAppointmentFragment;
            public PatientBodyPartCustomAdapter(Context context, ScheduleAnAppointmentViewModel viewModel, List<ChiefComplaintBodyPart> patientbodyparts, 
                BodyPartRangeListDialogFragment bodyPartRangeListDialogFragment, ScheduleAnAppointmentFragment scheduleAnAppointmentFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                acontext = context;
                _patientBodyPart = patientbodyparts;
                _bodyPartRangeListDialogFragment = bodyPartRangeListDialogFragment;
                _scheduleAnAppointmentFragment = scheduleAnAppointmentFragment;
            }

            public override int Count
            {
                get {
                    // A null list is reported as zero rows rather than throwing.
                    return _patientBodyPart != null ? Convert.ToInt32(_patientBodyPart.Count()) : 0;
                }
            }

            public override long GetItemId(int position)
            {
                // The row position doubles as its id, and GetItem hands back the position too, not
                // the body part.
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var bodypart = _patientBodyPart[position];
                // A new row is inflated on every call; convertView is overwritten rather than
                // reused.
                convertView = inflater.Inflate(Resource.Layout.listview_item_patienttypes, null);
                PatientBodyPartsText = convertView.FindViewById<TextView>(Resource.Id.PatientTypesText);
                PatientBodyPartsText.Text = bodypart.Name;
                PatientBodyPartsText.Click -= (treatmentSender, eArgs) => PatientBodyPartsText_Click(treatmentSender, eArgs, bodypart); ;
                // The lambda captures this row's body part, so the shared click handler knows
                // which item was tapped.
                PatientBodyPartsText.Click += (treatmentSender, eArgs) => PatientBodyPartsText_Click(treatmentSender, eArgs, bodypart); ;
                return convertView;
            }
            /// <summary>
            /// A null body part leaves the view model's previous name and id unchanged, but the
            /// dialog still closes and the notes dialog still opens.
            /// </summary>
            private void PatientBodyPartsText_Click(object sender, EventArgs e, ChiefComplaintBodyPart bodypart)
            {
                if (bodypart != null)
                {
                    _viewModel.BodyPartName = bodypart.Name;
                    // The id is stored as a string, for example an id of 42 becomes "42".
                    _viewModel.BodyPartId = bodypart.Id.ToString();
                }
                _bodyPartRangeListDialogFragment.Dismiss();
                // The notes dialog is shown through this dialog's fragment manager and stored on
                // the dialog under the tag "Dialog Fragment".
                FragmentManager ft = _bodyPartRangeListDialogFragment.FragmentManager;

                _bodyPartRangeListDialogFragment._scheduleAnAppointmentNotesDialogFragment = new ScheduleAnAppointmentNotesDialogFragment(_viewModel, _scheduleAnAppointmentFragment);
                _bodyPartRangeListDialogFragment._scheduleAnAppointmentNotesDialogFragment.Show(ft, "Dialog Fragment");
            }
        }

    }
}
