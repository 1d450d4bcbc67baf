/*
 * Shows the calls tab of an instant-messaging screen inside the main activity's content frame,
 * with a chat/call tab switcher and an add-contact button that hand navigation to the view model.
 * OnViewCreated looks up the views, applies a bundled font, highlights the call tab and wires the
 * click handlers. The nested adapter turns a copied list of call history entries into rows,
 * picking an icon from each entry's call type. Tapping a row's video icon asks the view model to
 * start a video call, guarded by a flag on MainActivity so further taps are ignored while that
 * flag stays set.
 */
using Android.Runtime;
using Android.Support.Design.Widget;
using System;
using MvvmCross.Droid.Support.V4;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;
using Android.Graphics;
using System.Threading.Tasks;
using System.Linq;
using Dratador.Mobile.Droid.Activities;
using Android.Content;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Droid.Views
{
    
    /// <summary>
    /// The fragment is placed in MainViewModel's content_frame and added to the back stack, so
    /// pressing back returns to the previous fragment.
    /// </summary>
    [Register("dratador.mobile.droid.views.InstantMessageCallsFragment")]
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    public class InstantMessageCallsFragment : MvxFragment<InstantMessageCallsViewModel>
    {
        #region Fields
        public BottomNavigationView bottomNavigation;
        public TextView ChatClick, CallClick;
        private ImageView AddContact;
        MainActivity _thisActivity;

        
        #endregion
        /// <summary>
        /// BindingInflate resolves the layout's bindings against InstantMessageCallsViewModel; the
        /// null parent means the view is not attached to the container here.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.instantcalls_listfragment, null);
        }


        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The host must be a MainActivity: the as-cast yields null otherwise, and
            // SetCustomTitle would then throw a NullReferenceException.
            _thisActivity = Activity as MainActivity;            
            _thisActivity.SetCustomTitle("Calls");
            ChatClick = view.FindViewById<TextView>(Resource.Id.rl_chat_click);
            Typeface fontChatClick = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Bold.ttf");
            ChatClick.SetTypeface(fontChatClick, TypefaceStyle.Normal);
            ChatClick.Click += ChatClick_Click;
            CallClick = view.FindViewById<TextView>(Resource.Id.rl_call_click);
            Typeface fontCallClick = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Bold.ttf");            
            // The call tab starts highlighted because this fragment is the calls view, while
            // ChatClick keeps the color set in the layout.
            CallClick.SetTextColor(Android.Graphics.Color.ParseColor("#1E90FF"));
            CallClick.SetTypeface(fontCallClick, TypefaceStyle.Normal);
            CallClick.Click += CallClick_Click;
            AddContact = view.FindViewById<ImageView>(Resource.Id.instantMessagingcallCustomFloatingActionButton);
            AddContact.Elevation = 20f;
            // Removing the handler before adding it leaves exactly one subscription if this setup
            // runs again on the same button.
            AddContact.Click -= FabAddContactButton_Click;
            AddContact.Click += FabAddContactButton_Click;

        }

        #region ListeningEvents

        /// <summary>
        /// Moves the highlight to the chat tab, then navigates. Task.Run returns the click handler
        /// at once, and any exception from NavigateToChat is not observed here.
        /// </summary>
        private void ChatClick_Click(object sender, EventArgs e)
        {

            CallClick.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
            ChatClick.SetTextColor(Android.Graphics.Color.ParseColor("#1E90FF"));

            Task.Run(async () =>
            {
                await ViewModel.NavigateToChat();
            });
        }

        /// <summary>
        /// Only swaps the highlight; there is no navigation because the calls view is already
        /// showing.
        /// </summary>
        private void CallClick_Click(object sender, EventArgs e)
        {

            ChatClick.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
            CallClick.SetTextColor(Android.Graphics.Color.ParseColor("#1E90FF"));
        }


        /// <summary>
        /// Navigation to the add-contact screen runs on the thread pool, the same way as the chat
        /// tab.
        /// </summary>
        private void FabAddContactButton_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await ViewModel.NavigateToAddContact();
            });
        }

        #endregion

        /// <summary>
        /// Binds CallHistory entries to rows of instantmessage_call_layout and routes video-call
        /// taps to the view model it was given.
        /// </summary>
        public class IMCallCustomAdapter : MvxAdapter<CallHistory>
        {
            
            InstantMessageCallsViewModel _viewModel;
            List<CallHistory> _callList;
            private readonly LayoutInflater inflater;

            TextView contactName;           
            TextView CircularTextView;
            TextView callduration;
            ImageView callType, videoCall;

            Context _context;
            public IMCallCustomAdapter(
            Context context, 
            IMvxAndroidBindingContext bindingContext, List<CallHistory> CallList, InstantMessageCallsViewModel ViewModel)
            : base(context, bindingContext)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                // Taking a copy means later changes to the caller's list do not change Count or
                // the rows shown.
                _callList = CallList.ToList();
                _viewModel = ViewModel;
                _context=context;
            }
            public override int Count
            {
                get
                {
                    // A null list reports zero rows, so GetView is not asked for any position.
                    if (_callList != null)
                    {
                        return _callList.Count();
                    }
                    return 0;
                }
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // The position indexes into the copied list, which is converted to an array on
                // every call.
                CallHistory callUser = _callList?.ToArray()[position];
                // A new row is inflated on every call, and the recycled convertView passed in is
                // not reused.
                convertView = inflater.Inflate(Resource.Layout.instantmessage_call_layout, null);
                contactName = convertView.FindViewById<TextView>(Resource.Id.CallContact);
                Typeface fontButton = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                contactName.SetTypeface(fontButton, TypefaceStyle.Normal);
                    CircularTextView = convertView.FindViewById<TextView>(Resource.Id.tv_callcircular);
                    Typeface fontTV = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
                    CircularTextView.SetTypeface(fontTV, TypefaceStyle.Normal);
                 callType = convertView.FindViewById<ImageView>(Resource.Id.calltype);
            callduration = convertView.FindViewById<TextView>(Resource.Id.calldutrartion);

            videoCall = convertView.FindViewById<ImageView>(Resource.Id.VideoCall);


                if (callUser != null)
                {


                    CircularTextView.Text = callUser.NameInitials;
                    contactName.Text = callUser.DisplayName;
                    // CallType 2 shows the missed icon, 1 shows incoming and 3 shows outgoing. Any
                    // other value leaves the icon from the layout.
                    if (callUser.CallType == 2)
                    {

                        callType.SetImageResource(Resource.Drawable.missed);
                    }
                    else if (callUser.CallType == 1)
                    {
                        callType.SetImageResource(Resource.Drawable.incomingcall);
                    }
                    else if (callUser.CallType == 3)
                    {
                        callType.SetImageResource(Resource.Drawable.OutgoingCall);
                    }
                    videoCall.Click -= (sender, eArgs) => VideoCallClicked(sender, eArgs, callUser, position);
                    // The lambda captures this row's entry and position, so a tap starts the call
                    // for the contact shown in that row.
                    videoCall.Click += (sender, eArgs) => VideoCallClicked(sender, eArgs, callUser, position);


                }
                return convertView;
            }
            /// <summary>
            /// The flag is set before navigation starts, so a second tap during navigation does
            /// nothing. It is not cleared here, so a later call needs isVideoCallRequest reset
            /// elsewhere; _context must also be a MainActivity.
            /// </summary>
            private void VideoCallClicked(object sender, EventArgs eArgs, CallHistory chatUser, int position)
            {
                if (!(_context as MainActivity).isVideoCallRequest)
                {
                    (_context as MainActivity).isVideoCallRequest = true;
                    Task.Run(async () =>
                    {
                        await _viewModel.NavigateToVideoCall(chatUser);
                    });
                }
               
            }

        }


        /// <summary>
        /// No extra cleanup; the handlers stay attached to views that are released with the
        /// fragment's view.
        /// </summary>
        public override void OnDestroyView()
        {
          
            base.OnDestroyView();
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }

}
