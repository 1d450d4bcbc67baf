/*
 * Feeds a RecyclerView with a flat list that mixes section-header entries and care team member
 * entries. GetItemViewType marks an entry as a header when its AlphabeticHeader is non-empty.
 * OnCreateViewHolder inflates the layout for that type, and OnBindViewHolder fills it from the
 * entry at the same position. Errors while binding go to the view model's PostException and are
 * not passed on.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using System.Collections.Generic;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    public class PatientCareTeamListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The list is used as passed, not copied, so it must not change unless the adapter is
        /// told. Headers and members share this one index space.
        /// </summary>
        private List<CareTeamMember> _careTeamList;
        ProviderPatientCareTeamFragment _providerPatientCareTeamFragment;
        MainActivity _mainActivity;
        ProviderPatientCareTeamViewModel _providerPatientCareTeamViewModel;

        public PatientCareTeamListAdapter(MainActivity mainActivity, ProviderPatientCareTeamFragment providerPatientCareTeamFragment, List<CareTeamMember> careTeamList)
        {
            _mainActivity = mainActivity;
            _providerPatientCareTeamFragment = providerPatientCareTeamFragment;
            // The fragment's view model is kept only for error reporting, so the fragment must
            // already have its ViewModel when the adapter is built.
            _providerPatientCareTeamViewModel = providerPatientCareTeamFragment.ViewModel;
            _careTeamList = careTeamList;
        }

        public override int ItemCount { get { return _careTeamList.Count; } }

        // Return the current card's type; if header then 1, else 0
        public override int GetItemViewType(int position)
        {
            // Only AlphabeticHeader decides the type. An entry's type field is not read, so a
            // member whose AlphabeticHeader is non-empty would be drawn as a header.
            if (!string.IsNullOrEmpty(_careTeamList[position].AlphabeticHeader))
            {
                return 1;
            }
            return 0;
        }

        // Create a new card with the necessary XML layout file; differs between types
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            if (viewType == 0)
            {
                // If viewType is 0, then return a new care team member card
                var contactCard = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.patient_care_team_member, parent, false);
                return new PatientCareTeamItemViewHolder(contactCard);
            }
            if (viewType == 1)
            {
                // If viewType is 1, then return a new section header layout
                var headerCard = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.my_dratador_my_providers_list_section_header, parent, false);
                return new PatientCareTeamHeaderViewHolder(headerCard);
            }
            throw new Exception();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // The holder's exact runtime type, which OnCreateViewHolder chose from the view
                // type, picks the binding branch.
                if (holder.GetType() == typeof(PatientCareTeamHeaderViewHolder))
                {
                    (holder as PatientCareTeamHeaderViewHolder).PatientListHeader.Text = _careTeamList[position].AlphabeticHeader;
                }
                else
                {
                    PatientCareTeamItemViewHolder typeOneHolder = holder as PatientCareTeamItemViewHolder;
                    CareTeamMember careTeamMember = _careTeamList[position];

                    typeOneHolder.CareTeamMemberName.Text = careTeamMember.DisplayName;
                    typeOneHolder.CareTeamMemberSpecality.Text = careTeamMember.Speciality;

                    typeOneHolder.CareTeamMemberVisitCount.Text = careTeamMember.TotalNumberOfAppointments.ToString() + " visits";

                    // One or fewer appointments take the singular: 0 gives "0 visit", 1 gives "1
                    // visit", and 5 gives "5 visits".
                    typeOneHolder.CareTeamMemberVisitCount.Text = careTeamMember.TotalNumberOfAppointments <= 1
                        ? careTeamMember.TotalNumberOfAppointments.ToString() + " visit"
                        : careTeamMember.TotalNumberOfAppointments.ToString() + " visits";


                    // The null-conditional Trim sends a null, empty or whitespace-only photo value
                    // to the blank image branch.
                    if (!string.IsNullOrEmpty(careTeamMember.ProfilePhoto?.Trim()))
                    {
                        string imageUrl = careTeamMember.ProfilePhoto.Trim();
                        // Clears any blank background that the else branch left on a recycled
                        // holder, so it does not show around the loaded photo.
                        typeOneHolder.PatientCareMemberProfileImage.SetBackgroundResource(0);
                        // The loader retries a failed download three times with a 200 ms delay and
                        // downsamples the image to 300 by 300. It shows the same placeholder image
                        // while loading and on error.
                        ImageService.Instance.LoadUrl(imageUrl).LoadingPlaceholder("https://i.stack.imgur.com/l60Hf.png", FFImageLoading.Work.ImageSource.Url).ErrorPlaceholder("https://i.stack.imgur.com/l60Hf.png", FFImageLoading.Work.ImageSource.Url).Retry(3, 200).DownSample(300, 300).Into(typeOneHolder.PatientCareMemberProfileImage);
                    }
                    else
                    {
                        // A recycled holder may still show an earlier member's photo, so the
                        // bitmap is cleared before the blank drawable is applied.
                        typeOneHolder.PatientCareMemberProfileImage.SetImageBitmap(null);
                        typeOneHolder.PatientCareMemberProfileImage.SetBackgroundResource(Resource.Drawable.blank_provider_image);
                    }

                }
            }
            catch (Exception ex)
            {
                _providerPatientCareTeamViewModel.PostException(ex);
            }
        }
    }
}
