/*
 * Pairs a provider patient with a case details object; both start null.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class ProviderPatientListViewModelParams
    {
        public ProviderPatient providerPatient { get; set; }
        public ProviderPatientCaseDetails providerPatientCaseDetails { get; set; }
    }
}
