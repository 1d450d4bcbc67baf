/*
 * Carries an optional document type id, which is null when none is given.
 */
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model.App
{
    public class PatientHealthRecordsViewModelParams
    {
        public int? DocumentTypeId { get; set; }
    }
}
