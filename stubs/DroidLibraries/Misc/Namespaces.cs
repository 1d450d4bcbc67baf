// Stand-in for namespaces of libraries the Droid files import but never call (PCLCrypto, Plugin.CurrentActivity, Acr.UserDialogs, Android.Gms.Extensions).
namespace PCLCrypto { internal static class Placeholder { } }
namespace Plugin.CurrentActivity { internal static class Placeholder { } }
namespace Acr.UserDialogs.Fragments { internal static class Placeholder { } }
namespace Android.Gms.Extensions { internal static class Placeholder { } }
