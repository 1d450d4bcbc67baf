/*
 * Describes one appointment type: identity, names, audit fields, optional duration, category, CPT
 * code and an IsSelected flag.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class AppointmentType : APIResponse
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Non-nullable, so an unset creation date reads as DateTime.MinValue, while ModifiedDate
        /// stays null instead.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long CreatedBy { get; set; }
        public long? ModifiedBy { get; set; }
        public int? DurationInMinutes { get; set; }
        public int? CategoryId { get; set; }
        public string CPTCode { get; set; }
        public string ShortName { get; set; }
        public bool IsSelected { get; set; }
    }
}
