// Stand-in for Microsoft AppCenter (crash and analytics reporting): compile shapes only, no behaviour.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }
}
namespace Microsoft.AppCenter.Analytics { internal static class Placeholder { } }
