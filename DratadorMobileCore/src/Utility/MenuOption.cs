/*
 * Menu options numbered from 0 in declaration order, so inserting a member shifts every later
 * value.
 */
namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Menu option
    /// </summary>
    public enum MenuOption
    {
        /// <summary>
        /// Dashboard is 0, the enum's default value.
        /// </summary>
        Dashboard,
        Schedules,
        MyCases,
        InstantMessage,
        MessageCentre,
        InboxMessage,
        SentMessage,
        DraftMessage,
        MyTasks,
        Reminders,
        Alert,
        Rx,
        Logout,
        BillingClaims,
        ExternalDictation,
        ExternalAttachment,
        LoginAsDifferentAccount,
        // Icon-converter options; they follow the values above
        PatientChart, EmergencyDashboard, AmbulatoryDashboard, AmbulatoryDashboardRCM, DischargedDashboard, Dictations, Settings,
        reporting, Caseload, MyCaseload, SupervisorOptions, All_Patients, CodingReview, LabsReview, CodeLookup,
        /// <summary>
        /// MyTask and Schedule alias MyTasks (8) and Schedules (1), adding names without values;
        /// placing them last leaves CodeLookup at 31.
        /// </summary>
        MyTask = MyTasks,
        Schedule = Schedules,
    }
}
