// Stand-in for Mono.Android (Android.Runtime, Android.OS, Android): compile shapes only, no behaviour.
using System;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Layout
        {
            public const int SimpleDropDownItem1Line = 17367050, SimpleListItem1 = 17367043, SimpleListItemChecked = 17367045,
                SimpleSpinnerDropDownItem = 17367049, SimpleSpinnerItem = 17367048;
        }
        public sealed class Drawable { public const int IcDialogInfo = 17301659; }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { }
    }
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
    public static class ResourceIdManager { public static void UpdateIdValues() { } }
    public static class JNIEnv { }
    public static class Extensions { public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => null; }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        public Bundle() { }
        public void PutBoolean(string key, bool value) { }
        public void PutString(string key, string value) { }
        public string GetString(string key) => null;
    }
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public bool PostDelayed(Action action, long delayMillis) => false;
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
    }
    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24, P = 28 }
    public class Build : Java.Lang.Object
    {
        public static string Model => null;
        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => null;
        }
    }
    public class Environment : Java.Lang.Object
    {
        public static Java.IO.File ExternalStorageDirectory => null;
    }
    public sealed class CancellationSignal : Java.Lang.Object { public bool IsCanceled => false; public void Cancel() { } }
    public sealed class ParcelFileDescriptor : Java.Lang.Object { public Java.IO.FileDescriptor FileDescriptor => null; }
    public interface IParcelable : Android.Runtime.IJavaObject { }
}

namespace Android.Runtime
{
}
