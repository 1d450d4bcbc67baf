// Stand-in for the OpenTok Android SDK (Com.Opentok.Android, video sessions): compile shapes only, no behaviour.
using Android.Content;

namespace Com.Opentok.Android
{
    public class OpentokError : Java.Lang.Object { public string Message => null; }
    public class Connection : Java.Lang.Object { public string Data => null; }
    public class Stream : Java.Lang.Object { public string StreamId => null; public Connection Connection => null; }
    public class Session : Java.Lang.Object
    {
        public void SetSessionListener(ISessionListener listener) { }
        public void SetSignalListener(ISignalListener listener) { }
        public void Connect(string token) { }
        public void Disconnect() { }
        public void Publish(PublisherKit publisher) { }
        public void Unpublish(PublisherKit publisher) { }
        public void Subscribe(SubscriberKit subscriber) { }
        public void Unsubscribe(SubscriberKit subscriber) { }
        public void SendSignal(string type, string data) { }
        public void OnPause() { }
        public void OnResume() { }
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context, string apiKey, string sessionId) { }
            public virtual Session Build() => null;
        }
        public interface ISessionListener : global::Android.Runtime.IJavaObject
        {
            void OnConnected(Session p0);
            void OnDisconnected(Session p0);
            void OnError(Session p0, OpentokError p1);
            void OnStreamDropped(Session p0, Stream p1);
            void OnStreamReceived(Session p0, Stream p1);
        }
        public interface ISignalListener : global::Android.Runtime.IJavaObject
        {
            void OnSignalReceived(Session p0, string p1, string p2, Connection p3);
        }
    }
    public class PublisherKit : Java.Lang.Object
    {
        public virtual global::Android.Views.View View => null;
        public virtual Stream Stream => null;
        public virtual string Name { get; set; }
        public virtual bool PublishAudio { get; set; }
        public virtual bool PublishVideo { get; set; }
        public virtual void SetPublisherListener(IPublisherListener listener) { }
        public virtual void SetStyle(string key, string value) { }
        public virtual void Destroy() { }
        public interface IPublisherListener : global::Android.Runtime.IJavaObject
        {
            void OnError(PublisherKit p0, OpentokError p1);
            void OnStreamCreated(PublisherKit p0, Stream p1);
            void OnStreamDestroyed(PublisherKit p0, Stream p1);
        }
    }
    public class Publisher : PublisherKit
    {
        public virtual void CycleCamera() { }
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public virtual Builder Name(string name) => this;
            public virtual PublisherKit Build() => null;
        }
    }
    public class SubscriberKit : Java.Lang.Object
    {
        public virtual global::Android.Views.View View => null;
        public virtual Stream Stream => null;
        public virtual bool SubscribeToAudio { get; set; }
        public virtual void SetStyle(string key, string value) { }
        public virtual void Destroy() { }
    }
    public class Subscriber : SubscriberKit
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context, Stream stream) { }
            public virtual SubscriberKit Build() => null;
        }
    }
}
