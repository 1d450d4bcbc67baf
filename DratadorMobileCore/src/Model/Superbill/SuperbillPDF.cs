/*
 * Superbill PDF transfer record: appointment and detail ids, creator, file names and a
 * Base64Content string.
 */
using System;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SuperbillPDF : APIResponse
    {

        public int? Appointmentid { get; set; }
        public long? SuperbillDetailsid { get; set; }
        public long? CreatedBy { get; set; }
        public String FileName { get; set; }
        public String PhysicalFileName { get; set; }
        public string Base64Content { get; set; }
    }
}
