/*
 * Plays an uploaded video in its own activity, taking the address and display name from the "url"
 * and "filename" intent extras. The name is shown above a VideoView that has a media controller,
 * and playback starts only when a non-empty address was passed. Destroying the activity clears the
 * shared document-loaded flag.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;

using Dratador.Mobile.Droid.Utility;
using Android.Support.V7.App;
using Uri = Android.Net.Uri;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    [Activity(Label = "Video", Theme = "@style/MyTheme.Base")]
    public class ViewingUploadedVideoFileDialogFragment : AppCompatActivity
    {
        VideoView videoView;
        MediaController mediaControls;
     
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ViewingUploadedVideoFile);

                // A missing extra becomes an empty string, so the name shows blank and the player
                // stays idle instead of failing.
                string fileAttachmentUrl = Intent.GetStringExtra("url") ?? string.Empty;
                string fileName = Intent.GetStringExtra("filename") ?? string.Empty;

                TextView FileNameTxt = FindViewById<TextView>(Resource.Id.FileName);
                videoView = FindViewById<VideoView>(Resource.Id.videoView);
                FileNameTxt.Text = fileName;

                // OnCreate already runs on the UI thread, so this block runs at once.
                RunOnUiThread(() =>
                {
                    // The controller is created once and anchored to the video view so its
                    // playback controls appear over the video.
                    if (mediaControls == null)
                    {
                        mediaControls = new MediaController(this);
                        mediaControls.SetAnchorView(this.videoView);
                    }

                    videoView.SetMediaController(mediaControls);

                    if (!string.IsNullOrEmpty(fileAttachmentUrl))
                    {
                        Uri uri = Uri.Parse(fileAttachmentUrl);
                        videoView.SetVideoURI(uri);
                        videoView.Start();
                    }
                });
            }
            catch (Exception ex)
            {
                // A setup failure is only written to the console, and the activity stays open.
                System.Console.WriteLine(ex.Message);
            }
        }


        protected override void OnDestroy()
        { 
            base.OnDestroy();
            // Clearing the shared flag lets report taps work again after the video closes.
            Common.IsPdfDocumentLoaded = false;
        }
    }
}
