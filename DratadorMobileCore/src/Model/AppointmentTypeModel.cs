/*
 * Wraps a list of AppointmentType items; the constructor sets an empty list, so a fresh instance
 * holds no null list.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class AppointmentTypeModel : APIResponse
    {
        public AppointmentTypeModel()
        {
            this.AppointmentTypeList = new List<AppointmentType>();
        }
        public List<AppointmentType> AppointmentTypeList { get; set; }
    }
}
