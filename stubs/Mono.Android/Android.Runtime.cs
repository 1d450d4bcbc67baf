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
    public sealed class Manifest
    {
        public sealed class Permission { }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { }
        public RegisterAttribute(string name, string signature, string connector) { }
        public bool DoNotGenerateAcw { get; set; }
    }
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
    public static class ResourceIdManager { public static void UpdateIdValues() { } }
    public static class JNIEnv { }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        public Bundle() { }
        public void PutBoolean(string key, bool value) { }
        public void PutString(string key, string value) { }
        public void PutInt(string key, int value) { }
        public bool GetBoolean(string key) => false;
        public string GetString(string key) => null;
        public int GetInt(string key) => 0;
    }
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        public bool PostDelayed(Action action, long delayMillis) => false;
        public bool Post(Action action) => false;
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
    }
    public sealed class Looper : Java.Lang.Object { public static Looper MainLooper => null; }
    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28 }
    public class Build : Java.Lang.Object
    {
        public static string Manufacturer => null;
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
        public static string DirectoryPictures => "Pictures";
        public static string DirectoryDownloads => "Download";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => null;
    }
    public sealed class CancellationSignal : Java.Lang.Object { public bool IsCanceled => false; }
    public sealed class ParcelFileDescriptor : Java.Lang.Object { public Java.IO.FileDescriptor FileDescriptor => null; }
    public interface IParcelable : Android.Runtime.IJavaObject { }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
}
