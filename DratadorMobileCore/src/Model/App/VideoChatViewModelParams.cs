/*
 * Video session data: session, app and token ids, user identity strings, an optional appointment
 * id, and Schedule and TelMedScheduleDetails objects, each null until set.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class VideoChatViewModelParams
    {
        public String SessionId { set; get; }
        public String AppId { set; get; }
        public String TokenId { set; get; }
        public String UserId { get; set; }
        public String UserName { get; set; }
        public String DisplayName { get; set; }
        public Int64? AppointmentId { get; set; }
        public Schedule ScheduleParams { set; get; }
        public TelMedScheduleDetails TelMedScheduleParams { set; get; }
    }
}
