namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Security settings menu option
    /// </summary>
    public enum SecuritySettingsMenuOption
    {
        /// <summary>
        /// Implicit values 0 to 3 in declared order.
        /// </summary>
        FingerprintLogIn,
        Password,
        ChangePin,
        Phone
    }
}
