namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Legal Section Menu Options
    /// </summary>
    public enum LegalSettingsMenuOption
    {
        /// <summary>
        /// Implicit values 0 to 2, so inserting a member shifts every one after it.
        /// </summary>
        PrivacyPolicy,
        TermsOfUse,
        HIPAAAuthorization

    }
}
