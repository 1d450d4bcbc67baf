/*
 * Body naming an appointment, an email address and a mobile number, with a creator id and a Header
 * status block.
 */
namespace Dratador.Mobile.Core.Model
{
    public class SendPatientMailSMSPostData
    {
        public SendPatientMailSMSPostData()
        {
        }

        public long AppointmentId { get; set; }
        public string EmailId { get; set; }
        public string MobileNumber { get; set; }
        public long CreatedBy { get; set; }
        public Header Header { get; set; }
    }
}
