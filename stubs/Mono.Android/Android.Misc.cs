// Stand-in for Mono.Android (Android.Text, .Util, .Webkit, .Print, .Speech, .Media, .Hardware, .Telephony, .Icu): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.OS;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public System.Collections.Generic.IEnumerable<char> Text => null;
    }
    public interface IInputFilter : Android.Runtime.IJavaObject { }
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter { public InputFilterLengthFilter(int max) { } }
    [Flags] public enum InputTypes { ClassPhone = 3, TextVariationPhonetic = 192 }
    [Flags] public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34 }
    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); }
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        public SpannableString(string source) { }
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
    }
    public class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source) => null;
    }
}
namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object { public StyleSpan(Android.Graphics.TypefaceStyle style) { } }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject { }
    public enum ComplexUnitType { Sp = 2 }
    public enum DisplayMetricsDensity { Default = 160 }
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Xdpi => 160;
        public int HeightPixels => 0;
    }
    public sealed class Log : Java.Lang.Object
    {
        public static int Debug(string tag, string msg) => 0;
    }
}

namespace Android.Webkit
{
    public enum ClientError { }
    public class WebView : Android.Widget.AbsoluteLayout
    {
        public WebView(Context context, Android.Util.IAttributeSet attrs) { }
        protected WebView() { }
        public virtual WebSettings Settings => null;
        public virtual void SetWebViewClient(WebViewClient client) { }
        public virtual void LoadUrl(string url) { }
        public virtual void LoadData(string data, string mimeType, string encoding) { }
        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { }
    }
    public abstract class WebSettings : Java.Lang.Object
    {
        public abstract bool JavaScriptEnabled { get; set; }
    }
    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, [Android.Runtime.GeneratedEnum] ClientError errorCode, string description, string failingUrl) { }
    }
}
namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup { protected AbsoluteLayout() { } }
}

namespace Android.Print
{
    public enum PrintContentType { Document = 0 }
    public sealed class PageRange : Java.Lang.Object { public static PageRange AllPages => null; }
    public sealed class PrintAttributes : Java.Lang.Object { }
    public sealed class PrintDocumentInfo : Java.Lang.Object
    {
        public sealed class Builder : Java.Lang.Object
        {
            public Builder(string name) { }
            public Builder SetContentType(PrintContentType type) => this;
            public PrintDocumentInfo Build() => null;
        }
    }
    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);
        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);
        public abstract class LayoutResultCallback : Java.Lang.Object
        {
            public virtual void OnLayoutFinished(PrintDocumentInfo info, bool changed) { }
            public virtual void OnLayoutCancelled() { }
        }
        public abstract class WriteResultCallback : Java.Lang.Object
        {
            public virtual void OnWriteFinished(PageRange[] pages) { }
            public virtual void OnWriteFailed(string error) { }
        }
    }
    public sealed class PrintManager : Java.Lang.Object
    {
        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes) => null;
    }
    public sealed class PrintJob : Java.Lang.Object { }
}

namespace Android.Speech
{
    public class RecognizerIntent : Java.Lang.Object
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH", ExtraLanguage = "android.speech.extra.LANGUAGE",
            ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL", ExtraMaxResults = "android.speech.extra.MAX_RESULTS",
            ExtraPrompt = "android.speech.extra.PROMPT", ExtraResults = "android.speech.extra.RESULTS",
            ExtraSpeechInputCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS",
            ExtraSpeechInputMinimumLengthMillis = "android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS",
            ExtraSpeechInputPossiblyCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS",
            LanguageModelFreeForm = "free_form";
    }
}

namespace Android.Media
{
    public enum AudioSource { Mic = 1 }
    public enum OutputFormat { Mpeg4 = 2 }
    public enum AudioEncoder { Aac = 3 }
    public class MediaPlayer : Java.Lang.Object
    {
        public MediaPlayer() { }
        public event EventHandler Completion;
        public static MediaPlayer Create(Context context, Android.Net.Uri uri) => null;
        public virtual int CurrentPosition => 0;
        public virtual int Duration => 0;
        public virtual bool IsPlaying => false;
        public virtual void SetDataSource(string path) { }
        public virtual void Prepare() { }
        public virtual void Start() { }
        public virtual void Pause() { }
        public virtual void Stop() { }
        public virtual void Reset() { }
        public virtual void Release() { }
        public virtual void SeekTo(int msec) { }
    }
    public class MediaRecorder : Java.Lang.Object
    {
        public MediaRecorder() { }
        public virtual void SetAudioSource(AudioSource audioSource) { }
        public virtual void SetOutputFormat(OutputFormat outputFormat) { }
        public virtual void SetAudioEncoder(AudioEncoder audioEncoder) { }
        public virtual void SetAudioEncodingBitRate(int bitRate) { }
        public virtual void SetAudioSamplingRate(int samplingRate) { }
        public virtual void SetOutputFile(string path) { }
        public virtual void Prepare() { }
        public virtual void Start() { }
        public virtual void Stop() { }
        public virtual void Pause() { }
        public virtual void Resume() { }
        public virtual void Release() { }
    }
}
namespace Android.Media.Projection
{
    public sealed class MediaProjectionManager : Java.Lang.Object
    {
        public MediaProjection GetMediaProjection(int resultCode, Android.Content.Intent resultData) => null;
    }
    public sealed class MediaProjection : Java.Lang.Object { }
}

namespace Android.Hardware.Fingerprints
{
    public enum FingerprintAuthenticationFlags { None = 0 }
    public sealed class FingerprintManager : Java.Lang.Object
    {
        public bool HasEnrolledFingerprints => false;
        public bool IsHardwareDetected => false;
        public void Authenticate(CryptoObject crypto, Android.OS.CancellationSignal cancel, FingerprintAuthenticationFlags flags, AuthenticationCallback callback, Android.OS.Handler handler) { }
        public sealed class CryptoObject : Java.Lang.Object { }
        public sealed class AuthenticationResult : Java.Lang.Object { }
        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
            public virtual void OnAuthenticationFailed() { }
        }
    }
}
