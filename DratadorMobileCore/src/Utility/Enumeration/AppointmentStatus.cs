/*
 * Status codes; Cancelled and CheckedOut take AppointmentTypes values, giving 18 and 39.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum AppointmentStatus
    {
        Cancelled = (int) AppointmentTypes.Cancelled,
        CheckedIn = 38,
        CheckedOut = (int) AppointmentTypes.Checked_out
    }
}
