/*
 * Shows an MvvmCross fragment in the main activity's content frame for editing instant-message
 * settings. OnViewCreated caches the views and sets their fonts, shows the activity's shared
 * toolbar save button and hides the activity's episode filter. OnResume weakly subscribes to the
 * view model's ApplyToAll and ShowSenderConfigSection properties and also syncs the switch and the
 * sender section at once, because a subscription fires only on later changes. Saving copies the
 * switch into the view model, starts the save without waiting and leaves the screen. OnDestroyView
 * disposes the subscriptions, detaches the click handler and hides the save button again.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Android.Widget;
using Android.Graphics;
using s = Syncfusion.SfRadialMenu.Android.SfRadialMenu;
using Dratador.Mobile.Droid.Activities;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The final true adds this fragment to the back stack, which is what Savebutton_Click pops to
    /// return to the previous screen.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame_main, true)]
    [Register("dratador.mobile.droid.views.InstantMessageSettingsFragment")]
    public class InstantMessageSettingsFragment : MvxFragment<InstantMessageSettingsViewModel>
    {
        public TextView toolbar_imSave;
        public TextView DeleteReceiverheading;
        public TextView textView1;
        public TextView Senderheading;

        /// <summary>
        /// Subscription tokens: disposing one ends that property subscription. Both are replaced on
        /// every OnResume and disposed in OnDestroyView.
        /// </summary>
        private IDisposable _imSettingChanged;
        private IDisposable _showSenderConfigSection;
        private Switch switchApplytoAll;
        private Button toolbar_savebutton;
        private MvvmCross.Platforms.Android.Binding.Views.MvxSpinner messageDuration, messageDurationType;
        private MvvmCross.Platforms.Android.Binding.Views.MvxSpinner messageDurationSender, messageDurationTypeSender;
        private RelativeLayout relative4;

        private const int instantmessagecontact = 0;
        private const int instantmessage = 1;

        public Dratador.Mobile.Droid.Activities.MainActivity _thisActivity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The view returned by the base call is discarded. BindingInflate creates the layout
            // with its MvvmCross bindings attached to this fragment's view model.
            return this.BindingInflate(Resource.Layout.fragment_instantmessagesettings, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("IM Settings");
            _thisActivity = Activity as MainActivity;
            switchApplytoAll = view.FindViewById<Switch>(Resource.Id.switchApplytoAll);
            Typeface font = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Bold.ttf");
            switchApplytoAll.SetTypeface(font, TypefaceStyle.Normal);

            // The save button lives in the activity's toolbar, not in this fragment's view, so it
            // outlives this screen and has to be hidden again in OnDestroyView.
            toolbar_savebutton = (Activity as MainActivity).FindViewById<Button>(Resource.Id.toolbar_savebutton);
            toolbar_savebutton.Visibility = ViewStates.Visible;
            // Removing before adding keeps exactly one subscription if OnViewCreated runs again
            // with the same button instance.
            toolbar_savebutton.Click -= Savebutton_Click;
            toolbar_savebutton.Click += Savebutton_Click;

            messageDuration = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.message_durations);
            messageDurationType = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.message_duration_types);
            messageDurationSender = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.sender_message_durations);
            messageDurationTypeSender = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.sender_message_duration_types);
            relative4 = view.FindViewById<RelativeLayout>(Resource.Id.relative4);

            DeleteReceiverheading = view.FindViewById<TextView>(Resource.Id.DeleteReceiverheading);
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            DeleteReceiverheading.SetTypeface(tf, Android.Graphics.TypefaceStyle.Normal);
            textView1 = view.FindViewById<TextView>(Resource.Id.textView1);
            Typeface tf1 = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            textView1.SetTypeface(tf1, Android.Graphics.TypefaceStyle.Normal);
            Senderheading = view.FindViewById<TextView>(Resource.Id.Senderheading);
            Typeface tfSender = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            Senderheading.SetTypeface(tfSender, Android.Graphics.TypefaceStyle.Normal);

            // Nothing in this fragment makes the filter visible again on exit.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        private void Savebutton_Click(object sender, EventArgs e)
        {
            // The switch value reaches the view model only here, on save, not each time the switch
            // is toggled.
            ViewModel.ApplyToAll = switchApplytoAll.Checked;
            // The save runs on a thread-pool thread and is not awaited, so the back stack below is
            // popped before the save finishes.
            Task.Run(async () => { await this.ViewModel.SaveIMSettings(); });
            FragmentManager?.PopBackStackImmediate();
        }

        public override void OnResume()
        {
            base.OnResume();
            _imSettingChanged?.Dispose();
            // Any earlier subscription is disposed first, so repeated resumes do not stack
            // handlers; the weak subscription does not keep this fragment alive.
            _imSettingChanged = this.ViewModel.WeakSubscribe(() => this.ViewModel.ApplyToAll,
                (sender, eventArgs) =>
                {
                    if (this.ViewModel.ApplyToAll)
                    {
                        switchApplytoAll.Checked = true;
                    }
                    else
                    {
                        switchApplytoAll.Checked = false;
                    }
                });

            // Applies the current value now, since the handler above runs only when ApplyToAll
            // changes after subscribing.
            if (this.ViewModel.ApplyToAll)
            {
                switchApplytoAll.Checked = true;
            }
            else
            {
                switchApplytoAll.Checked = false;
            }

            _showSenderConfigSection?.Dispose();
            // The section shown or hidden here follows ShowSenderConfigSection in both directions:
            // Visible when true, Gone when false.
            _showSenderConfigSection = this.ViewModel.WeakSubscribe(() => this.ViewModel.ShowSenderConfigSection,
               (sender, eventArgs) =>
               {
                   if (this.ViewModel.ShowSenderConfigSection)
                   {
                       relative4.Visibility = ViewStates.Visible;
                   }
                   else
                   {
                       relative4.Visibility = ViewStates.Gone;
                   }
               });

            // Initial sync for the same reason as the switch: the subscription fires only on later
            // changes.
            if (this.ViewModel.ShowSenderConfigSection)
            {
                relative4.Visibility = ViewStates.Visible;
            }
            else
            {
                relative4.Visibility = ViewStates.Gone;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Subscriptions end with the view, so their handlers never touch the switch or layout
            // after those views are gone.
            _imSettingChanged?.Dispose();
            _showSenderConfigSection?.Dispose();
            if (toolbar_savebutton != null)
                toolbar_savebutton.Click -= Savebutton_Click;
            (Activity as MainActivity).FindViewById<Android.Widget.Button>(Resource.Id.toolbar_savebutton).Visibility = ViewStates.Gone;
        }
    }
}
