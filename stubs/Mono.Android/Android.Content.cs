// Stand-in for Mono.Android (Android.Content, .PM, .Res, Android.Database, Android.Net, Android.Provider, Android.Preferences, Android.Locations): compile shapes only, no behaviour.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater", LocationService = "location", FingerprintService = "fingerprint", InputMethodService = "input_method",
            MediaProjectionService = "media_projection", PrintService = "print";
        public virtual Android.Content.Res.AssetManager Assets => null;
        public virtual Android.Content.Res.Resources Resources => null;
        public virtual ContentResolver ContentResolver => null;
        public virtual Context ApplicationContext => null;
        public virtual Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();
        public virtual string PackageName => null;
        public virtual Java.Lang.Object GetSystemService(string name) => null;
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => null;
        public string GetString(int resId) => null;
        public virtual void StartActivity(Intent intent) { }
        public virtual Java.IO.File[] GetExternalCacheDirs() => null;
    }
    public class ContextWrapper : Context { }
    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL", ActionView = "android.intent.action.VIEW", ActionGetContent = "android.intent.action.GET_CONTENT",
            ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT", ActionPick = "android.intent.action.PICK",             CategoryOpenable = "android.intent.category.OPENABLE", ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE",
            ExtraMimeTypes = "android.intent.extra.MIME_TYPES";
        public Intent() { }
        public Intent(string action) { }
        public Intent(string action, Android.Net.Uri uri) { }
        public Intent(Context packageContext, Type type) { }
        public ClipData ClipData { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => null;
        public static Intent CreateChooser(Intent target, string title) => target;
        public Intent AddCategory(string category) => this;
        public Intent SetAction(string action) => this;
        public Intent SetType(string type) => this;
        public Intent PutExtra(string name, string value) => this;
        public Intent PutExtra(string name, bool value) => this;
        public Intent PutExtra(string name, int value) => this;
        public Intent PutExtra(string name, long value) => this;
        public Intent PutExtra(string name, string[] value) => this;
        public Intent PutExtra(string name, Android.OS.IParcelable value) => this;
        public Intent PutExtra(string name, Android.OS.Bundle value) => this;
        public Intent PutExtra(string name, Java.IO.ISerializable value) => this;
        public bool HasExtra(string name) => false;
        public void RemoveExtra(string name) { }
        public string GetStringExtra(string name) => null;
        public IList<string> GetStringArrayListExtra(string name) => null;
    }
    public sealed class ClipData : Java.Lang.Object
    {
        public int ItemCount => 0;
        public Item GetItemAt(int index) => null;
        public class Item : Java.Lang.Object { public Android.Net.Uri Uri => null; }
    }
    public abstract class ContentResolver : Java.Lang.Object
    {
        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => null;
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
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
    public class DialogMultiChoiceClickEventArgs : EventArgs { public int Which => 0; public bool IsChecked => false; }
}

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }
    public enum ScreenOrientation { Unspecified = -1, Portrait = 1 }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
    public enum LaunchMode { SingleTop = 1 }
    [Flags] public enum PackageInfoFlags { MetaData = 128 }
    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureMicrophone = "android.hardware.microphone";
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo();
        public bool HasSystemFeature(string name) => false;
    }
    public class PackageInfo : Java.Lang.Object { public string VersionName => null; public int VersionCode => 0; }
}

namespace Android.Content.Res
{
    public enum Orientation { Landscape = 2 }
    public class Configuration : Java.Lang.Object { public Orientation Orientation { get; set; } }
    public class ColorStateList : Java.Lang.Object { }
    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration => null;
        public Android.Util.DisplayMetrics DisplayMetrics => null;
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => null;
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
    }
    public sealed class AssetManager : Java.Lang.Object
    {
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
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        public static Uri Parse(string uriString) => null;
        public static Uri FromFile(Java.IO.File file) => null;
        public string Authority => null;
        public string LastPathSegment => null;
        public string Path => null;
        public string Scheme => null;
        public string SchemeSpecificPart => null;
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
        public sealed class Files : Java.Lang.Object { public static Android.Net.Uri GetContentUri(string volumeName) => null; }
    }
    public sealed class DocumentsContract : Java.Lang.Object
    {
        public static string GetDocumentId(Android.Net.Uri documentUri) => null;
        public static bool IsDocumentUri(Android.Content.Context context, Android.Net.Uri uri) => false;
    }
    public sealed class Settings : Java.Lang.Object { public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS"; }
    public sealed class ContactsContract : Java.Lang.Object
    {
        public sealed class CommonDataKinds : Java.Lang.Object
        {
            public sealed class Phone : Java.Lang.Object { public static Android.Net.Uri ContentUri => null; public static string Number => null; }
        }
    }
}

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) => null;
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object { public double Latitude => 0; public double Longitude => 0; }
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network";
        public bool IsProviderEnabled(string provider) => false;
        public Location GetLastKnownLocation(string provider) => null;
    }
}
