namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Different tabs on Settings page
    /// </summary>
    public enum ProviderSettingsMenuOption
    {
        /// <summary>
        /// Implicit values from 0. Reordering changes the number behind each settings tab.
        /// </summary>
        AccountSettings,
        NotificationSettings,
        SecuritySettings,
        LocationServices,
        MenuConfiguration,
        Legal,
        ContactUs
    }
}
