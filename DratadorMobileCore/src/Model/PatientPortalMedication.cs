/*
 * Defines one medication entry with no base type, plus a list wrapper on top of APIResponse. The
 * wrapper's constructor creates that list empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientPortalMedication
    {
        public long? Id { get; set; }
        public long? PatientId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public long? CreatedBy { get; set; }
    }

    public class PatientPortalMedications : APIResponse
    {
        public PatientPortalMedications()
        {
            PatientMedicalHistorylist = new List<PatientPortalMedication>();
        }
        public List<PatientPortalMedication> PatientMedicalHistorylist { get; set; }
    }
}
