/*
 * One patient document file with its physical name, type, category, provider, optional treatment
 * date, and folder and type ids. Derives from APIResponse.
 */
using System;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientDocument : APIResponse
    {
        public string PhysicalFileName { get; set; }
        public string DocumentTypeName { get; set; }
        public string DocumentCategory { get; set; }
        public string ProviderName { get; set; }
        public DateTime? TreatmentDate { get; set; }
        public long FolderId { get; set; }
        public long TypeId { get; set; }

    }

    
}
