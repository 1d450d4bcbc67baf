/*
 * Patient social-history record with an alcohol reference and its description, smoking and drug
 * flags, who created and changed it and when, and a Header status block.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class PatientSocialHistoryDetails
    {
        public int? Id { get; set; }
        public long? PatientId { get; set; }
        public int? PatientAlcoholId { get; set; }

        /// <summary>
        /// Nullable, so an unset answer stays null and is not read as false.
        /// </summary>
        public bool? Smoke { get; set; }

        public bool? Drug { get; set; }
        public long? CreatedBy { get; set; }

        public DateTime? CreatedDate { get; set; }

        public long? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }

        public string PatientAlcoholDescription { get; set; }
        public Header Header { get; set; }
    }
}
