// Stand-in for Mono.Android namespaces the Droid files import without using a type from them.
namespace Android.Animation { internal static class Placeholder { } }
namespace Android.Annotation { internal static class Placeholder { } }
namespace Android.App.Admin { internal static class Placeholder { } }
namespace Android.Bluetooth { internal static class Placeholder { } }
namespace Android.Graphics.Pdf { internal static class Placeholder { } }
namespace Android.Hardware { internal static class Placeholder { } }
namespace Android.Hardware.Display { internal static class Placeholder { } }
namespace Android.Icu.Util { internal static class Placeholder { } }
namespace Android.Media.Session { internal static class Placeholder { } }
namespace Android.Net.Http { internal static class Placeholder { } }
namespace Android.OS.Storage { internal static class Placeholder { } }
namespace Android.OS.Strictmode { internal static class Placeholder { } }
namespace Android.Service.Autofill { internal static class Placeholder { } }
namespace Android.Telephony { internal static class Placeholder { } }
namespace Android.Text.Format { internal static class Placeholder { } }
namespace Android.Views.Animations { internal static class Placeholder { } }
namespace Android.Text.Method { internal static class Placeholder { } }
namespace Android.Views.Accessibility { public class AccessibilityEvent : Java.Lang.Object { } }
namespace Java.Interop { internal static class Placeholder { } }
namespace Java.Lang.Ref { internal static class Placeholder { } }
namespace Java.Nio { internal static class Placeholder { } }
