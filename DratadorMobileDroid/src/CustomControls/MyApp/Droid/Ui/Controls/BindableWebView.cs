/*
 * WebView created from layout whose Text property loads an HTML string as the page and raises
 * HtmlContentChanged after each load, so a binding can both set and observe the content.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;
using Android.Widget;

namespace Dratador.Mobile.Droid.CustomControls.MyApp.Droid.Ui.Controls
{
    public class BindableWebView : WebView
    {
        string _text;

        public BindableWebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Null or empty text is ignored: the previous page and _text stay unchanged and no
                // event is raised.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _text = value;
                // The base URL and history URL are null. Setting the same text again reloads it
                // and fires the event again.
                LoadDataWithBaseURL(null, _text, "text/html", "utf-8", null);
                UpdatedHtmlContent();
            }
        }

        public event EventHandler HtmlContentChanged;

        void UpdatedHtmlContent()
        {
            var handler = HtmlContentChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
