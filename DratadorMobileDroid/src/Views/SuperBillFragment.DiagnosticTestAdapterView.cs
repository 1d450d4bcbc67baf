/*
 * Builds the rows of the diagnostic test list in the super bill screen, where each entry of
 * diagnostictestList is either a group header (no ChiefComplaintBodyPart) or a body part row under
 * that header. Header rows summarise the active sides recorded in the view model's
 * GroupedChiefComplaintBodyParts, and tapping one flips IsChecked on every body row of the same
 * header, then asks the fragment's diagnostic_adapter to redraw. Body rows with IsChecked set show
 * side switches and a status spinner, seeded from the row itself and then from any matching new
 * entry in GroupedChiefComplaintBodyParts. The spinner handler writes the chosen status id back
 * into that same matching entry, so GetView and the handler must use the same matching rule.
 * Exceptions in each method are passed to the view model's PostException instead of being
 * rethrown.
 */
using Android.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using StickyListHeaders;
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Binding.Views;
using Dratador.Mobile.Core.ViewModels;
using Android.Graphics;
using Android.Net;
using Android.Util;
using Android.Content.PM;
using MvvmCross.Droid.Support.V4;
using Android.Content;
using Dratador.Mobile.Core.Model;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model.Superbill;
using Square.Timessquare;
using Android.Icu.Util;
using Dratador.Mobile.Core;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Service.Autofill;
using Android.Views.InputMethods;
using Newtonsoft.Json;
using static Android.Support.V4.Widget.SwipeRefreshLayout;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        public partial class DiagnosticTestCustomAdapter : BaseAdapter
        {
            /// <summary>
            /// Inflates a fresh layout on every call instead of reusing convertView, so each
            /// returned view gets its handlers attached exactly once. The row kind is chosen by
            /// ChiefComplaintBodyPart: null means a header row, otherwise a body part row. When the
            /// list is null or empty, or an exception is thrown before inflation, the convertView
            /// passed in is returned unchanged.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                try
                {
                    // An empty or missing list skips all binding; position is assumed to be a
                    // valid index whenever the list has items.
                    if (diagnostictestList != null && diagnostictestList.Count > 0)
                    {
                        var diagnostictestlistview = diagnostictestList[position];

                        // Header rows carry only DiagnosticHeader; their body parts are the
                        // following entries that share the same header text.
                        if (diagnostictestlistview.ChiefComplaintBodyPart == null)
                        {
                            convertView = inflater.Inflate(Resource.Layout.DiagnosticTestListHeaderItem, null);
                            var DiagnosisTestHeader = convertView.FindViewById<TextView>(Resource.Id.diagnosistesttxtLabel);
                            var DiagnosisTestHeaderRelativeLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.diagnostictestHeader);
                            var DiagnosisTestHeaderArrowIcon = convertView.FindViewById<ImageView>(Resource.Id.diagnostictestHeaderArrow);
                            DiagnosisTestHeader.Visibility = ViewStates.Visible;
                            DiagnosisTestHeader.Text = diagnostictestlistview.DiagnosticHeader;
                            DiagnosisTestHeaderRelativeLayout.Visibility = ViewStates.Visible;

                            var SelectedBodyPartDisplay = convertView.FindViewById<TextView>(Resource.Id.SelecetedBodyPartDisplay);
                            List<string> selectedBodyPartsList = new List<string>();
                            string SelectedBodyPartDiplayValue = "";
                            // Finds the view model group whose HeaderName matches this header; if
                            // there is none, the summary label keeps whatever text the layout
                            // gives it.
                            var bodyparts = _viewModel.GroupedChiefComplaintBodyParts.Where(g => g.HeaderName.Equals(diagnostictestList[position].DiagnosticHeader)).FirstOrDefault();
                            if (bodyparts != null)
                            {
                                // Every active side of every body part in the group adds one
                                // entry. For example, a body part "Knee" with active sides "Left"
                                // and "Right" yields "Knee - Left,Knee - Right".
                                foreach (var chiefComplaintBody in bodyparts.ChiefComplaintBodyPartsList)
                                {
                                    if (bodyparts.HeaderName.Equals(diagnostictestList[position].DiagnosticHeader))
                                    {
                                        foreach (var chiefComplaintBodyPartSide in chiefComplaintBody.ChiefComplaintBodyPartSidesList)
                                        {
                                            if (chiefComplaintBodyPartSide.IsActive)
                                            {
                                                selectedBodyPartsList.Add(chiefComplaintBody.Name + " - " + chiefComplaintBodyPartSide.Name);
                                            }
                                        }
                                        // The label is rewritten after each body part with the
                                        // list gathered so far, so after the loop it holds the
                                        // entries from all body parts in the group.
                                        SelectedBodyPartDiplayValue = string.Join(",", selectedBodyPartsList);
                                        SelectedBodyPartDisplay.Text = SelectedBodyPartDiplayValue;
                                    }
                                }
                            }

                            // The row was just inflated, so the view has no earlier handler; the
                            // handler added next is the one that runs on a tap.
                            DiagnosisTestHeaderRelativeLayout.Click -= (sender, evg) => { DiagnosisHeaderClick(sender, evg, DiagnosisTestHeaderArrowIcon); };
                            DiagnosisTestHeaderRelativeLayout.Click += (sender, evg) => { DiagnosisHeaderClick(sender, evg, DiagnosisTestHeaderArrowIcon); };
                            // DiagnosisHeaderClick reads this tag back as the index of the header
                            // entry in diagnostictestList, so the tag must stay equal to position.
                            DiagnosisTestHeaderRelativeLayout.Tag = position;
                        }
                        else
                        {
                            // Body rows use a separate layout; the selection table inside it is
                            // shown only while the row's IsChecked flag is set, which header taps
                            // flip.
                            convertView = inflater.Inflate(Resource.Layout.DiagnosticTestBodyListItem, null);
                            var SelectedBodyPartListLayout = convertView.FindViewById<TableLayout>(Resource.Id.SelectedBodyPartListViewItem);
                            var RelativeLayout_TouchListento_DiagnosisTest = convertView.FindViewById<RelativeLayout>(Resource.Id.RelativeLayout_TouchListento_DiagnosisTest);
                            RelativeLayout_TouchListento_DiagnosisTest.Visibility = ViewStates.Visible;

                            var chiefcomplaintbodypart = diagnostictestlistview.ChiefComplaintBodyPart;

                            // IsChecked decides whether the body part is drawn expanded under its
                            // header; unchecked rows only hide the selection table.
                            if (chiefcomplaintbodypart.IsChecked)
                            {
                                SelectedBodyPartListLayout.Visibility = ViewStates.Visible;
                                var dx = convertView.FindViewById<TextView>(Resource.Id.dt);
                                LinearLayout layout_1_dt = convertView.FindViewById<LinearLayout>(Resource.Id.layout_1_dt);
                                Android.Widget.Switch left_dt = convertView.FindViewById<Android.Widget.Switch>(Resource.Id.left_dt);
                                Android.Widget.Switch right_dt = convertView.FindViewById<Android.Widget.Switch>(Resource.Id.right_dt);
                                Android.Widget.Switch both_dt = convertView.FindViewById<Android.Widget.Switch>(Resource.Id.both_dt);
                                Android.Widget.Switch na_dt = convertView.FindViewById<Android.Widget.Switch>(Resource.Id.na_dt);
                                Android.Widget.Switch bilateral_dt = convertView.FindViewById<Android.Widget.Switch>(Resource.Id.bilateral_dt);
                                // The spinner is stored on the fragment, not kept locally, so
                                // after a redraw the field points at the spinner of the last
                                // checked body row that GetView bound.
                                _superBillFragment.diagnosis_code_text_dt = convertView.FindViewById<Spinner>(Resource.Id.diagnosis_code_text_dt);
                                var SelectedBodyPartSideItem = convertView.FindViewById<TextView>(Resource.Id.SelectedBodyPartSideItem);
                                var RightArrowImage = convertView.FindViewById<ImageView>(Resource.Id.RightArrowImage);
                                var DiagnosisItemView = convertView.FindViewById<View>(Resource.Id.DiagnosisItemView);

                                dx.Text = diagnostictestlistview.ChiefComplaintBodyPart.Name.ToString();

                                // The spinner lists diagnosis_statusField values in the
                                // dictionary's enumeration order; the later SetSelection calls
                                // look up indexes in the same Values sequence, so both rely on the
                                // dictionary not changing in between.
                                ArrayAdapter<string> diagnosispinner = new ArrayAdapter<string>(acontext, Android.Resource.Layout.SimpleSpinnerItem, diagnosis_statusField.Values.ToArray());
                                diagnosispinner.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                                _superBillFragment.diagnosis_code_text_dt.Adapter = diagnosispinner;

                                // Sides are matched to switches by case-insensitive name against
                                // "left", "right", "both", "bilateral" and "na"; a side with any
                                // other name changes no switch. Each matched switch takes the
                                // side's name as its label and shows bold when active and normal
                                // when not.
                                foreach (var cc_body_part_side in diagnostictestlistview.ChiefComplaintBodyPart.ChiefComplaintBodyPartSidesList)
                                {
                                    // Switch Text is set here, and the previous-submission block
                                    // below matches side names against that Text, so this loop has
                                    // to run first.
                                    if (cc_body_part_side.Name.ToLower() == "left")
                                    {
                                        left_dt.Text = cc_body_part_side.Name;
                                        left_dt.Checked = cc_body_part_side.IsActive;
                                        if (cc_body_part_side.IsActive)
                                        {
                                            left_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                                        }
                                        else
                                        {
                                            left_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Normal);
                                        }
                                    }
                                    if (cc_body_part_side.Name.ToLower() == "right")
                                    {
                                        right_dt.Text = cc_body_part_side.Name;
                                        right_dt.Checked = cc_body_part_side.IsActive;
                                        if (cc_body_part_side.IsActive)
                                        {
                                            right_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                                        }
                                        else
                                        {
                                            right_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Normal);
                                        }
                                    }
                                    if (cc_body_part_side.Name.ToLower() == "both")
                                    {
                                        both_dt.Text = cc_body_part_side.Name;
                                        both_dt.Checked = cc_body_part_side.IsActive;
                                        if (cc_body_part_side.IsActive)
                                        {
                                            both_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                                        }
                                        else
                                        {
                                            both_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Normal);
                                        }
                                    }
                                    if (cc_body_part_side.Name.ToLower() == "bilateral")
                                    {
                                        bilateral_dt.Text = cc_body_part_side.Name;
                                        bilateral_dt.Checked = cc_body_part_side.IsActive;
                                        if (cc_body_part_side.IsActive)
                                        {
                                            bilateral_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                                        }
                                        else
                                        {
                                            bilateral_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Normal);
                                        }
                                    }
                                    if (cc_body_part_side.Name.ToLower() == "na")
                                    {
                                        na_dt.Text = cc_body_part_side.Name;
                                        na_dt.Checked = cc_body_part_side.IsActive;
                                        if (cc_body_part_side.IsActive)
                                        {
                                            na_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                                        }
                                        else
                                        {
                                            na_dt.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Normal);
                                        }
                                    }
                                }

                                // Called after the switches hold their initial state and before
                                // their change handlers are attached.
                                DisplayDiagnosisTestSeletedBodyParts(diagnostictestlistview.ChiefComplaintBodyPart);

                                // The handlers are attached only after the initial Checked values
                                // are set, so seeding the switches from the model does not go
                                // through DT_left_CheckedChange. All five switches send events to
                                // the same handler, which gets the row's entry, the side label and
                                // the switch that changed.
                                left_dt.CheckedChange -= (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, left_dt); };
                                left_dt.CheckedChange += (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, left_dt); };

                                right_dt.CheckedChange -= (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, right_dt); };
                                right_dt.CheckedChange += (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, right_dt); };

                                both_dt.CheckedChange -= (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, both_dt); };
                                both_dt.CheckedChange += (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, both_dt); };

                                bilateral_dt.CheckedChange -= (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, bilateral_dt); };
                                bilateral_dt.CheckedChange += (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, bilateral_dt); };

                                na_dt.CheckedChange -= (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, na_dt); };
                                na_dt.CheckedChange += (checksender, evg) => { DT_left_CheckedChange(checksender, evg, diagnostictestlistview, SelectedBodyPartSideItem, na_dt); };

                                // Tapping the row area passes the expandable section, the row
                                // entry, the arrow image and the divider view to
                                // DaignosticTextView_Click, which can then show or hide them.
                                RelativeLayout_TouchListento_DiagnosisTest.Click -= (switchsender, evg) => { DaignosticTextView_Click(switchsender, evg, layout_1_dt, diagnostictestlistview, RightArrowImage, DiagnosisItemView); };
                                RelativeLayout_TouchListento_DiagnosisTest.Click += (switchsender, evg) => { DaignosticTextView_Click(switchsender, evg, layout_1_dt, diagnostictestlistview, RightArrowImage, DiagnosisItemView); };
                                // The status handler captures this row's entry, so a selection on
                                // this spinner updates the matching entry in the view model rather
                                // than the row itself.
                                _superBillFragment.diagnosis_code_text_dt.ItemSelected -= (spinnerSender, ItemSelectedEvg) => { Diagnosis_status_field_spinner(spinnerSender, ItemSelectedEvg, diagnostictestlistview); };
                                _superBillFragment.diagnosis_code_text_dt.ItemSelected += (spinnerSender, ItemSelectedEvg) => { Diagnosis_status_field_spinner(spinnerSender, ItemSelectedEvg, diagnostictestlistview); };

                                //If any previous submission of body parts exists then binding to the off context body part switches
                                if (_viewModel.GroupedChiefComplaintBodyParts != null && _viewModel.GroupedChiefComplaintBodyParts.Count > 0)
                                {
                                    // Only the first group whose HeaderName equals this row's
                                    // header is examined; the break below stops the search there,
                                    // whether or not a body part matched.
                                    foreach (var cc_bodypart in _viewModel.GroupedChiefComplaintBodyParts)
                                    {
                                        if (cc_bodypart.HeaderName.Equals(diagnostictestlistview.DiagnosticHeader))
                                        {
                                            // A match needs the same body part Id, a
                                            // DiagnosticTestCategoryId equal to the Id of the
                                            // first DiagnosticTestHeader whose Name is this
                                            // header, and IsNew set on both the stored body part
                                            // and this row. If no DiagnosticTestHeader has that
                                            // Name, First throws, the catch posts the exception
                                            // and the row is returned partly bound.
                                            var body_part_show = cc_bodypart.ChiefComplaintBodyPartsList
                                            .Where(s => s.Id.Equals(diagnostictestlistview.ChiefComplaintBodyPart.Id)
                                            && s.DiagnosticTestCategoryId == _viewModel.DiagnosticTestHeader.Where((dt) => dt.Name.Equals(diagnostictestlistview.DiagnosticHeader)).First().Id
                                            && s.IsNew.Equals(true)
                                            && diagnostictestlistview.ChiefComplaintBodyPart.IsNew.Equals(true)).FirstOrDefault();
                                            if (body_part_show != null)
                                            {
                                                // IsSelected on the stored entry decides whether the
                                                // expandable section and its divider start shown or
                                                // hidden.
                                                if (body_part_show.IsSelected)
                                                {
                                                    layout_1_dt.Visibility = ViewStates.Visible;
                                                    DiagnosisItemView.Visibility = ViewStates.Visible;
                                                }
                                                else
                                                {
                                                    layout_1_dt.Visibility = ViewStates.Gone;
                                                    DiagnosisItemView.Visibility = ViewStates.Gone;
                                                }

                                                // Each stored side is mapped to a switch by exact,
                                                // case-sensitive comparison with the switch labels
                                                // set earlier; a side whose name matches no label is
                                                // skipped.
                                                Android.Widget.Switch child_prev_body_part = null;
                                                foreach (var body_part_LR in body_part_show.ChiefComplaintBodyPartSidesList)
                                                {
                                                    child_prev_body_part = null;
                                                    if (body_part_LR.Name == left_dt.Text)
                                                    {
                                                        child_prev_body_part = left_dt;
                                                    }
                                                    else if (body_part_LR.Name == right_dt.Text)
                                                    {
                                                        child_prev_body_part = right_dt;
                                                    }
                                                    else if (body_part_LR.Name == both_dt.Text)
                                                    {
                                                        child_prev_body_part = both_dt;
                                                    }
                                                    else if (body_part_LR.Name == bilateral_dt.Text)
                                                    {
                                                        child_prev_body_part = bilateral_dt;
                                                    }
                                                    else if (body_part_LR.Name == na_dt.Text)
                                                    {
                                                        child_prev_body_part = na_dt;
                                                    }

                                                    // Stored sides can only switch on a control here,
                                                    // never switch it off. The change handlers are
                                                    // already attached at this point, so a switch that
                                                    // goes from off to on raises CheckedChange.
                                                    if (child_prev_body_part != null)
                                                    {
                                                        if (body_part_LR.IsActive)
                                                        {
                                                            child_prev_body_part.Checked = body_part_LR.IsActive;
                                                        }
                                                    }
                                                }

                                                // A status id of zero or none leaves the spinner at
                                                // its default first item.
                                                if (body_part_show.DiagnosticTestStatusId > 0)
                                                {
                                                    string diagnosticteststatusselectedvalue = string.Empty;
                                                    diagnosis_statusField.TryGetValue(body_part_show.DiagnosticTestStatusId.Value, out diagnosticteststatusselectedvalue);
                                                    // The stored id is turned into its display text, and
                                                    // the spinner is set to that text's position in the
                                                    // dictionary's Values order, the same order used to
                                                    // fill the adapter.
                                                    _superBillFragment.diagnosis_code_text_dt.SetSelection(diagnosis_statusField.Values.ToList().IndexOf(diagnosticteststatusselectedvalue));
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }

                                // Rows not marked IsNew are existing records: they are always
                                // shown expanded, and every control, the arrow and the tap area
                                // are disabled so the record cannot be edited.
                                if (!diagnostictestlistview.ChiefComplaintBodyPart.IsNew)
                                {
                                    layout_1_dt.Visibility = ViewStates.Visible;
                                    DiagnosisItemView.Visibility = ViewStates.Visible;
                                    // Disabling the switches blocks user taps; their Checked state
                                    // still comes from the side loop above.
                                    left_dt.Enabled = false;
                                    right_dt.Enabled = false;
                                    both_dt.Enabled = false;
                                    na_dt.Enabled = false;
                                    bilateral_dt.Enabled = false;
                                    _superBillFragment.diagnosis_code_text_dt.Enabled = false;
                                    RightArrowImage.Enabled = false;
                                    RightArrowImage.Visibility = ViewStates.Invisible;
                                    RelativeLayout_TouchListento_DiagnosisTest.Enabled = false;
                                    if (diagnostictestlistview.ChiefComplaintBodyPart.DiagnosticTestStatusId > 0)
                                    {
                                        string diagnosticteststatusselectedvalue = string.Empty;
                                        diagnosis_statusField.TryGetValue(diagnostictestlistview.ChiefComplaintBodyPart.DiagnosticTestStatusId.Value, out diagnosticteststatusselectedvalue);
                                        _superBillFragment.diagnosis_code_text_dt.SetSelection(diagnosis_statusField.Values.ToList().IndexOf(diagnosticteststatusselectedvalue));
                                    }
                                }

                                // The arrow is drawn as a background, and IsSelected picks the
                                // collapse or expand drawable for it.
                                if (chiefcomplaintbodypart.IsSelected)
                                {
                                    RightArrowImage.Invalidate();
                                    // Resource id 0 clears any foreground image, so only the
                                    // background arrow is drawn.
                                    RightArrowImage.SetImageResource(0);
                                    RightArrowImage.SetBackgroundResource(Resource.Drawable.DiagnosticCollapseArrow);
                                }
                                else
                                {
                                    RightArrowImage.Invalidate();
                                    RightArrowImage.SetImageResource(0);
                                    RightArrowImage.SetBackgroundResource(Resource.Drawable.DiagnosticExpandArrow);
                                }
                            }
                            else
                            {
                                // Unchecked body rows still return a view; only the selection
                                // table inside it is hidden, so the row collapses under its
                                // header.
                                SelectedBodyPartListLayout.Visibility = ViewStates.Gone;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while binding is reported through the view model, and whatever
                    // view was built so far is still returned.
                    _superBillFragment.ViewModel.PostException(ex);
                }
                // This is the newly inflated view when binding ran, or the original convertView
                // when the list was empty.
                return convertView;
            }

            /// <summary>
            /// Uses the header row's tag to find its header text, then flips IsChecked on every
            /// body row with the same DiagnosticHeader. For example, tapping the header at position
            /// 0 when positions 1 and 2 share its header and are checked sets both to unchecked.
            /// The arrow icon is passed in but not used here.
            /// </summary>
            void DiagnosisHeaderClick(object sender, EventArgs evg, ImageView DiagnosisHeaderArrowIcon)
            {
                try
                {
                    // The tag was set to the row's position in GetView, so it indexes
                    // diagnostictestList directly; a redraw resets it to the current position.
                    var SelectedDiagnosisHeader = (int)(sender as RelativeLayout).Tag;
                    var diagnosticbodypartIndex = diagnostictestList[SelectedDiagnosisHeader];

                    // Header entries have no ChiefComplaintBodyPart and are skipped; only body
                    // rows under the tapped header are flipped.
                    foreach (var item in diagnostictestList)
                    {
                        if (diagnosticbodypartIndex.DiagnosticHeader.Equals(item.DiagnosticHeader) && item.ChiefComplaintBodyPart != null)
                        {
                            if (item.ChiefComplaintBodyPart.IsChecked)
                            {
                                item.ChiefComplaintBodyPart.IsChecked = false;
                            }
                            else
                            {
                                item.ChiefComplaintBodyPart.IsChecked = true;
                            }
                        }
                    }
                    // Redrawing through the fragment's adapter makes GetView run again, which
                    // shows or hides each body row's selection table according to the new
                    // IsChecked values.
                    _superBillFragment.diagnostic_adapter.NotifyDataSetChanged();
                }
                catch(Exception ex)
                {
                    _superBillFragment.ViewModel.PostException(ex);
                }
            }


            /// <summary>
            /// Called whenever a body row's status spinner changes selection. It maps the selected
            /// display text back to its diagnosis_statusField key and stores that key as
            /// DiagnosticTestStatusId on the matching entry in the view model.
            /// </summary>
            void Diagnosis_status_field_spinner(object spinnerSender, AdapterView.ItemSelectedEventArgs e,
                                                    CheifComplaintsBodypartsResponse DiagnosticBodyPart)
            {
                try
                {
                    var spinner = spinnerSender as Spinner;
                    // Finds the first dictionary entry whose value equals the spinner's text; if
                    // none matches, FirstOrDefault returns a default pair and its default key is
                    // used.
                    var id = diagnosis_statusField.Where(s => s.Value == spinner.SelectedItem.ToString()).FirstOrDefault().Key;
                    foreach (var bd in _viewModel.GroupedChiefComplaintBodyParts)
                    {
                        if (bd.HeaderName.Equals(DiagnosticBodyPart.DiagnosticHeader))
                        {
                            // Uses the same match as GetView (same Id, the category Id of the
                            // first DiagnosticTestHeader with this header's Name, IsNew set on
                            // both), so the status written here is the one GetView reads back on
                            // the next redraw.
                            var body_part_show = bd.ChiefComplaintBodyPartsList
                            .Where(s => s.Id.Equals(DiagnosticBodyPart.ChiefComplaintBodyPart.Id)
                            && s.DiagnosticTestCategoryId == _viewModel.DiagnosticTestHeader.Where((dt) => dt.Name.Equals(DiagnosticBodyPart.DiagnosticHeader)).First().Id
                            && s.IsNew.Equals(true)
                            && DiagnosticBodyPart.ChiefComplaintBodyPart.IsNew.Equals(true)).FirstOrDefault();
                            if (body_part_show != null)
                            {
                                // Only a new entry found in the view model is updated; for rows
                                // that are not new, or that have no matching entry, the selection
                                // is not stored.
                                body_part_show.DiagnosticTestStatusId = id;
                            }
                            // Only the first group with this header is searched, the same as in
                            // GetView.
                            break;
                        }
                    }
                }
                catch(Exception ex)
                {
                    _superBillFragment.ViewModel.PostException(ex);
                }
            }
        }
    }
}
