/*
 * Groups a video-call subscriber with the layout that hosts it and its audio toggle button, so all
 * three can be handled as one unit.
 */
using System;
using Android.Widget;
using Com.Opentok.Android;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    public class SubscriberContainer
    {
        public RelativeLayout container;
        public ToggleButton toggleAudio;
        public Subscriber subscriber;
        /// <summary>
        /// The constructor does not set this handler, so it stays null until other code assigns it.
        /// </summary>
        public EventHandler toggleAudioClick;

        public SubscriberContainer(RelativeLayout container, ToggleButton toggleAudio, Subscriber subscriber)
        {
            this.container = container;
            this.toggleAudio = toggleAudio;
            this.subscriber = subscriber;
        }
    }
}
