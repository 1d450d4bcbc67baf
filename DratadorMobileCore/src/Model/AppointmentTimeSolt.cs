/*
 * A single time slot as an APIResponse: an id and two string forms of its time.
 */
namespace Dratador.Mobile.Core.Model
{
    public class AppointmentTimeSolt : APIResponse
    {
        public int Id { get; set; }
        public string Time { get; set; }
        public string StandardTime { get; set; }
    }
}
