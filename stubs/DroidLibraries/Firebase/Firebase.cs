// Stand-in for Firebase (app init, Remote Config) and Google Play services tasks: compile shapes only, no behaviour.
namespace Android.Gms.Tasks
{
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsSuccessful { get; }
        public virtual Task AddOnCompleteListener(IOnCompleteListener listener) => this;
    }
    public interface IOnCompleteListener : Android.Runtime.IJavaObject { void OnComplete(Task task); }
}
namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp InitializeApp(Android.Content.Context context) => null;
    }
}
namespace Firebase.RemoteConfig
{
    public class FirebaseRemoteConfig : Java.Lang.Object
    {
        public static FirebaseRemoteConfig Instance => null;
        public virtual bool ActivateFetched() => false;
        public virtual Android.Gms.Tasks.Task Fetch(long cacheExpirationSeconds) => null;
        public virtual string GetString(string key) => null;
        public virtual void SetConfigSettings(FirebaseRemoteConfigSettings settings) { }
        public virtual void SetDefaults(int resourceId) { }
    }
    public class FirebaseRemoteConfigSettings : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder() { }
            public virtual FirebaseRemoteConfigSettings Build() => null;
        }
    }
}
