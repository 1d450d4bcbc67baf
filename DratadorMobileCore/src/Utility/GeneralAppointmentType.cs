using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Utility
{
    public enum GeneralAppointmentType
    {
        PatientOnline = GeneralAppointmentTypes.Online,
        PatientInPerson = GeneralAppointmentTypes.Inperson
    }
}
