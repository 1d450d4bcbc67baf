/*
 * Records one vitals entry for a patient, with height and weight as strings and an optional height
 * unit id.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class PatientPortalVitals : APIResponse
    {
        public Nullable<long> PatientId { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public Nullable<long> CreatedBy { get; set; }
        public Nullable<int> HeightUnitId { get; set; }
    }
}
