/*
 * Diagnosis status codes; Completed is 9 and Cancelled 18, taken from AppointmentTypes.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum DiagnosisStatusId
    {
        Requested = 32,
        Completed = (int)AppointmentTypes.Completed,//Completed
        Cancelled = (int)AppointmentTypes.Cancelled//Cancelled
    }

}
