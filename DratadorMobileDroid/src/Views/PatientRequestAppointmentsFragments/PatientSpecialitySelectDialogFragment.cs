/*
 * Shows a dialog with a checkbox list of specialities and, on OK, hands the ticked ones to the
 * provider list fragment. The caller passes in the fragment, its view model and the speciality
 * list. OnCreateView inflates the layout, binds the nested adapter and wires the two buttons. The
 * dialog and its adapter share the same List<Speciality>: each checkbox change sets Selected on
 * the matching entries, and OK reads those flags back. Exceptions from binding, ticking and OK are
 * sent to the view model's PostException and are not rethrown.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Views;
using Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments;
using static Android.Widget.CompoundButton;
using static Android.Widget.ExpandableListView;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    public class PatientSpecialitySelectDialogFragment : Android.Support.V4.App.DialogFragment
    {
        #region Data Members
        /// <summary>
        /// The caller's own list reference. Ticking mutates these Speciality objects in place, so
        /// Cancel does not undo any Selected flags already changed.
        /// </summary>
        List<Speciality> _providerSpecialities;
        private ListView ProviderSpecialistList { get; set; }
        private ProviderSpecialistCustomAdapter _providerSpecialistCustomAdapter { get; set; }
        private Button ProviderSpecialityOkButton { get; set; }
        private Button ProviderSpecialityCancelButton { get; set; }
        private ExistingProviderListFragment _existingProviderListFragment { get; set; }
        private ExistingProviderListViewModel _existingProviderListViewModel { get; set; }
        #endregion
        #region Constructors
        public PatientSpecialitySelectDialogFragment(ExistingProviderListFragment existingProviderListFragment, ExistingProviderListViewModel existingProviderListViewModel, List<Speciality> providerSpecialities)
        {
            _existingProviderListFragment = existingProviderListFragment;
            _existingProviderListViewModel = existingProviderListViewModel;
            _providerSpecialities = providerSpecialities;
        }
        #endregion
        #region View Initializer Methods
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the DialogFragment attaches the returned view itself.
            var view = inflater.Inflate(Resource.Layout.PatientProviderSpecilatityDialogFragment, container, false);
            ProviderSpecialistList = view.FindViewById<ListView>(Resource.Id.ProviderSpecialistList);
            // Runs after the ListView lookup, because binding sets the adapter only when
            // ProviderSpecialistList is non-null.
            BindProviderSpecialistListView();

            ProviderSpecialityOkButton = view.FindViewById<Button>(Resource.Id.ProviderSpecialityOkButton);
            // Removing before adding keeps a single handler if the same button instance is wired
            // twice. On a freshly inflated button the removal has no effect.
            ProviderSpecialityOkButton.Click -= ProviderSpecialityOkButton_Click;
            ProviderSpecialityOkButton.Click += ProviderSpecialityOkButton_Click;
            ProviderSpecialityCancelButton = view.FindViewById<Button>(Resource.Id.ProviderSpecialityCancelButton);
            ProviderSpecialityCancelButton.Click -= ProviderSpecialityCancelButton_Click;
            ProviderSpecialityCancelButton.Click += ProviderSpecialityCancelButton_Click;

            // Both touching outside and pressing back are blocked, so the dialog closes only
            // through OK or Cancel.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);

            return view;
        }
        #endregion
        #region Button Events
        /// <summary>
        ///  Ok Button  Event - To Send Selected Specialities to the Provider List Fragment
        /// </summary>
        private void ProviderSpecialityOkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // For example, with three specialities where only the second has Selected true,
                // this yields a one-element list. A null _providerSpecialities throws here, the
                // catch posts it, and the dialog stays open.
                var providerSpecialitesSelected = _providerSpecialities
                                                    .Where(s => s.Selected.Equals(true))
                                                    .ToList();
                var providerSpecialties=new List<Speciality>();
                if (providerSpecialitesSelected != null)
                {
                    providerSpecialties.AddRange(providerSpecialitesSelected);
                }                
                // Dismiss comes after the callback, so if the fragment throws, the exception is
                // posted and the dialog remains visible.
                _existingProviderListFragment.GetProviderSpecialityText(providerSpecialties);

                Dismiss();
            }
            catch (Exception ex)
            {
                _existingProviderListViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Cancel Button Event - To close the Dialog Popup
        /// </summary>
        private void ProviderSpecialityCancelButton_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        public void BindProviderSpecialistListView()
        {
            try
            {
                // The adapter posts its errors through the fragment's ViewModel property, not
                // through _existingProviderListViewModel. It receives this dialog so it can reach
                // the shared _providerSpecialities list.
                _providerSpecialistCustomAdapter = new ProviderSpecialistCustomAdapter(Activity, _existingProviderListFragment.ViewModel, _providerSpecialities, this);
                if (ProviderSpecialistList != null)
                    ProviderSpecialistList.Adapter = _providerSpecialistCustomAdapter;

            }
            catch (Exception ex)
            {
                _existingProviderListViewModel.PostException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Adapter with one checkbox row per speciality, read by position straight from the list.
        /// </summary>
        public class ProviderSpecialistCustomAdapter : BaseAdapter
        {
            #region Constructors
            private ExistingProviderListViewModel _viewModel;
            readonly LayoutInflater inflater;
            CheckBox CptCodeProviderSpecialist;
            Context Acontext;
            List<Speciality> _providerSpecialitiesList;
            PatientSpecialitySelectDialogFragment _patientSpecialitySelectDialogFragment;

            /// <summary>
            /// Constructor for ProviderSpecialistCustomAdapter Class
            /// </summary>
            /// <param name="context"></param>
            /// <param name="viewModel"></param>
            /// <param name="providerSpecialities"></param>
            /// <param name="patientSpecialitySelectDialogFragment"></param>
            public ProviderSpecialistCustomAdapter(Context context, ExistingProviderListViewModel viewModel, List<Speciality> providerSpecialities,
                PatientSpecialitySelectDialogFragment patientSpecialitySelectDialogFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                Acontext = context;
                _providerSpecialitiesList = providerSpecialities;
                _patientSpecialitySelectDialogFragment = patientSpecialitySelectDialogFragment;
            }
            #endregion
            public override int Count
            {
                get
                {
                    // A null list gives zero rows instead of an exception.
                    if (_providerSpecialitiesList != null)
                        return Convert.ToInt32(_providerSpecialitiesList.Count());
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Returns the position itself, boxed as a Java object, not the Speciality. GetView
            /// indexes the list directly instead of calling this.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                Speciality providerSpeciality = _providerSpecialitiesList[position];
                // A new row is inflated on every call and convertView is ignored. Each returned
                // checkbox therefore starts unchecked and has only the handler added below.
                convertView = inflater.Inflate(
                Resource.Layout.PatientProviderSpecialityDialogListViewItem, null);
                CptCodeProviderSpecialist = convertView.FindViewById<CheckBox>(Resource.Id.ProviderSpecialityNameCheckBox);
                CptCodeProviderSpecialist.Text = providerSpeciality.Name;
                CptCodeProviderSpecialist.CheckedChange -= (treatmentSender, eArgs) => Checkbox_ProviderSpeciality_CheckedChange(treatmentSender, eArgs, providerSpeciality);
                // The lambda captures this row's Speciality, so the handler knows which entry to
                // update without looking up the position.
                CptCodeProviderSpecialist.CheckedChange += (treatmentSender, eArgs) => Checkbox_ProviderSpeciality_CheckedChange(treatmentSender, eArgs, providerSpeciality);
                // Checking the box here raises CheckedChange through the handler just attached,
                // which writes Selected = true again and leaves it unchanged. Unselected entries
                // keep the unchecked state from the fresh inflate.
                if (providerSpeciality.Selected)
                {
                    CptCodeProviderSpecialist.Checked = true;
                }
                return convertView;
            }


            /// <summary>
            /// Matches by Id rather than by reference. Ticking a row whose Id is 5 sets Selected to
            /// true on every entry with Id 5, so duplicate Ids toggle together.
            /// </summary>
            private void Checkbox_ProviderSpeciality_CheckedChange(
            object treatmentSender, CheckedChangeEventArgs eArgs, Speciality providerSpeciality)
            {
                try
                {
                    // This is the same list object that BindProviderSpecialistListView passed in
                    // as _providerSpecialitiesList. The OK handler reads the updated flags from
                    // it.
                    if(_patientSpecialitySelectDialogFragment._providerSpecialities != null)
                    {
                        _patientSpecialitySelectDialogFragment._providerSpecialities.ForEach(providerspecialist =>
                        {
                            if (providerspecialist.Id.Equals(providerSpeciality.Id))
                            {
                                providerspecialist.Selected = eArgs.IsChecked;
                            }
                        });
                    }                    
                }
                catch (Exception ex)
                {
                    _viewModel.PostException(ex);
                }
            }
        }
    }
}
