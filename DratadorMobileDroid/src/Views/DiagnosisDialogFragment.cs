/*
 * Shows a non-cancelable dialog where the user searches diagnoses and ticks them for one
 * chief-complaint body part. The constructor records the body part id on the view model; typing
 * runs a background lookup with the search text, and OnResume clears the view model's Problems
 * before attempting a bind. LoadDataToDDListView binds whatever problems the view model holds,
 * active ones first, through a new DiagnosisDialogCustomAdapter, which calls it again after each
 * toggle. The OK button turns the body part's chosen codes into a comma-separated summary and
 * hands the list to the pager adapter. Several handlers hide the soft keyboard.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Droid.Views
{
    public class DiagnosisDialogFragment : DialogFragment
    {
        public Button daignosis_code_cancel_btn;
        public EditText daignosis_code_search;
        public TextView daignosis_code_text;
        public Button daignosis_ok_btn;
        public Button daignosis_cancel_btn;
        public LinearLayout relative_layout;
        private SuperBillViewModel superBillViewModel;
        private ListView listView;
        private DiagnosisDialogCustomAdapter customAdapter;
        private SuperBillFragment.DiagnosisCustomAdapter _pagerAdapter;
        private ChiefComplaintBodyPart selectedBodyPart;
        /// <summary>
        /// Public so DiagnosisDialogCustomAdapter can look up and change this body part's codes.
        /// </summary>
        public int _bodyPartId;
        private Context acontext;

        public DiagnosisDialogFragment(SuperBillViewModel _superBillViewModel, SuperBillFragment.DiagnosisCustomAdapter pagerAdapter, int bodyPartId)
        {
            superBillViewModel = _superBillViewModel;
            _pagerAdapter = pagerAdapter;
            _bodyPartId = bodyPartId;
            // Stored on the view model as well, so code outside this dialog can tell which body
            // part is being edited.
            superBillViewModel.SelectedBodyPartIDForDiagnosis = bodyPartId;
            // Resolved once here and passed to each adapter; null when no body part has this id.
            selectedBodyPart = superBillViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(b => b.Id == _bodyPartId).FirstOrDefault();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Set on attach, before the dialog is created, so the custom theme applies to it.
            SetStyle(StyleNormal, Resource.Style.DialogTheme);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.diagnosis_layout, container, false);
            acontext = view.Context;

            // Only the OK and clear buttons act on the dialog; back presses and outside taps are
            // ignored.
            Dialog.SetCancelable(false);
            Dialog.SetCanceledOnTouchOutside(false);

            daignosis_code_cancel_btn = view.FindViewById<Button>(Resource.Id.daignosis_code_cancel_btn);
            daignosis_code_search = view.FindViewById<EditText>(Resource.Id.daignosis_code_search);
            // Each handler is removed before being added so a repeated OnCreateView does not
            // attach it twice.
            daignosis_code_cancel_btn.Click -= daignosis_code_cancel_btn_Click;
            daignosis_code_cancel_btn.Click += daignosis_code_cancel_btn_Click;

            daignosis_code_search.TextChanged -= daignosis_code_search_TextChanged;
            daignosis_code_search.TextChanged += daignosis_code_search_TextChanged;

            daignosis_code_search.FocusChange -= daignosis_code_search_FocusChange;
            daignosis_code_search.FocusChange += daignosis_code_search_FocusChange;
            listView = view.FindViewById<ListView>(Resource.Id.diagnosis_listview);

            daignosis_ok_btn = view.FindViewById<Button>(Resource.Id.daignosis_ok_btn);

            daignosis_ok_btn.Click -= Daignosis_ok_btn_Click;
            daignosis_ok_btn.Click += Daignosis_ok_btn_Click;
            relative_layout = view.FindViewById<LinearLayout>(Resource.Id.diagnosis_code_editext_layout);
            return view;
        }

        private void Daignosis_ok_btn_Click(object sender, EventArgs e)
        {
            // Looked up again rather than using selectedBodyPart, so the current list from the
            // view model is read.
            var selectBodyPart = superBillViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(b => b.Id == _bodyPartId).FirstOrDefault();

            if (selectBodyPart != null)
            {
                // Joins each code as ICD10 plus "-" plus name: codes A1 "X" and B2 "Y" give "A1-X,
                // B2-Y"; a null list gives an empty string.
                selectBodyPart.DiagnosisCodes = selectBodyPart.DiagnosisCodeList != null ? string.Join(", ", selectBodyPart.DiagnosisCodeList.Select(s => s.ICD10 + "-" + s.Name).ToArray()) : string.Empty;
            }
            _pagerAdapter.FilterSelected(selectBodyPart.DiagnosisCodeList);
            HideSoftInputWindow(daignosis_code_search);
        }

        public override void OnResume()
        {
            base.OnResume();
            // With Problems cleared, the load below skips binding, so no new list is built until
            // Problems is set again.
            superBillViewModel.Problems = null;
            LoadDataToDDListView();

        }

        public void LoadDataToDDListView()
        {
            try
            {
                if (superBillViewModel.Problems != null && superBillViewModel.Problems.Problems!=null)
                {



                    // OrderByDescending on a bool puts true first; the sort is stable, so each
                    // group keeps its original order.
                    var problems = superBillViewModel.Problems.Problems.OrderByDescending(d => d.IsActive.Equals(true)).ToList();

                    // A new adapter on every call, so each row's checked state is read fresh from
                    // the view model.
                    customAdapter = new DiagnosisDialogCustomAdapter(this, problems, selectedBodyPart, superBillViewModel);
                    listView.Adapter = customAdapter;


                }
            }
            catch (Exception ex)
            {
                superBillViewModel.PostException(ex);
            }

        }

        private void daignosis_code_search_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        private void daignosis_code_search_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                // Runs on a thread-pool task so typing does not wait on the lookup; errors there
                // are posted from that task.
                Task.Run(async () =>
                {
                    try
                    {
                        // Sends the full current text on every keystroke.
                        await superBillViewModel.GetCPTcodeList(e.Text.ToString());
                    }
                    catch (Exception taskEx)
                    {
                        superBillViewModel.PostException(taskEx);
                    }
                });
            }
            catch (Exception ex)
            {
                superBillViewModel.PostException(ex);
            }
        }


        private void daignosis_code_cancel_btn_Click(object sender, EventArgs e)
        {

            // Setting the text to empty raises TextChanged, which runs a lookup with an empty
            // string.
            if (!string.IsNullOrEmpty(daignosis_code_search.Text))
            {
                daignosis_code_search.Text = String.Empty;

            }
            HideSoftInputWindow(daignosis_code_search);
        }


        private void HideSoftInputWindow(object sender)
        {
            // Hides the keyboard using the field's window token; callers pass the search EditText.
            EditText _searchView = (EditText)sender;
            if (_searchView != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(_searchView.WindowToken, HideSoftInputFlags.None);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Hides the keyboard when the view goes away so it does not stay open over the screen
            // beneath.
            if (daignosis_code_search != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(daignosis_code_search.WindowToken, HideSoftInputFlags.None);
            }
        }


    }
}
