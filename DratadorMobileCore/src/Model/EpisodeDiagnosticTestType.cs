/*
 * Pairs an integer test type id with its name.
 */
namespace Dratador.Mobile.Core.Model
{
    public class EpisodeDiagnosticTestType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
