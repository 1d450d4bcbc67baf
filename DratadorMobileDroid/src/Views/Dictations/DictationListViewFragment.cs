/*
 * Shows the dictation list screen: a list of dictations, an inline audio player, a record button,
 * a provider filter and a per-row upload and report view. OnViewCreated wires the views and calls
 * BindDictationAudioFileItems, which builds a new DictationListCustomAdapter over the view model's
 * provider-filtered list or its full list. Each row built by the adapter hooks three clicks: play
 * opens an audio player sheet, the status icon uploads the dictation with its photos, and the
 * report button fetches a transcription and opens it as a PDF. The fragment and adapter share one
 * MediaPlayer, one seek timer and the progress dialog, and the adapter calls back into the
 * fragment's public members. PrepareAudioPlayer must run before ToggleAudioPlay has a player to
 * act on, and Common.IsPdfDocumentLoaded and Common.IsSearchedProperty carry state across screens.
 */
using Dictation = Dratador.Mobile.Core.Model.DB.Dictation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Timers;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    /// <summary>
    /// The fragment is placed in the MainViewModel host's content_frame and added to the back
    /// stack; the Inclusive flag pops this entry itself along with the entries above it.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.DictationListViewFragment")]
    public class DictationListViewFragment : MvxFragment<DictationListViewModel>
    {
        private ListView dictationListView;
        public DictationListCustomAdapter dictationListCustomAdapter;
        public MainActivity _thisActivity;
        public Android.App.AlertDialog DictationUploadProgressBar;
        /// <summary>
        /// Cleared to null by the adapter's PlayAudio when a file cannot be fetched or cannot be
        /// prepared for playback.
        /// </summary>
        public string currentPlayingFileName = null;
        /// <summary>
        /// One MediaPlayer reused for every file; PrepareAudioPlayer creates it lazily, and it is
        /// disposed and set to null when preparing a file fails.
        /// </summary>
        private MediaPlayer player;
        /// <summary>
        /// Every use goes through a null-conditional call, so icon changes are skipped while this
        /// is null.
        /// </summary>
        private ImageView currentPlayButton;
        public RelativeLayout DicatationAudioPlayerLayout;
        public ToggleButton playpause;
        /// <summary>
        /// Created by the first ToggleSeekerTimer call, and disposed and set to null on completion
        /// or on a failed prepare; its ticks drive the seekbar and the time label.
        /// </summary>
        public System.Timers.Timer seekTimer;
        public SeekBar seekbar;
        public TextView position;
        public TextView dictationListProviderFilterLabel;
        public DictationListViewFragment dictationListViewFragment;
        private TextView DictationListToolbarHeaderText;
        private RelativeLayout DictationListLayout;
        private DictationBottomSheetFragment dictationBottomSheetFragment;
        public int? DictationFileCounts = 0;

        public string PreviousProviderSelectedItem;
        public List<string> SelectedProviders = new List<string>();

        /// <summary>
        /// The base result is discarded; BindingInflate inflates the layout through MvvmCross so
        /// the bindings in the layout attach to this fragment's ViewModel.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.DictationListViewFragment, null);
        }

        /// <summary>
        /// Hides the host activity's patient and radial menus, shows the list toolbar header, and
        /// looks up the list and player views before binding the list.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            try
            {
                (this.Activity as MainActivity).SetCustomTitle("");
                _thisActivity = this.Activity as MainActivity;
                _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
                _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;

                DictationListLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.DictationListLayout);
                DictationListToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.HeaderText);
                DictationListLayout.Visibility = ViewStates.Visible;
                DictationListToolbarHeaderText.Visibility = ViewStates.Visible;
                // The flags are checked in this order and the first true one sets the header; if
                // none is true, the header keeps its previous text.
                if (this.ViewModel._viewModelParams.IsDictation)
                {
                    DictationListToolbarHeaderText.Text = "Dictations";
                }
                else if (this.ViewModel._viewModelParams.IsAllPreviousDictation)
                {
                    DictationListToolbarHeaderText.Text = "All Previous Dictations";
                }
                else if (this.ViewModel._viewModelParams.IsMyPreviousDictation)
                {
                    DictationListToolbarHeaderText.Text = "My Previous Dictations";
                }

                dictationListView = view.FindViewById<ListView>(Resource.Id.listViewRecordings);
                DicatationAudioPlayerLayout = view.FindViewById<RelativeLayout>(Resource.Id.MediaPlayerLayoutInclude);
                position = view.FindViewById<TextView>(Resource.Id.MediaPlayerPositionTextView);
                seekbar = view.FindViewById<SeekBar>(Resource.Id.MediaPlayerSeekbar);
                playpause = view.FindViewById<ToggleButton>(Resource.Id.MediaPlayerPlayPauseToggleButton);
                dictationListProviderFilterLabel = view.FindViewById<TextView>(Resource.Id.DictationListProviderFilterLabel);
                // The provider filter label is shown only on the all-previous-dictations list.
                if (this.ViewModel._viewModelParams.IsAllPreviousDictation)
                {
                    dictationListProviderFilterLabel.Visibility = ViewStates.Visible;
                }
                // Removing the handler before adding it keeps a single subscription if this setup
                // runs again on the same view.
                dictationListProviderFilterLabel.Click -= DictationListProviderFilterLabel_Click;
                dictationListProviderFilterLabel.Click += DictationListProviderFilterLabel_Click;
                BindDictationAudioFileItems();

                var fabAddRecording = view.FindViewById<ImageView>(Resource.Id.fabAddRecording);
                fabAddRecording.Click -= DictationListAudioFloatingBtn_Click;
                fabAddRecording.Click += DictationListAudioFloatingBtn_Click;

            }
            catch (Exception ex)
            {
                // Any failure during setup goes to the view model, and the views set up before the
                // failure stay as they are.
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Builds a new adapter on each call and attaches it on the UI thread, so it can be called
        /// from background work such as the upload completion. When Common.IsSearchedProperty is
        /// true the provider-filtered list is shown and the flag is reset. For example, after a
        /// search one bind shows ProviderFilterDictationList, and the next bind falls back to
        /// DictationListToBind.
        /// </summary>
        public void BindDictationAudioFileItems()
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
	                if (Common.IsSearchedProperty)
	                {
		                dictationListCustomAdapter = new DictationListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel.ProviderFilterDictationList, this.ViewModel, this);
		                dictationListView.Adapter = dictationListCustomAdapter;
		                Common.IsSearchedProperty = false;
	                }
	                else
	                {
		                dictationListCustomAdapter = new DictationListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel.DictationListToBind, this.ViewModel, this);
		                dictationListView.Adapter = dictationListCustomAdapter;
	                }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);

            }
        }
        /// <summary>
        /// Opens the recorder sheet only when CheckAudioPermissions returns true. The sheet is not
        /// cancelable and gets the list view model and its DictationViewModel.
        /// </summary>
        private void DictationListAudioFloatingBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (_thisActivity.CheckAudioPermissions())
                {
                    FragmentTransaction ft = _thisActivity.SupportFragmentManager.BeginTransaction();
                    var dialogFrag = new AudioRecorderBottomSheetFragment(null, null, null, this.ViewModel)
                    {
                        DictationViewModel = this.ViewModel.DictationViewModel,
                        Cancelable = false
                    };

                    dialogFrag.Show(ft, "Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Hides the filter label while the provider sheet is open. The sheet is not cancelable, so
        /// it closes only through its own controls. Keeping a reference in
        /// dictationBottomSheetFragment tells OnDestroyView to clear selections.
        /// </summary>
        private void DictationListProviderFilterLabel_Click(object sender, EventArgs e)
        {
            dictationListProviderFilterLabel.Visibility = ViewStates.Gone;
            Android.Support.V4.App.FragmentManager ft = this.FragmentManager;
            dictationBottomSheetFragment = new DictationBottomSheetFragment(this, _thisActivity, this.ViewModel);
            this.dictationBottomSheetFragment.Cancelable = false;
            this.dictationBottomSheetFragment.Show(ft, "dictation_bottom_fragement");

        }

        /// <summary>
        /// Builds the upload progress dialog but does not show it. The field is assigned inside
        /// RunOnUiThread; when the call comes from a UI-thread click, the action runs at once, so
        /// the field is set before the caller shows the dialog.
        /// </summary>
        public void LoadProgressBar()
        {
            _thisActivity.RunOnUiThread(() =>
            {
                var LoaderDialog = new Android.App.AlertDialog.Builder(Activity);
                LoaderDialog.SetCancelable(false);
                LoaderDialog.SetView(Resource.Layout.DictationUploadLoader);
                DictationUploadProgressBar = LoaderDialog.Create();
            });
        }

        /// <summary>
        /// Does nothing while no player exists. Otherwise it pauses a playing file or starts a
        /// paused one, adding KeepScreenOn before starting. The row icon and seek timer are then
        /// updated on the UI thread from the new IsPlaying state.
        /// </summary>
        private void ToggleAudioPlay()
        {
            try
            {
                if (player != null)
                {
                    if (player.IsPlaying)
                    {
                        player.Pause();
                    }
                    else
                    {
                        _thisActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                        player.Start();
                    }
                    _thisActivity.RunOnUiThread(() =>
                    {
                        // The icon is read after the toggle, so a started file shows the pause
                        // icon and a paused one shows the play icon.
                        currentPlayButton?.SetImageResource(player.IsPlaying ? Resource.Drawable.pause_icon : Resource.Drawable.play_icon);
                        ToggleSeekerTimer();
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Has three cases. The first call creates the timer with the System.Timers default
        /// interval and starts it whatever the play state. Later calls start the timer while
        /// playing and stop it otherwise. For example, play creates and starts it, pause stops it,
        /// and play starts it again; after AudioCompleted disposes it, the next call creates a new
        /// one.
        /// </summary>
        private void ToggleSeekerTimer()
        {
            try
            {
                if (seekTimer == null)
                {
                    seekTimer = new System.Timers.Timer();
                    seekTimer.Start();
                    seekTimer.Elapsed += SeekTimer_Elapsed;
                }
                else if (player != null && player.IsPlaying)
                {
                    seekTimer.Start();
                }
                else
                {
                    seekTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the seekbar and label updates are marshalled
        /// to the UI thread. The label shows the time remaining, not the time elapsed.
        /// </summary>
        private void SeekTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                ((Android.App.Activity)Context).RunOnUiThread(() =>
                {
                    if (player != null)
                    {
                        seekbar.Progress = player.CurrentPosition;
                        // For a 90000 ms file at position 30000 ms, the remaining 60000 ms format
                        // as 00:01:00.
                        TimeSpan t = TimeSpan.FromMilliseconds(player.Duration - player.CurrentPosition);
                        string currentTime = t.ToString(@"hh\:mm\:ss");
                        position.Text = currentTime;
                    }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Loads FilePath into the shared player and returns true on success. On any failure it
        /// tears down the player and timer, hides the player layout, shows a toast and returns
        /// false. When IsExistingFile is true, playback starts at once through ToggleAudioPlay and
        /// the controls show the playing state.
        /// </summary>
        private bool PrepareAudioPlayer(string FilePath, bool IsExistingFile)
        {
            try
            {
                player = player ?? new MediaPlayer();
                // Reset returns a reused player to the idle state, which SetDataSource requires
                // before a new file can be set.
                player.Reset();
                player.SetDataSource(FilePath);
                // Prepare is synchronous, so Duration is valid on the next line.
                player.Prepare();
                // The seekbar range is the duration in milliseconds, so a progress value can be
                // passed straight to SeekTo.
                seekbar.Max = player.Duration;
                seekbar.Progress = player.CurrentPosition;
                // Each prepare removes a handler before adding it, so repeated prepares leave one
                // subscription per event.
                player.Completion -= Player_Completion;
                player.Completion += Player_Completion;
                playpause.Click -= Playpause_Click;
                playpause.Click += Playpause_Click;
                seekbar.ProgressChanged -= Seekbar_ProgressChanged;
                seekbar.ProgressChanged += Seekbar_ProgressChanged;

                if (IsExistingFile)
                {
                    ToggleAudioPlay();
                    _thisActivity.RunOnUiThread(() =>
                    {
                        playpause.Checked = true;
                        currentPlayButton?.SetImageResource(Resource.Drawable.pause_icon);
                    });
                }

                // The player layout becomes visible only after the file has prepared successfully.
                DicatationAudioPlayerLayout.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                // Disposing and clearing both objects makes the next prepare create a fresh
                // player, and the next toggle create a fresh timer.
                DicatationAudioPlayerLayout.Visibility = ViewStates.Gone;
                seekTimer?.Stop();
                seekTimer?.Dispose();
                seekTimer = null;
                player?.Dispose();
                player = null;
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(_thisActivity, "File format is not supported or could not play this file.", ToastLength.Long).Show();
                });

                ViewModel.PostException(ex);
                return false;
            }
            return true;
        }

        private void Playpause_Click(object sender, EventArgs e)
        {

            ToggleAudioPlay();
        }

        private void Player_Completion(object sender, EventArgs e)
        {
            AudioCompleted();
        }

        /// <summary>
        /// Resets the controls at the end of a file. Toggle flips the play/pause button back, and
        /// the seekbar and label return to zero. The timer is disposed and set to null, so the next
        /// ToggleSeekerTimer takes its creation branch.
        /// </summary>
        private void AudioCompleted()
        {
            try
            {
                playpause.Toggle();
                seekbar.Progress = 0;
                position.Text = "00:00";
                if (seekTimer != null)
                {
                    seekTimer.Stop();
                }
                seekTimer?.Dispose();
                seekTimer = null;
                if (_thisActivity != null)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        currentPlayButton?.SetImageResource(Resource.Drawable.play_icon);
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Only user drags seek the player. The timer also sets Progress on every tick, and without
        /// the FromUser check each tick would call SeekTo.
        /// </summary>
        private void Seekbar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            if (e.FromUser)
            {
                player.SeekTo(e.Progress);
            }
        }

        /// <summary>
        /// Restores the host activity's menus and hides the list header. Dictations selected
        /// through the provider sheet are deselected only if that sheet was opened during this
        /// view. ReleaseObject then resets the PDF flag.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
            _thisActivity.RunOnUiThread(() =>
            {
                DictationListLayout.Visibility = ViewStates.Gone;
                DictationListToolbarHeaderText.Visibility = ViewStates.Gone;
                if (dictationBottomSheetFragment != null)
                {
                    foreach (var item in ViewModel.DictationListToBind.Where(d => d.IsSelected.Equals(true)).ToList())
                    {
                        if (item.IsSelected)
                        {
                            item.IsSelected = false;
                        }
                    }
                }
                ReleaseObject();
            });
        }

        /// <summary>
        /// Resets the shared flag so the report button can open a report again the next time a list
        /// is shown.
        /// </summary>
        private void ReleaseObject()
        {
            Common.IsPdfDocumentLoaded = false;
        }

        /// <summary>
        /// List adapter over a list of Dictation that builds every row from scratch and attaches
        /// play, upload and report click handlers to it. It keeps a reference to the fragment so it
        /// can reach the player, the progress dialog, the host activity and the view model's
        /// services.
        /// </summary>
        public class DictationListCustomAdapter : MvxAdapter<Dictation>
        {
            /// <summary>
            /// Holds the list reference passed to the constructor; rows read items from this list
            /// by position.
            /// </summary>
            private List<Dictation> _dictationList;
            private readonly LayoutInflater inflater;
            public DictationListViewModel _dictationListViewModel;
            private Context _context;
            private DictationListViewFragment _dictationListViewFragment;

            public DictationListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, List<Dictation> dictationListToBind, DictationListViewModel viewModel, DictationListViewFragment dictationListViewFragment)
                : base(context, bindingContext)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                this._dictationList = dictationListToBind;
                _dictationListViewModel = viewModel;
                _context = context;
                _dictationListViewFragment = dictationListViewFragment;
            }

            /// <summary>
            /// A null list shows as an empty list with zero rows.
            /// </summary>
            public override int Count => _dictationList != null ? Convert.ToInt32(_dictationList.Count()) : 0;

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Returns the position boxed as a Java object rather than the Dictation; GetView reads
            /// items from _dictationList directly.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            /// <summary>
            /// Ignores convertView and inflates a new row on every call, so the click lambdas
            /// attached here belong only to that row instance. A null item leaves the row's views
            /// at their layout defaults.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                convertView = inflater.Inflate(Resource.Layout.DictationListItem, null);
                // ToArray copies the list on each call so the item can be picked by index.
                var dictationItem = _dictationList.ToArray()[position];
                if (dictationItem != null)
                {
                    var tvDictationServiceDate = convertView.FindViewById<TextView>(Resource.Id.listDictationDOSTextView);
                    var DictationUploadStatusImageView = convertView.FindViewById<ImageView>(Resource.Id.DictationUploadStatusImageView);
                    var textName = convertView.FindViewById<TextView>(Resource.Id.DictationListAttachmentName);
                    var ProviderName = convertView.FindViewById<TextView>(Resource.Id.DictationListProviderName);
                    var playBtnView = convertView.FindViewById<ImageView>(Resource.Id.DictationListPlayButton);
                    playBtnView.Click += (object sender, EventArgs e) =>
                    {
                        PlayPauseButton_Click(sender, e, dictationItem);
                    };
                    var ViewReportButton = convertView.FindViewById<ImageView>(Resource.Id.DictationListReportViewButton);
                    var UploadStatusText = convertView.FindViewById<TextView>(Resource.Id.DictationListUploadStatusTV);

                    // The date-of-service line is hidden when DOS is null, so the row collapses
                    // that space.
                    if (dictationItem.DOS != null)
                    {
                        tvDictationServiceDate.Text = dictationItem.DOS;
                        tvDictationServiceDate.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        tvDictationServiceDate.Text = string.Empty;
                        tvDictationServiceDate.Visibility = ViewStates.Gone;
                    }

                    // A null UploadedToServer counts as not uploaded. For uploaded items the
                    // status icon is disabled, so its upload click does not fire on a touch.
                    if (dictationItem.UploadedToServer != null && dictationItem.UploadedToServer.Value)
                    {
                        DictationUploadStatusImageView.Enabled = false;
                        DictationUploadStatusImageView.SetImageResource(Resource.Drawable.uploaded_status_icon);
                        UploadStatusText.Text = "Uploaded";
                        UploadStatusText.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));
                    }
                    else
                    {
                        DictationUploadStatusImageView.Enabled = true;
                        DictationUploadStatusImageView.SetImageResource(Resource.Drawable.not_uploaded_status_icon_new);
                        UploadStatusText.Text = "Saved";
                        UploadStatusText.SetTextColor(Android.Graphics.Color.ParseColor("#FF9546"));
                    }
                    DictationUploadStatusImageView.Click += (object sender, EventArgs e) =>
                    {
                        DictationUplodedStatus_Click(sender, e, dictationItem);
                    };
                    // Rows without an AttachmentName hide the play button, using Invisible so the
                    // row layout keeps its space. If DisplayFileName is also empty, a label is
                    // generated from the current ticks, and that label changes each time the row
                    // is redrawn.
                    if (!string.IsNullOrEmpty(dictationItem.AttachmentName))
                    {
                        textName.Text = dictationItem.DisplayFileName;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(dictationItem.DisplayFileName))
                        {
                            textName.Text = "DictationAttachment_" + DateTime.Now.Ticks.ToString();
                        }
                        else
                        {
                            textName.Text = dictationItem.DisplayFileName;
                        }
                        playBtnView.Visibility = ViewStates.Invisible;
                    }

                    ViewReportButton.Click += (object sender, EventArgs eArgs) =>
                    {
                        // Convert.ToInt32 turns a null nullable id into 0, so the report request
                        // still runs with 0 for any missing id.
                        ViewReportButton_Click(sender, eArgs, Convert.ToInt32(dictationItem.EpisodeAppointmentRequestId), Convert.ToInt32(dictationItem.DictationId),
                        Convert.ToInt32(dictationItem.DictationTypeId));
                    };

                    if (!string.IsNullOrEmpty(dictationItem.AppointmentProvider))
                    {
                        ProviderName.Text = dictationItem.AppointmentProvider;
                    }
                    else
                    {
                        ProviderName.Text = string.Empty;
                    }
                }

                return convertView;
            }

            /// <summary>
            /// Uploaded dictations open the player sheet only after the connection service reports
            /// the device online, and otherwise show a toast. Local dictations open it directly.
            /// Both sheets are not cancelable, and the work runs inside Task.Run.
            /// </summary>
            private void PlayPauseButton_Click(object sender, EventArgs e, Dictation dictationItem)
            {
                try
                {
                    Task.Run(async () =>
                    {
                        if (dictationItem.UploadedToServer != null && dictationItem.UploadedToServer.Value)
                        {
                            var isOnline = await _dictationListViewFragment.ViewModel._connectionService.CheckOnline();
                            if (isOnline)
                            {
                                var newDictationAudioPlayerBottonSheet = new AudioPlayerBottomSheetDialogFragment(_dictationListViewFragment, _context, _dictationListViewModel, dictationItem)
                                {
                                    Cancelable = false,
                                };

                                var ft = _dictationListViewFragment._thisActivity.SupportFragmentManager;
                                newDictationAudioPlayerBottonSheet.Show(ft, "dictation_audio_bottom_fragement");
                            }
                            else
                            {
                                _dictationListViewFragment._thisActivity.RunOnUiThread(() =>
                                {
                                    Toast.MakeText(_context, "No internet connection", ToastLength.Long).Show();
                                });
                            }
                        }
                        else
                        {
                            var newDictationAudioPlayerBottonSheet = new AudioPlayerBottomSheetDialogFragment(_dictationListViewFragment, _context, _dictationListViewModel, dictationItem)
                            {
                                Cancelable = false,
                            };

                            var ft = _dictationListViewFragment._thisActivity.SupportFragmentManager;
                            newDictationAudioPlayerBottonSheet.Show(ft, "dictation_audio_bottom_fragement");
                        }
                    });
                }
                catch (Exception ex)
                {
                    _dictationListViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Resolves the file in the dictation folder. If the file is not there, it fetches
            /// Base64 content from the view model, decodes it and writes it to that path, so later
            /// plays find it locally. Empty content shows "File Not Found" and clears the
            /// fragment's current file name. Otherwise the file is prepared with IsExistingFile
            /// true, so it starts playing, and a failed prepare clears the name.
            /// </summary>
            public async void PlayAudio(Dictation item)
            {
                try
                {
                    var filePath = Path.Combine(FileAccessHelper.GetDictationFolderPath(), item.FileName);
                    if (!File.Exists(filePath))
                    {
                        var item1 = await _dictationListViewModel.GetDictationAudioFile(item.FileName);
                        if (!string.IsNullOrEmpty(item1))
                        {
                            var bytes = Convert.FromBase64String(item1);
                            File.WriteAllBytes(filePath, bytes);
                        }
                        else
                        {
                            ((_context as MainActivity)).RunOnUiThread(() =>
                            {
                                Toast toast = Toast.MakeText((Android.App.Activity)base.Context, "File Not Found", ToastLength.Short);
                                toast.SetGravity(GravityFlags.Center, 0, 0);
                                toast.Show();
                            });
                            _dictationListViewFragment.currentPlayingFileName = null;
                            return;
                        }
                    }
                    if (!_dictationListViewFragment.PrepareAudioPlayer(filePath, true))
                    {
                        _dictationListViewFragment.currentPlayingFileName = null;
                    }
                }
                catch (Exception ex)
                {
                    _dictationListViewModel.PostException(ex);
                }

            }

            /// <summary>
            /// Uploads one saved dictation. It creates the progress dialog if needed and shows it,
            /// then on a background task collects photo attachments and the audio file. If both are
            /// missing, it shows an alert. Otherwise it saves through the view model, then
            /// dismisses the dialog and rebinds the list. Every exit path from the task dismisses
            /// the dialog if it is showing.
            /// </summary>
            public void DictationUplodedStatus_Click(object sender, EventArgs e, Dictation dictationItem)
            {
	            try
                {
                    if (_dictationListViewFragment.DictationUploadProgressBar == null)
                    {
                        _dictationListViewFragment.LoadProgressBar();
                    }

                    ((Android.App.Activity)base.Context).RunOnUiThread(() =>
                    {
                        _dictationListViewFragment.DictationUploadProgressBar.Show();
                    });

                    Task.Run(async () =>
                    {
                        try
                        {
                        var attachments = new List<Core.Model.Attachment>();

                        // PhotoNameList is comma-separated, so "a.jpg,b.jpg" gives two lookups in
                        // the manual dictation folder. Missing or zero-length files are skipped,
                        // and a failed read posts its exception and skips only that photo.
                        if (!string.IsNullOrEmpty(dictationItem.PhotoNameList))
                        {
                            foreach (var item in dictationItem.PhotoNameList.Split(','))
                            {
                                string filePath = null;
                                filePath = Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), item);
                                if (File.Exists(filePath))
                                {
                                    using (FileStream fs = new FileStream(filePath, FileMode.Open, System.IO.FileAccess.Read))
                                    {
                                        using (BinaryReader br = new BinaryReader(fs))
                                        {
                                            if (fs.Length > 0)
                                            {
                                                try
                                                {
                                                    var encodedString = Convert.ToBase64String(br.ReadBytes((int)fs.Length));
                                                    // Each photo is sent as Base64 content with its file
                                                    // name and the image/jpeg type.
                                                    var attachment = new Core.Model.Attachment
                                                    {
                                                        Content = encodedString,
                                                        Name = item,
                                                        AttachmentType = "image/jpeg"
                                                    };
                                                    attachments.Add(attachment);
                                                }
                                                catch (Exception ex)
                                                {
                                                    _dictationListViewModel.PostException(ex);
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        string base64String = string.Empty;
                        string dictationFilePath = string.Empty;

                        if (!string.IsNullOrEmpty(dictationItem.FileName))
                        {
                            // The audio is read from Constants.DictationAudioFilePath, a different
                            // base path from the FileAccessHelper folder used by PlayAudio.
                            dictationFilePath = Path.Combine(Constants.DictationAudioFilePath, dictationItem.FileName);
                            if (File.Exists(dictationFilePath))
                            {
                                using (FileStream fs = new FileStream(dictationFilePath, FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    var bytes = new byte[fs.Length];

                                    // Reads the whole file into a buffer sized to its length with
                                    // a single Read call, then Base64-encodes it.
                                    fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
                                    base64String = Convert.ToBase64String(bytes);
                                }
                            }
                        }

                        // Nothing to send: with no photos and no audio content, the user is
                        // alerted and the dialog is dismissed without calling SaveDictation.
                        if (attachments.Count == 0 && string.IsNullOrEmpty(base64String))
                        {
                            await MvvmCross.Mvx.IoCProvider.Resolve<IDialogService>().ShowAlertAsync("File does not exists. It might be deleted or corrupted.", "", "OK");
                            ((Android.App.Activity)base.Context).RunOnUiThread(() => {
                                if (_dictationListViewFragment.DictationUploadProgressBar != null && _dictationListViewFragment.DictationUploadProgressBar.IsShowing)
                                {
                                    _dictationListViewFragment.DictationUploadProgressBar.Dismiss();
                                }
                            });
                        }
                        else
                        {
                            // DictationTypeId.Value throws when the id is null; the catch below
                            // then posts the exception and dismisses the dialog.
                            _dictationListViewModel.DictationTypeId = dictationItem.DictationTypeId.Value;
                            await _dictationListViewModel.SaveDictation(base64String, dictationItem.StatusId, dictationFilePath, dictationItem.FileName, attachments);
                            ((Android.App.Activity)base.Context).RunOnUiThread(() => {
                                if (_dictationListViewFragment.DictationUploadProgressBar != null && _dictationListViewFragment.DictationUploadProgressBar.IsShowing)
                                {
                                    _dictationListViewFragment.DictationUploadProgressBar.Dismiss();
                                }
                                // Rebinding builds a new adapter, so the row shows the status
                                // saved by SaveDictation.
                                _dictationListViewFragment.BindDictationAudioFileItems();
                            });
                        }
                        }
                        catch (Exception ex)
                        {
                            _dictationListViewModel.PostException(ex);
                            ((Android.App.Activity)base.Context).RunOnUiThread(() => {
                                if (_dictationListViewFragment.DictationUploadProgressBar != null && _dictationListViewFragment.DictationUploadProgressBar.IsShowing)
                                {
                                    _dictationListViewFragment.DictationUploadProgressBar.Dismiss();
                                }
                            });
                        }
                    });
                }
                catch (Exception ex)
                {
                    _dictationListViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Common.IsPdfDocumentLoaded lets only one report request run at a time; it is set
            /// before the fetch, and clicks are ignored while it is true. It is reset when the
            /// fetch throws or returns no content. After a PDF is shown it stays true, and in this
            /// file only ReleaseObject clears it.
            /// </summary>
            private void ViewReportButton_Click(object sender, EventArgs e, int appointmentId, int TranscriptionId, int DictationTypeId)
            {
                try
                {
                    if (!Common.IsPdfDocumentLoaded)
                    {
                        Common.IsPdfDocumentLoaded = true;

                        Task.Run(async () =>
                        {
                            TranscriptionFileInfo fileInfo;
                            try
                            {
                                fileInfo = await _dictationListViewModel.GetTranscriptionFile(appointmentId, TranscriptionId, DictationTypeId);
                            }
                            catch (Exception ex)
                            {
                                Common.IsPdfDocumentLoaded = false;
                                _dictationListViewModel.PostException(ex);
                                return;
                            }

                            ((Android.App.Activity)base.Context).RunOnUiThread(() =>
                             {
                                 // A report opens only when the file info is present and its
                                 // Base64 content is non-empty; otherwise a centred toast is shown
                                 // and the flag is reset.
                                 if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                                 {
                                     var fm = ((Android.Support.V7.App.AppCompatActivity)_context).SupportFragmentManager;
                                     var newReportViewBottonSheet = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);
                                     newReportViewBottonSheet.Show(fm, "Pdf_tag");
                                 }
                                 else
                                 {
                                     Toast toast = Toast.MakeText((Android.App.Activity)base.Context, "Report Not Available", ToastLength.Short);
                                     toast.SetGravity(GravityFlags.Center, 0, 0);
                                     toast.Show();
                                     Common.IsPdfDocumentLoaded = false;
                                 }
                             });
                        });
                    }
                }
                catch (Exception ex)
                {
                    _dictationListViewModel.PostException(ex);
                }
            }
        }

    }
}
