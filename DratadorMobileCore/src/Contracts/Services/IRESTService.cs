using System.Threading.Tasks;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Interface to consume the rest web services APIs
    /// </summary>
    public interface IRESTService
    {
        /// <summary>
        /// Method which consume the get web service API
        /// </summary>
        /// <param name="url">API address</param>
        /// <returns>The generic serialised response object</returns>
        Task<T> GetData<T>(string url, bool isBackgroundProcess = false, bool isCircularProgress = false);

        /// <summary>
        /// Method which consume the post web service API
        /// </summary>
        /// <param name="url">API address</param>
        /// <param name="jsonData">The body data</param>
        Task<T> PostData<T>(string url, string jsonData, bool isBackgroundProcess = false, bool isCircularProgress = false, bool ignoreSettingToken = false);
    }
}
