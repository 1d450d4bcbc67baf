using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Media;
using Android.Media.Projection;
using Android.Content.PM;
using FM.IceLink;
using FM.IceLink.Android;
using Xamarin.Essentials;
using Android.Text;

namespace Dratador.Mobile.Droid.Activities
{
    [Activity(Label = "SeassionStartActivity")]
    public class SeassionStartActivity : Activity
    {
        private EditText sessionText;
        private EditText nameText;
        private App app;
        private Button joinButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            App.GenerateCertificate();

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            RequestWindowFeature(WindowFeatures.NoTitle);
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            SetContentView(Resource.Layout.activity_seassionstart);

            nameText = (EditText)FindViewById(Resource.Id.NameText);
            sessionText = (EditText)FindViewById(Resource.Id.SessionText);
            joinButton = (Button)FindViewById(Resource.Id.JoinButton);

            try
            {
                try
                {
                    // set license
                    License.SetKey("YOUR_ICELINK_LICENSE_KEY");
                }
                catch (Exception)
                {
                    Console.WriteLine("error");
                }

                // get app
                app = App.GetInstance(this);

                // generate a session ID
                ((TextView)sessionText).Text = (new Randomizer()).Next(100000, 999999).ToString();
                ((TextView)sessionText).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(6) });

                // generate a random name
                ((TextView)nameText).Text = Names[(new Randomizer()).Next(Names.Length)];
                ((TextView)nameText).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(20) });

                // join button: switch to video chat
                joinButton.Click += (sender, e) =>
                {
                    SwitchToVideoChat(((TextView)sessionText).Text, ((TextView)nameText).Text);
                };
            }
            catch (Exception)
            {
                Console.WriteLine("error");
            }
        }

        private static String[] Names = { "Aurora", "Argus", "Baker", "Blackrock", "Caledonia" };

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 42 && Utility.IsSDKVersionSupported(BuildVersionCodes.Lollipop))
            {
                if (data == null)
                {
                    Console.WriteLine("Must allow screen sharing before the chat can start.");
                    return;
                }
                var mediaProjectionManager = GetSystemService(Context.MediaProjectionService).JavaCast<MediaProjectionManager>();
                app.MediaProjection = mediaProjectionManager.GetMediaProjection((int)resultCode, data);
                StartActivity(new Intent(this.ApplicationContext, typeof(ChatActivity)));
            }
        }

        private void SwitchToVideoChat(String sessionId, String name)
        {
            if (sessionId.Length == 6)
            {
                if (name.Length > 0)
                {
                    app.SessionId = sessionId;
                    app.Name = name;
                    StartActivity(new Intent(this.ApplicationContext, typeof(ChatActivity)));
                }
                else
                {
                    Console.WriteLine("Must have a name.");
                }
            }
            else
            {
                Console.WriteLine("Session ID must be 6 digits long.");
            }
        }
    }
}
