// Stand-in for support-library namespaces the Droid files import without using a type from them.
namespace Android.Support.Constraint { internal static class Placeholder { } }
namespace Android.Support.V4.Content.Res { internal static class Placeholder { } }
namespace Android.Support.V4.Graphics.Drawable { internal static class Placeholder { } }
namespace Android.Support.V4.Media { internal static class Placeholder { } }
namespace Android.Support.V4.Media.Session { internal static class Placeholder { } }
namespace Android.Support.V4.OS { internal static class Placeholder { } }
namespace Android.Support.V4.Provider { internal static class Placeholder { } }
namespace Android.Support.V4.Util { internal static class Placeholder { } }
