namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Specialist Referrals  class contains the parameters of the episode specialists details.
    /// </summary>
    public class SpecialistReferrals : APIResponse
    {
        /// <summary>
        /// Property that holds the specialist referral id.
        /// </summary>
        public long? SpecialistReferralId { get; set; }

        /// <summary>
        /// Property that holds the member id.
        /// </summary>
        public long? MemberId { get; set; }

        /// <summary>
        /// Property that holds the provider name.
        /// </summary>
        public string ProviderName { get; set; }
    }
}
