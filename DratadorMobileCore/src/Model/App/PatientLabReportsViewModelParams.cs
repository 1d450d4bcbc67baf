/*
 * Carries one optional episode diagnostic test id as a nullable long.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class PatientLabReportsViewModelParams
    {
        public long? EpisodeDiagnosticTestId { get; set; }
    }
}
