namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Bottom menu item enumeration starts from 1 and should not follow index here
    /// </summary>
    public enum BottomMenuItems
    {
        /// <summary>
        /// Numbering starts at 1, so default(BottomMenuItems), which is 0, matches no member.
        /// </summary>
        DashBoard = 1,
        Schedules = 2,
        Billing_Claims = 3,
        Instant_Message = 4,
        Message_Center = 5,
        Manual_Dictation = 6,
        External_Attachment = 7,
        Settings = 8,
        Logout = 9,
        Profile = 10,
        My_Health = 11,
        Appointment = 12,
        Assessments = 13,
        Dictations = 14,
        Billing = 15,
        /// <summary>
        /// 16 is skipped, so eRx is 17.
        /// </summary>
        eRx = 17,
        Invite = 18,
        Patients=19,
		Telemedicine = 20
    }
}
