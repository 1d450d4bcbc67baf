using System;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// Wraps a click handler so that a second tap within a short time is ignored.
    /// </summary>
    public class SingleClick
    {
        static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(1000);
        readonly EventHandler _handler;
        DateTime _lastClick = DateTime.MinValue;

        public SingleClick(EventHandler handler)
        {
            _handler = handler;
        }

        public void Click(object sender, EventArgs e)
        {
            var now = DateTime.UtcNow;
            if (now - _lastClick < Interval)
                return;
            _lastClick = now;
            _handler?.Invoke(sender, e);
        }
    }
}
