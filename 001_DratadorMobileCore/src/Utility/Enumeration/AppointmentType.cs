namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Appointment type ids the schedule treats as telehealth visits.
    /// </summary>
    public enum AppointmentType
    {
        OptimumTelehealth = 61,
        GenericTelehealth = 62,
        MedCostTelehealth = 63,
        CallToCall = 64,
        MarketPlaceTelehealth = 65
    }

    public enum ExamType
    {
        Surgery = AppointmentTypes.Surgery
    }

    public enum TelemedicineDisplayMode
    {
        Upcoming = 1,
        Past = 2
    }
}
