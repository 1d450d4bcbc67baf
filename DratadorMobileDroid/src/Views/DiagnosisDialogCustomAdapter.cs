/*
 * Binds each diagnosis in the list it is given to a checkbox row and keeps the current body part's
 * diagnosis codes in step with those checkboxes. GetView asks the view model whether a row's
 * diagnosis is already attached to the body part whose id the owning dialog holds, and checks the
 * box to match. Toggling a box reverses that state in the view model, adding or removing the code
 * and flipping the matching problem's IsActive flag. It then asks the dialog to rebuild the list,
 * so every row is redrawn from view-model state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Each row is a checkbox whose checked state is read from the view model, not from any state
    /// kept in the adapter.
    /// </summary>
    public class DiagnosisDialogCustomAdapter : BaseAdapter
    {
        readonly LayoutInflater inflater;
        /// <summary>
        /// Rows in display order; the dialog supplies it already sorted with active problems first,
        /// and a null list gives zero rows.
        /// </summary>
        private List<ProblemMaster> list;
        /// <summary>
        /// Owning dialog; supplies the body part id for lookups and rebuilds the list after each
        /// toggle.
        /// </summary>
        private DiagnosisDialogFragment diagnosisDialogFragment;
        private ChiefComplaintBodyPart selectedBodyPart;
        private SuperBillViewModel superBillViewModel;
        /// <summary>
        /// Created empty here and not filled by this adapter, so each rebuild starts with an empty
        /// list.
        /// </summary>
        public List<string> selectedItems;

        public DiagnosisDialogCustomAdapter(DiagnosisDialogFragment diagnosisDialogFragment, List<ProblemMaster> list, ChiefComplaintBodyPart selectedBodyPart, SuperBillViewModel superBillViewModel)
        {
            this.diagnosisDialogFragment = diagnosisDialogFragment;
            this.list = list;
            this.selectedBodyPart = selectedBodyPart;
            this.superBillViewModel = superBillViewModel;
            // The inflater comes from the dialog's context, so the dialog must be attached when
            // the adapter is built.
            inflater = (LayoutInflater)diagnosisDialogFragment.Context.GetSystemService(Context.LayoutInflaterService);
            selectedItems = new List<string>();
        }

        public override int Count
        {
            get
            {
                if (list != null)
                {
                    return list.Count;
                }
                return 0;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// Each call inflates a new row, so the handler attached below belongs to that row and the
        /// item it shows.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ProblemMaster DiagnosisItem = list[position];
            convertView = inflater.Inflate(Resource.Layout.diagnosis_list_item_text, null);
            CheckBox diagnosisDialogListItemTextView = convertView.FindViewById<CheckBox>(Resource.Id.diagnosis_dialog_list_item_textview);
            LinearLayout DiagnosisCodeHeaderLayout = convertView.FindViewById<LinearLayout>(Resource.Id.diagnosis_dialog_list_layout);
            // Row text is the code, then " -- ", then the name; with ICD10 "A12" and name "Pain"
            // it reads "A12 -- Pain".
            ISpannable spannable = new SpannableString(String.Format("{0} -- {1}", DiagnosisItem.ICD10, DiagnosisItem.Name));
            // Bolds only the code: for "A12 -- Pain" the span covers characters 0 to 3.
            spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, DiagnosisItem.ICD10.Length, SpanTypes.ExclusiveInclusive);
            diagnosisDialogListItemTextView.TextFormatted = spannable;
            // A non-null result means this diagnosis, matched on ICD10, name and SNOMED code, is
            // already attached to the body part.
            var diagnosisCode = superBillViewModel.GetBodyPartDiagnosisCode(diagnosisDialogFragment._bodyPartId, DiagnosisItem.ICD10, DiagnosisItem.Name, DiagnosisItem.SnomedCode);

            if (diagnosisCode != null)
            {
                diagnosisDialogListItemTextView.Checked = true;
                diagnosisDialogListItemTextView.SetTypeface(diagnosisDialogListItemTextView.Typeface, TypefaceStyle.Normal);
                DiagnosisCodeHeaderLayout.SetBackgroundColor(Color.ParseColor("#F2F7FD"));
            }
            else
            {
                diagnosisDialogListItemTextView.Checked = false;
                diagnosisDialogListItemTextView.SetTypeface(diagnosisDialogListItemTextView.Typeface, TypefaceStyle.Normal);
                DiagnosisCodeHeaderLayout.SetBackgroundColor(Color.ParseColor("#F2F7FD"));
            }

            diagnosisDialogListItemTextView.CheckedChange -= (object diagnosiscodesender, CompoundButton.CheckedChangeEventArgs eArgs) => { DiagnosisDialogListItem_CheckedChange(diagnosiscodesender, eArgs, diagnosisDialogListItemTextView, DiagnosisCodeHeaderLayout, DiagnosisItem); };
            diagnosisDialogListItemTextView.CheckedChange += (object diagnosiscodesender, CompoundButton.CheckedChangeEventArgs eArgs) => { DiagnosisDialogListItem_CheckedChange(diagnosiscodesender, eArgs, diagnosisDialogListItemTextView, DiagnosisCodeHeaderLayout, DiagnosisItem); };
            return convertView;
        }

        /// <summary>
        /// Decides what to do by looking the code up again in the view model, not by reading
        /// e.IsChecked, so the view model's state is what gets toggled.
        /// </summary>
        private void DiagnosisDialogListItem_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e, CheckBox diagnosisDialogListItemTextView, LinearLayout DiagnosisCodeHeaderLayout, ProblemMaster diagnosisName)
        {
            var diagnosisCode = superBillViewModel.GetBodyPartDiagnosisCode(diagnosisDialogFragment._bodyPartId, diagnosisName.ICD10, diagnosisName.Name, diagnosisName.SnomedCode);
            if (diagnosisCode != null)
            {
                diagnosisDialogListItemTextView.Checked = false;
                diagnosisDialogListItemTextView.SetTypeface(diagnosisDialogListItemTextView.Typeface, TypefaceStyle.Normal);
                DiagnosisCodeHeaderLayout.SetBackgroundColor(Color.ParseColor("#F2F7FD"));
                // Removes the existing entry from the body part's list, which leaves the dialog's
                // OK step without this code.
                superBillViewModel.GetBodyPartById(diagnosisDialogFragment._bodyPartId).DiagnosisCodeList.Remove(diagnosisCode);
                // Finds the first problem matching on ICD10, name and SNOMED code; if none
                // matches, only the removal above takes effect.
                var Item = superBillViewModel.Problems.Problems.Where(p => p.ICD10 == diagnosisName.ICD10 && p.Name.Equals(diagnosisName.Name) && p.SnomedCode.Equals(diagnosisName.SnomedCode)).FirstOrDefault();
                if (Item != null)
                {
                    Item.IsActive = false;
                }
            }
            else
            {
                diagnosisDialogListItemTextView.Checked = true;
                diagnosisDialogListItemTextView.SetTypeface(diagnosisDialogListItemTextView.Typeface, TypefaceStyle.Normal);
                DiagnosisCodeHeaderLayout.SetBackgroundColor(Color.ParseColor("#F2F7FD"));
                // Uses the same match as the removal branch, so the object added below is the view
                // model's problem instance.
                var Item = superBillViewModel.Problems.Problems.Where(p => p.ICD10 == diagnosisName.ICD10 && p.Name.Equals(diagnosisName.Name) && p.SnomedCode.Equals(diagnosisName.SnomedCode)).FirstOrDefault();
                if(Item != null)
                {
                    Item.IsActive = true;
                    // Adds only when a matching problem exists, so a row with no match stays
                    // unattached even though its box was checked.
                    superBillViewModel.GetBodyPartById(diagnosisDialogFragment._bodyPartId).DiagnosisCodeList.Add(Item);
                }
                    
            }

            // Rebuilds the adapter so the new active problem moves to the top and every row
            // redraws from view-model state.
            diagnosisDialogFragment.LoadDataToDDListView();
        }
    }
}
