/*
 * Holds update-check flags for an optional or forced update, plus store URL, numeric version,
 * platform id and alert message.
 */
using Dratador.Mobile.Core.Model;
namespace Dratador.Mobile.Core.Model
{
    public class AppUpdate : APIResponse
    {
        public bool NeedAppUpdate { get; set; }
        public bool NeedForceUpdate { get; set; }
        public string AppStoreUrl { get; set; }
        public long? AppVersion { get; set; }
        public string PlatformTypeId { get; set; }
        public string AlertMessage { get; set; }
    }
}
