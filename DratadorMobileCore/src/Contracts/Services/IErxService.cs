using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Erx service.
    /// </summary>
    public interface IErxService
    {
        /// <summary>
        /// Gets the patient add eazy medication.
        /// </summary>
        /// <returns>The patient add eazy medication.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        /// <param name="MemberId">Member identifier.</param>
        Task<ErxModel> GetPatientAddEazyMedication(long PatientId, int? MemberId);
    }
}
