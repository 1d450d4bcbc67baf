namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Notification Settings Menu option
    /// </summary>
    public enum NotificationSettingsMenuOption
    {
        /// <summary>
        /// Values follow declaration order from 0, so new options belong at the end.
        /// </summary>
        NewAppointments,
        AppointmentReminders,
        SchedulerUpdates,
        VirtualCalls,
        NewMessages
    }
}
