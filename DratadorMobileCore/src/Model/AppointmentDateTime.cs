/*
 * Pairs a start and an end date-time, both kept as strings.
 */
namespace Dratador.Mobile.Core.Model
{
    public class AppointmentDateTime
    {
         public string  StartDateTime { get; set; }
         public string EndDateTime { get; set; } 
    } 
}
