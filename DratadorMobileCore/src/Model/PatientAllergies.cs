/*
 * Records one patient allergy with name, description and audit fields on top of APIResponse. The
 * ids and dates use Nullable, so they read null until set.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class PatientAllergies : APIResponse
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<long> PatientId { get; set; }
        public Nullable<long> CreatedBy { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public Nullable<long> ModifiedBy { get; set; }
        public Nullable<DateTime> ModifiedDate { get; set; }
    }
}
