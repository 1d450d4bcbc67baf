using Android.Webkit;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// Keeps the pages a web view opens inside that web view.
    /// </summary>
    public class HybridWebViewClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            view.LoadUrl(url);
            return true;
        }
    }
}
