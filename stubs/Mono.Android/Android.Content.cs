// Stand-in for Mono.Android (Android.Content, .PM, .Res, Android.Database, Android.Net, Android.Provider, Android.Preferences): compile shapes only, no behaviour.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater", InputMethodService = "input_method",
            MediaProjectionService = "media_projection", PrintService = "print", FingerprintService = "fingerprint",
            AudioService = "audio", ConnectivityService = "connectivity", LocationService = "location", TelephonyService = "phone";
        public virtual Android.Content.Res.AssetManager Assets => null;
        public virtual Android.Content.Res.Resources Resources => null;
        public virtual ContentResolver ContentResolver => null;
        public virtual Context ApplicationContext => null;
        public virtual Android.Content.PM.PackageManager PackageManager => null;
        public virtual string PackageName => null;
        public virtual Java.Lang.Object GetSystemService(string name) => null;
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => null;
        public string GetString(int resId) => null;
        public virtual void StartActivity(Intent intent) { }
        public virtual void StartActivity(Type type) { }
        public virtual Java.IO.File[] GetExternalCacheDirs() => null;
        public virtual Java.IO.File GetExternalFilesDir(string type) => null;
        public virtual Java.IO.File CacheDir => null;
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => null;
    }
    public enum FileCreationMode { Private = 0 }
    public class ContextWrapper : Context { }
    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL", ActionGetContent = "android.intent.action.GET_CONTENT",
            ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT", ActionPick = "android.intent.action.PICK",
            ActionView = "android.intent.action.VIEW", ActionSend = "android.intent.action.SEND",
            CategoryOpenable = "android.intent.category.OPENABLE", ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE",
            ExtraMimeTypes = "android.intent.extra.MIME_TYPES", ExtraStream = "android.intent.extra.STREAM";
        public Intent() { }
        public Intent(string action) { }
        public Intent(string action, Android.Net.Uri uri) { }
        public Intent(Context packageContext, Type type) { }
        public ClipData ClipData { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => null;
        public ActivityFlags Flags { get; set; }
        public static Intent CreateChooser(Intent target, string title) => target;
        public Intent AddCategory(string category) => this;
        public Intent AddFlags(ActivityFlags flags) => this;
        public Intent SetFlags(ActivityFlags flags) => this;
        public Intent SetAction(string action) => this;
        public Intent SetType(string type) => this;
        public Intent SetDataAndType(Android.Net.Uri data, string type) => this;
        public Intent PutExtra(string name, string value) => this;
        public Intent PutExtra(string name, bool value) => this;
        public Intent PutExtra(string name, int value) => this;
        public Intent PutExtra(string name, long value) => this;
        public Intent PutExtra(string name, string[] value) => this;
        public Intent PutExtra(string name, Android.OS.IParcelable value) => this;
        public Intent PutExtra(string name, Android.OS.Bundle value) => this;
        public bool HasExtra(string name) => false;
        public void RemoveExtra(string name) { }
        public string GetStringExtra(string name) => null;
        public IList<string> GetStringArrayListExtra(string name) => null;
        public bool GetBooleanExtra(string name, bool defaultValue) => defaultValue;
        public int GetIntExtra(string name, int defaultValue) => defaultValue;
    }
    [Flags] public enum ActivityFlags { NewTask = 268435456, ClearTop = 67108864, ClearTask = 32768, GrantReadUriPermission = 1, GrantWriteUriPermission = 2, NoHistory = 1073741824, SingleTop = 536870912 }
    public sealed class ClipData : Java.Lang.Object
    {
        public int ItemCount => 0;
        public Item GetItemAt(int index) => null;
        public class Item : Java.Lang.Object { public Android.Net.Uri Uri => null; public string Text => null; }
    }
    public abstract class ContentResolver : Java.Lang.Object
    {
        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => null;
        public System.IO.Stream OpenOutputStream(Android.Net.Uri uri) => null;
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
        public string GetType(Android.Net.Uri uri) => null;
    }
    public class ContentUris : Java.Lang.Object
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => contentUri;
    }
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
    }
    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
        bool Commit();
    }
    public interface IDialogInterface : Android.Runtime.IJavaObject { void Dismiss(); void Cancel(); }
    public interface IDialogInterfaceOnMultiChoiceClickListener : Android.Runtime.IJavaObject { void OnClick(IDialogInterface dialog, int which, bool isChecked); }
    public class DialogClickEventArgs : EventArgs { public int Which => 0; }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, KeyboardHidden = 32 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    [Flags] public enum PackageInfoFlags { MetaData = 128 }
    public enum Permission { Granted = 0, Denied = -1 }
    public abstract class PackageManager : Java.Lang.Object
    {
        public const string FeatureMicrophone = "android.hardware.microphone", FeatureCamera = "android.hardware.camera";
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => null;
        public bool HasSystemFeature(string name) => false;
    }
    public class PackageInfo : Java.Lang.Object { public string VersionName => null; public int VersionCode => 0; }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }
    public class Configuration : Java.Lang.Object { public Orientation Orientation { get; set; } }
    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration => null;
        public Android.Util.DisplayMetrics DisplayMetrics => null;
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => null;
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
        public string GetString(int id) => null;
        public int GetColor(int id) => 0;
        public float GetDimension(int id) => 0;
    }
    public sealed class AssetManager : Java.Lang.Object
    {
        public System.IO.Stream Open(string fileName) => null;
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        void Close();
        int GetColumnIndexOrThrow(string columnName);
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        bool MoveToFirst();
        bool MoveToNext();
        int Count { get; }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => null;
        public static Uri FromFile(Java.IO.File file) => null;
        public string Authority => null;
        public string LastPathSegment => null;
        public string Path => null;
        public string Scheme => null;
        public string SchemeSpecificPart => null;
        public override string ToString() => null;
    }
}

namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ExtraOutput = "output";
        public sealed class Audio : Java.Lang.Object { public sealed class Media : Java.Lang.Object { public static Android.Net.Uri ExternalContentUri => null; } }
        public sealed class Images : Java.Lang.Object { public sealed class Media : Java.Lang.Object { public static Android.Net.Uri ExternalContentUri => null; } }
        public sealed class Video : Java.Lang.Object { public sealed class Media : Java.Lang.Object { public static Android.Net.Uri ExternalContentUri => null; } }
    }
    public sealed class DocumentsContract : Java.Lang.Object
    {
        public static string GetDocumentId(Android.Net.Uri documentUri) => null;
        public static bool IsDocumentUri(Android.Content.Context context, Android.Net.Uri uri) => false;
    }
    public sealed class ContactsContract : Java.Lang.Object { }
}

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) => null;
    }
}
