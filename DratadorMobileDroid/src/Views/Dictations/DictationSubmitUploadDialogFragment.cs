using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Droid.Activities;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    /// <summary>
    /// Asks before a recording is submitted. While recording (isSubmit), cancel resumes the paused recorder.
    /// </summary>
    public class DictationSubmitUploadDialogFragment : DialogFragment
    {
        readonly bool _isSubmit;
        readonly AudioRecorderBottomSheetFragment _recorder;
        readonly MainActivity _thisActivity;

        public DictationSubmitUploadDialogFragment(bool isSubmit, AudioRecorderBottomSheetFragment audioRecorderBottomSheetFragment, MainActivity thisActivity)
        {
            _isSubmit = isSubmit;
            _recorder = audioRecorderBottomSheetFragment;
            _thisActivity = thisActivity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.DictationSubmitUploadAudioDialogView, container, false);
            Cancelable = false;
            var text = view.FindViewById<TextView>(Resource.Id.dictation_submit_audio_textview);
            if (text != null)
                text.Text = "Do you want to submit the dictation?";
            view.FindViewById<Button>(Resource.Id.submit_audio_btn).Click += (s, e) =>
            {
                Dismiss();
                if (_isSubmit)
                    _recorder.DictationRecorderAudioSubmitText();
                else
                    _recorder.DictationRecordSubmitText();
            };
            view.FindViewById<Button>(Resource.Id.dictation_submit_audio_cancel).Click += (s, e) =>
            {
                Dismiss();
                if (_isSubmit)
                    _recorder.DictationRecorderCancelBtn();
            };
            return view;
        }
    }
}
