/*
 * Turns the superbill's diagnosis selections into data and screen rows, using the fragment's
 * ViewModel as the shared state throughout. MergeDiagnosis flattens the selected, new
 * chief-complaint body parts and the selected X-ray surgeries into one BodyPart list, loading each
 * source first if the ViewModel has not filled it. Two progress flags show or dismiss a single
 * progress bar as they change. DiagnosisCustomAdapter builds one row per chief-complaint body
 * part, with side switches, a comma-joined summary of the active sides and a chip for each
 * diagnosis code. Each row's events are wired to handlers that capture that row's body part.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Constraints;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using FFImageLoading;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android;
using Dratador.Mobile.Core.ViewModels;
using FFImageLoading.Views;
using static Android.Widget.RadioGroup;
using Dratador.Mobile.Core.Model.Superbill;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Android.Support.V4.App;
using Android.Runtime;
using System.Net.Http;
using System.Net.Http.Headers;
using Square.TimesSquare;
using Stream = System.IO.Stream;
using Android.Graphics.Drawables;
using Dratador.Mobile.Core;
using Java.Util;
using Android.Support.V4.Content;
using Android;
using Refractored.Controls;
using Android.Gms.Extensions;
using static Android.Support.V4.View.ViewPager;
using Android.Gms.Tasks;
using Android.Webkit;
using Android.Util;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        public partial class SamplePagerAdapter : PagerAdapter
        {
            /// <summary>
            /// Returns the BodyPart entries to merge. Chief-complaint entries come first, in group
            /// and side order, and X-ray entries follow. If both sources are still null after
            /// loading, the list is empty rather than null.
            /// </summary>
            public async Task<List<Dratador.Mobile.Core.Model.Superbill.BodyPart>> MergeDiagnosis()

            {
                List<Dratador.Mobile.Core.Model.Superbill.BodyPart> bodyParts = new List<Dratador.Mobile.Core.Model.Superbill.BodyPart>();
                // Loads the grouped body parts only when they are missing, so an existing
                // selection in the ViewModel is not reloaded and overwritten.
                if (_superbillFragment.ViewModel.GroupedChiefComplaintBodyParts == null)
                    await _superbillFragment.ViewModel.GetSuperBillDiagnosticTests();
                var comp = _superbillFragment.ViewModel.GroupedChiefComplaintBodyParts;
                if (comp != null)
                {
                    // Only body parts that are both selected and new are merged. Parts in the list
                    // that are selected but not new are left out.
                    comp.SelectMany(s => s.ChiefComplaintBodyPartsList).Where(s => s.IsSelected.Equals(true) && s.IsNew.Equals(true)).ToList().ForEach(bp =>
                    {
                        // Adds one entry per active side. A body part with Left and Right active
                        // yields two entries, each with its own side id.
                        bp.ChiefComplaintBodyPartSidesList.ForEach(side =>
                            {
                                if (side.IsActive)
                                {
                                    var newBodypart = new Dratador.Mobile.Core.Model.Superbill.BodyPart();
                                    newBodypart.BodyPartId = bp.Id;
                                    newBodypart.BodyPartSideId = side.Id;
                                    newBodypart.EpisodeDiagnosticTestTypeId = bp.DiagnosticTestCategoryId;
                                    // A null or zero test status falls back to 32, and any other
                                    // value passes through. For example, null gives 32, 0 gives 32
                                    // and 5 gives 5.
                                    newBodypart.StatusId = (bp.DiagnosticTestStatusId ?? 0) == 0 ? 32 : bp.DiagnosticTestStatusId;
                                    newBodypart.Comments = null;
                                    bodyParts.Add(newBodypart);
                                }
                            });
                        // This lookup searches every entry added so far, not just this part's. The
                        // fallback side 4 is added only when no entry with the same body part id
                        // and test category exists yet. That covers parts with no active side and
                        // does not repeat an id/category pair already listed by an earlier group.
                        if (bodyParts.Where(part => part.BodyPartId == bp.Id && part.EpisodeDiagnosticTestTypeId == bp.DiagnosticTestCategoryId).FirstOrDefault() == null) //if no side has been selected, by default assiging it to N/A side
                        {
                            var newBodypart = new Dratador.Mobile.Core.Model.Superbill.BodyPart();
                            newBodypart.BodyPartId = bp.Id;
                            newBodypart.BodyPartSideId = 4;
                            newBodypart.EpisodeDiagnosticTestTypeId = bp.DiagnosticTestCategoryId;
                            newBodypart.StatusId = (bp.DiagnosticTestStatusId ?? 0) == 0 ? 32 : bp.DiagnosticTestStatusId;
                            newBodypart.Comments = null;
                            bodyParts.Add(newBodypart);
                        }
                    });
                }

                // An empty search string is passed to populate the X-ray list when it has not been
                // loaded yet.
                if(_superbillFragment.ViewModel.XRaySurgeries == null)
                {
                    await _superbillFragment.ViewModel.GetXRayCPTCodes(string.Empty);
                }

                // Checked again because the load above can still leave the list null, in which
                // case no X-ray entries are added.
                if (_superbillFragment.ViewModel.XRaySurgeries != null)
                {
                    // Builds one fixed-shape entry per selected surgery. The surgery is identified
                    // only through Comments, as name and CPT joined by " - ". For example, Name
                    // "A" and CPT "B" give "A - B".
                    var xrayParts = _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Where(s => s.Selected.Equals(true)).Select(itemxray => new Dratador.Mobile.Core.Model.Superbill.BodyPart
                    {
                        BodyPartId = 13,
                        BodyPartSideId = 4, //No Modifier=4
                        EpisodeDiagnosticTestTypeId = 3, //X-Ray=3
                        StatusId = 32, // Id=32 -> Pending
                        Comments = itemxray.Name + " - " + itemxray.CPT,
                    }).ToList();
                    bodyParts.AddRange(xrayParts);
                }
                return bodyParts;
            }
            /// <summary>
            /// Setting this flag shows the progress bar when true and dismisses it when false. It
            /// shares the bar with isGetInProgress, so whichever flag was set last decides whether
            /// the bar is visible.
            /// </summary>
            public bool isSaveInProgress
            {
                get
                {
                    return _isSaveInProgress;
                }
                set
                {
                    _isSaveInProgress = value;
                    if (_isSaveInProgress)
                    {
                        ShowProgessBar();
                    }
                    else
                    {
                        DismissProgessBar();
                    }
                }
            }

            /// <summary>
            /// Drives the same progress bar as isSaveInProgress. Setting this to false dismisses
            /// the bar even while a save is still flagged.
            /// </summary>
            public bool isGetInProgress
            {
                get
                {
                    return _isGetInProgress;
                }
                set
                {
                    _isGetInProgress = value;
                    if (_isGetInProgress)
                    {
                        ShowProgessBar();
                    }
                    else
                    {
                        DismissProgessBar();
                    }
                }
            }
        }

        public partial class DiagnosisCustomAdapter : BaseAdapter
        {
            /// <summary>
            /// The owning fragment, read on every call for its ViewModel's chief-complaint body
            /// parts, which back this adapter's rows.
            /// </summary>
            SuperBillFragment _superBillFragment;
            private readonly LayoutInflater inflater;
            /// <summary>
            /// Reassigned in every GetView call, so it refers to the diagnosis button of the row
            /// built most recently.
            /// </summary>
            Button diagnosis_code;
            /// <summary>
            /// Kept so that UpdateSelectedBodyPartsList can get a layout inflater for each
            /// diagnosis-code chip.
            /// </summary>
            Context acontext;

            public DiagnosisCustomAdapter(Context context, SuperBillFragment superBillFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _superBillFragment = superBillFragment;
                acontext = context;
            }

            /// <summary>
            /// One row per chief-complaint body part. The count is 0 while ChiefComplaintBodyParts
            /// is null, so GetView is not called before the data exists.
            /// </summary>
            public override int Count
            {
                get
                {
                 
                    if (_superBillFragment.ViewModel.ChiefComplaintBodyParts != null)
                    {
                        return _superBillFragment.ViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Count;
                    }
                    else
                    {
                        return 0;                  
                    }                                  
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Returns the position itself rather than a body part object. Callers must look up the
            /// body part in the ViewModel list by that index.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            /// <summary>
            /// Each position reports its own view type, so the list never treats two rows as the
            /// same kind.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                Dratador.Mobile.Core.Model.Superbill.ChiefComplaintBodyPart chiefComplaintBodyPart = _superBillFragment.ViewModel.ChiefComplaintBodyParts.ChiefComplaintBodyPartsList[position];
                // A new row is inflated on every call and the recycled convertView is ignored.
                // Every widget and handler below belongs to a fresh view.
                convertView = this.inflater.Inflate(Resource.Layout.diagnosis_item, null);

                TextView group_bodyparts = convertView.FindViewById<TextView>(Resource.Id.diagnosis_row_Text);
                LinearLayout Simple_switch = convertView.FindViewById<LinearLayout>(Resource.Id.Step2linearlayout);
                LinearLayout bodyPartSide_Layout = convertView.FindViewById<LinearLayout>(Resource.Id.bodyPartSide_Layout);

                Switch Ch_left = convertView.FindViewById<Switch>(Resource.Id.Ch_left);
                Switch Ch_Right = convertView.FindViewById<Switch>(Resource.Id.Ch_Right);
                Switch Ch_both = convertView.FindViewById<Switch>(Resource.Id.Ch_both);
                Switch Ch_bilateral = convertView.FindViewById<Switch>(Resource.Id.Ch_bilateral);
                Switch Ch_na = convertView.FindViewById<Switch>(Resource.Id.Ch_na);

                diagnosis_code = convertView.FindViewById<Button>(Resource.Id.diagnosis_code_btn);
                group_bodyparts.Text = chiefComplaintBodyPart.Name.ToString();

                LinearLayout selectedBodyParts = convertView.FindViewById<LinearLayout>(Resource.Id.selctedBodyParts);
                ImageView diagnosis_arrowicon = convertView.FindViewById<ImageView>(Resource.Id.diagnosis_arrowicon);
                TextView selectedtextBodyParts = convertView.FindViewById<TextView>(Resource.Id.selectedtextBodyParts);
                // Labels each switch with the matching side's name, compared case-insensitively
                // against "left", "right", "both", "bilateral" and "na". A switch with no matching
                // side keeps its layout text.
                foreach (var side in chiefComplaintBodyPart.ChiefComplaintBodyPartSidesList)
                {
                    if (side.Name.ToLower() == "left")
                    {
                        Ch_left.Text = side.Name;
                    }
                    if (side.Name.ToLower() == "right")
                    {
                        Ch_Right.Text = side.Name;
                    }

                    if (side.Name.ToLower() == "both")
                    {
                        Ch_both.Text = side.Name;
                    }

                    if (side.Name.ToLower() == "bilateral")
                    {
                        Ch_bilateral.Text = side.Name;
                    }

                    if (side.Name.ToLower() == "na")
                    {
                        Ch_na.Text = side.Name;
                    }
                }

                // Fills the summary text with the names of the currently active sides before any
                // switch state is restored.
                DisplaySeletedBodyParts(chiefComplaintBodyPart, selectedtextBodyParts);

                // A single delegate is shared by all five switches. It captures this row's body
                // part and summary view, so any toggle updates that row's data and text.
                EventHandler<CompoundButton.CheckedChangeEventArgs> sideCheckedChangeHandler = (checksender, evg) => { Ch_left_CheckedChange(checksender, evg, chiefComplaintBodyPart, selectedtextBodyParts); };
                Ch_left.CheckedChange -= sideCheckedChangeHandler;
                Ch_Right.CheckedChange -= sideCheckedChangeHandler;
                Ch_both.CheckedChange -= sideCheckedChangeHandler;
                Ch_bilateral.CheckedChange -= sideCheckedChangeHandler;
                Ch_na.CheckedChange -= sideCheckedChangeHandler;

                diagnosis_code.Click -= (editSender, evg) => { Diagnosis_code_Click(editSender, evg, chiefComplaintBodyPart.Id, position); };
                diagnosis_code.TextChanged -= Diagnosis_code_TextChanged;


                Ch_left.CheckedChange += sideCheckedChangeHandler;
                Ch_Right.CheckedChange += sideCheckedChangeHandler;
                Ch_both.CheckedChange += sideCheckedChangeHandler;
                Ch_bilateral.CheckedChange += sideCheckedChangeHandler;
                Ch_na.CheckedChange += sideCheckedChangeHandler;
                diagnosis_code.Click += (editSender, evg) => { Diagnosis_code_Click(editSender, evg, chiefComplaintBodyPart.Id, position); };
                diagnosis_code.TextChanged += Diagnosis_code_TextChanged;

                // The side switches are shown only for a selected body part and are removed from
                // the layout otherwise.
                if (chiefComplaintBodyPart.IsSelected)
                {
                    bodyPartSide_Layout.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    bodyPartSide_Layout.Visibility = Android.Views.ViewStates.Gone;
                }

                // Rebuilds the diagnosis-code chips from the body part's current
                // DiagnosisCodeList.
                UpdateSelectedBodyPartsList(chiefComplaintBodyPart, selectedBodyParts);
             
                // Toggling the row header is delegated with the side layout, body part and arrow
                // icon, so the handler can expand or collapse this row.
                Simple_switch.Click -= (switchsender, evg) => { Simple_switch_CheckedChange(switchsender, evg, bodyPartSide_Layout, chiefComplaintBodyPart, diagnosis_arrowicon); };
                Simple_switch.Click += (switchsender, evg) => { Simple_switch_CheckedChange(switchsender, evg, bodyPartSide_Layout, chiefComplaintBodyPart, diagnosis_arrowicon); };
                // Restores the saved state: a switch is bolded and checked when an active side's
                // name equals its label. Because the labels were copied from side names above, an
                // exact comparison is enough.
                foreach (var chiefComplaintSide in chiefComplaintBodyPart.ChiefComplaintBodyPartSidesList)
                {
                    if (chiefComplaintSide.Name == Ch_left.Text && chiefComplaintSide.IsActive)
                    {
                        Ch_left.SetTypeface(Ch_left.Typeface, TypefaceStyle.Bold);
                        // The handler is detached while Checked is set from saved data, so
                        // restoring the state does not run the toggle logic. It is reattached
                        // afterwards for user input.
                        Ch_left.CheckedChange -= sideCheckedChangeHandler;
                        Ch_left.Checked = true;
                        Ch_left.CheckedChange += sideCheckedChangeHandler;
                    }

                    if (chiefComplaintSide.Name == Ch_Right.Text && chiefComplaintSide.IsActive)
                    {
                        Ch_Right.SetTypeface(Ch_Right.Typeface, TypefaceStyle.Bold);
                        Ch_Right.CheckedChange -= sideCheckedChangeHandler;

                        Ch_Right.Checked = true;
                        Ch_Right.CheckedChange += sideCheckedChangeHandler;
                    }

                    if (chiefComplaintSide.Name == Ch_both.Text && chiefComplaintSide.IsActive)
                    {
                        Ch_both.SetTypeface(Ch_Right.Typeface, TypefaceStyle.Bold);
                        Ch_both.CheckedChange -= sideCheckedChangeHandler;

                        Ch_both.Checked = true;
                        Ch_both.CheckedChange += sideCheckedChangeHandler;
                    }

                    if (chiefComplaintSide.Name == Ch_bilateral.Text && chiefComplaintSide.IsActive)
                    {
                        Ch_bilateral.SetTypeface(Ch_Right.Typeface, TypefaceStyle.Bold);
                        Ch_bilateral.CheckedChange -= sideCheckedChangeHandler;

                        Ch_bilateral.Checked = true;
                        Ch_bilateral.CheckedChange += sideCheckedChangeHandler;
                    }

                    if (chiefComplaintSide.Name == Ch_na.Text && chiefComplaintSide.IsActive)
                    {
                        Ch_na.SetTypeface(Ch_Right.Typeface, TypefaceStyle.Bold);
                        Ch_na.CheckedChange -= sideCheckedChangeHandler;

                        Ch_na.Checked = true;
                        Ch_na.CheckedChange += sideCheckedChangeHandler;
                    }
                }
                // The arrow follows the same selection state as the side layout: up for a selected
                // part and down otherwise.
                if (chiefComplaintBodyPart.IsSelected)
                {
                    diagnosis_arrowicon.Invalidate();
                    // Clears any image source so that only the background drawable set next is
                    // drawn.
                    diagnosis_arrowicon.SetImageResource(0);
                    diagnosis_arrowicon.SetBackgroundResource(Resource.Drawable.upsarrowicon);
                }
                else
                {
                    diagnosis_arrowicon.Invalidate();
                    diagnosis_arrowicon.SetImageResource(0);
                    diagnosis_arrowicon.SetBackgroundResource(Resource.Drawable.downarrowicon);
                }

                return convertView;
            }
            /// <summary>
            /// Joins the names of active sides with commas and no spaces. For example, Left and
            /// Bilateral active give "Left,Bilateral", and no active side gives an empty text.
            /// </summary>
            private void DisplaySeletedBodyParts(Dratador.Mobile.Core.Model.Superbill.ChiefComplaintBodyPart bpObj, TextView selectedtextBodyParts)
            {
                List<ChiefComplaintBodyPartSide> resList = bpObj._chiefComplaintBodyPartSides.Where(s => s.IsActive).ToList();

                int len = resList.Count;
                if (len > 0)
                {
                    String[] list = new String[len];

                    for (int i = 0; i < len; i++)
                    {
                        list[i] = resList[i].Name;
                    }
                    selectedtextBodyParts.Text = String.Join(",", list);
                }
                else
                {
                    selectedtextBodyParts.Text = "";
                }
            }
            /// <summary>
            /// Clears the container and adds one chip per diagnosis code, so repeated calls do not
            /// duplicate chips. A null code list leaves the container empty.
            /// </summary>
            private void UpdateSelectedBodyPartsList(Dratador.Mobile.Core.Model.Superbill.ChiefComplaintBodyPart chiefComplaintBodyPart, LinearLayout selctedBodyParts)
            {
                if (selctedBodyParts.ChildCount > 0)
                {
                    selctedBodyParts.RemoveAllViews();
                }

                if (chiefComplaintBodyPart.DiagnosisCodeList != null)
                {
                    foreach (var v in chiefComplaintBodyPart.DiagnosisCodeList)
                    {
                        View view = ((LayoutInflater)acontext.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.sele_bodypart_dia_a_item, null, true);
                        var selected_diagnosis_item = view.FindViewById<LinearLayout>(Resource.Id.selected_diagnosis_item);
                        selected_diagnosis_item.SetBackgroundColor(Android.Graphics.Color.ParseColor("#eef1f9"));
                        var lp = new LinearLayout.LayoutParams(
                             ViewGroup.LayoutParams.MatchParent,
                             ViewGroup.LayoutParams.WrapContent
                            );
                        // Margins are given in pixels, so the visible spacing depends on screen
                        // density.
                        lp.SetMargins(8, 8, 8, 8);
                        selected_diagnosis_item.LayoutParameters = lp;
                        TextView SelectedBodypart = view.FindViewById<TextView>(Resource.Id.selected_Text);
                        SelectedBodypart.SetTextColor(Android.Graphics.Color.ParseColor("#1C223F"));
                        // The chip reads ICD10, a hyphen and the name, with only the ICD10 part
                        // bold. For example, ICD10 "A1" and Name "X" give "A1-X" with the first
                        // two characters bold. An empty ICD10 gives "-X" with no bold span.
                        var str = new SpannableString($"{v.ICD10}-{v.Name}");
                        if (!String.IsNullOrEmpty(v.ICD10))
                        {
                            str.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, v.ICD10.Length, SpanTypes.ExclusiveExclusive);
                        }
                        SelectedBodypart.TextFormatted = str;
                        selctedBodyParts.AddView(view);

                    }
                }
            }
            /// <summary>
            /// Removes every diagnosis code whose Name equals v, duplicates included, then redraws
            /// the chips for this body part.
            /// </summary>
            void SelectedBodypartItemIV_Click(object switchsender, EventArgs evg, string v, Dratador.Mobile.Core.Model.Superbill.ChiefComplaintBodyPart chiefComplaintBodyPart, LinearLayout selctedBodyParts)
            {
                if (chiefComplaintBodyPart.DiagnosisCodeList != null)
                {
                    // The matches are copied into a list first, so removing them from
                    // DiagnosisCodeList does not change the sequence being iterated.
                    var res = chiefComplaintBodyPart.DiagnosisCodeList.Where(s => s.Name.Equals(v)).ToList();
                    if (res != null)
                    {
                        if (selctedBodyParts.ChildCount > 0)
                        {
                            selctedBodyParts.RemoveAllViews();
                        }
                        foreach (var item in res)
                        {
                            chiefComplaintBodyPart.DiagnosisCodeList.Remove(item);
                        }
                        UpdateSelectedBodyPartsList(chiefComplaintBodyPart, selctedBodyParts);
                    }
                }
            }
            /// <summary>
            /// Attached in GetView to each row's diagnosis button, so it runs whenever that
            /// button's text changes.
            /// </summary>
            private void Diagnosis_code_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
            {
                string[] textStrings = e.Text.ToString().Split('~');

            }
        }
    }
}
