namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Settings menu Option
    /// </summary>
    public enum SettingsMenuOption
    {
        /// <summary>
        /// Implicit values 0 to 5. MenuConfiguration and Logout carry different numbers in other
        /// menu enums.
        /// </summary>
        UpdateProfile,
        InsuranceInfo,
        PasswordReset,
        PinReset,
        MenuConfiguration,
        Logout,
        // Icon-converter options; they follow the values above
        General, Reports, Security, Labs, Meetings
    }
}
