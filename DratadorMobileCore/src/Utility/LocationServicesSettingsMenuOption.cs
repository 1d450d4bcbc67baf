namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Location Services Settings Menu option
    /// </summary>
    public enum LocationServicesSettingsMenuOption
    {
        /// <summary>
        /// This is the only member, with implicit value 0.
        /// </summary>
        LocationSettings,
    }
}
