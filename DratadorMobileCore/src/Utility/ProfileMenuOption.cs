namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Profile menu option
    /// </summary>
    public enum ProfileMenuOption
    {
        /// <summary>
        /// Implicit values 0 to 6 in the listed order.
        /// </summary>
        BodyMeasurements,
        DemographicInformation,
        Forms,
        History,
        Insurance,
        Medication,
        Records,
        // Icon-converter options; they follow the values above
        Availability, Certification, Preference, Proficiency, ProfileInfo, Payment
    }
}
