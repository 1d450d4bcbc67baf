using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Specialist Referral class contains the parameters of the episode specialists details.
    /// </summary>
    public class SpecialistReferral : APIResponse
    {
        /// <summary>
        /// Provider and speciality are created up front, so bindings can reach their members before
        /// any selection.
        /// </summary>
        public SpecialistReferral()
        {
            // A new referral has an empty provider until one is chosen.
            this.Provider = new Member();
            this.Speciality = new Speciality();
        }
        /// <summary>
        /// Property that holds the episode specialized details Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds the episode specialized details name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property that holds the status whether the episode specialized details is IsActive or not.
        /// </summary>
        public bool? IsActive { get; set; }

        /// <summary>
        /// Null until the referral has a saved id.
        /// </summary>
        public  long? EpisodeTreatmentSpecialistReferralId { get; set; }
        /// <summary>
        /// Property that holds the referred provider.
        /// </summary>
        public Member Provider { get; set; }

        /// <summary>
        /// Property that holds the referred speciality.
        /// </summary>
        public Speciality Speciality { get; set; }

    }

    /// <summary>
    /// Specialist Referral Model class implements the Response class.
    /// This holds the list of Superbill Specialists Referral object.
    /// </summary>
    public class SpecialistReferralModel : APIResponse
    {
        /// <summary>
        /// A public field, not a property; binding that only looks at properties will miss it.
        /// </summary>
        public List<Member> ProviderList;
        /// <summary>
        /// Constructor that initializes the specialist referral and provider lists.
        /// </summary>
        public SpecialistReferralModel()
        {
            // Both lists start empty so they can be filled at once.
            this.SpecialistReferral = new List<SpecialistReferral>();
            this.ProviderList = new List<Member>();
        }

        /// <summary>
        /// Property that holds the Specialist Referral List.
        /// </summary>
        public List<SpecialistReferral> SpecialistReferral { get; set; }
    }
}
