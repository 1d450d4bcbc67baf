/*
 * Surgery history models, both deriving from APIResponse: a list wrapper and a per-surgery record
 * with name, description, patient id and audit fields.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientSurgeryList : APIResponse
    {
        /// <summary>
        /// Starts with an empty list, so reading or adding works before any data is assigned.
        /// </summary>
        public PatientSurgeryList()
        {
            PatientSurgeries = new List<PatientSurgery>();
        }
        public List<PatientSurgery> PatientSurgeries { get; set; }
    }

    public class PatientSurgery : APIResponse
    {
        public int? SurgeryId { get; set; }
        public long? PatientId { get; set; }
        public string SurgeryName { get; set; }
        public string SurgeryDescription { get; set; }
        public long? CreatedBy { get; set; }

        public DateTime? CreatedDate { get; set; }

        public long? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
