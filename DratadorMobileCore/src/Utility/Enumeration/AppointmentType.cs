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

    public enum EpisodeAppointmentTypes
    {
        Procedure = AppointmentTypes.Surgery
    }

    public enum TelemedicineDisplayMode
    {
        Upcoming = 1,
        Past = 2
    }

    /// <summary>
    /// Virtual visit status ids (Account/GetVirtualVisitStatuses: 1 Scheduled, 2 Completed); No Show follows as 3.
    /// </summary>
    public enum TelemedicineAppointmentStatus
    {
        NoShow = 3
    }

    /// <summary>
    /// Which list opens the appointment status sheet: 0 is the upcoming tab, this one the past tab.
    /// </summary>
    public enum StatusNotificationTypes
    {
        TelemedicineAppointmentNotification = 1
    }
}
