/*
 * Builds the compose-mail screen: a recipient box that autocompletes from a fixed list of six
 * users, subject and body fields, and send and attach buttons that sit on the host MainActivity's
 * bar. The buttons are shown and their handlers attached when the view is created, then hidden and
 * detached in OnDestroyView. On send, the comma-separated recipient names become a comma-separated
 * string of user ids. That string goes with the subject, body and current user name to
 * ComposeMailViewModel.ComposeSend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Core.Utility;
using Android.Provider;
using Android.Content;
using Java.IO;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Shown inside MainViewModel's content_frame and pushed on the back stack, so Back returns to
    /// the previous screen.
    /// </summary>
    [MvxFragmentPresentation(
		typeof(MainViewModel),
		Resource.Id.content_frame,
    addToBackStack:true)]
	[Register("dratador.mobile.droid.views.ComposeMailFragment")]
    public class ComposeMailFragment: MvxFragment<ComposeMailViewModel>
    {
		MultiAutoCompleteTextView multiAutoCompleteTextView;
		ImageButton compose_Send;
		string Message_from;
		string Message_to;
		string Message_Subject;
		string Message_Body;
		EditText composeSubject;
		EditText composeMail;
		/// <summary>
		/// toMsgList maps names to ids for sending, while userNameList feeds the autocomplete
		/// adapter; both must hold the same names.
		/// </summary>
		List<tomsg> toMsgList;
		List<string> userNameList;
		string msgtiId;
		ImageButton attach_file;
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			return this.BindingInflate(Resource.Layout.Compose_Layout, null);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			(Activity as MainActivity).SetCustomTitle("Compose");

			tomsg msg1 = new tomsg();
			msg1.userid = 1;
			msg1.username = "alex";
			tomsg msg2 = new tomsg();
			msg2.userid = 2;
			msg2.username = "blake";
			tomsg msg3 = new tomsg();
			msg3.userid = 3;
			msg3.username = "casey morgan";
			tomsg msg4 = new tomsg();
			msg4.userid = 4;
			msg4.username = "blakey";
			tomsg msg5 = new tomsg();
			msg5.userid = 5;
			msg5.username = "casey";
			tomsg msg6 = new tomsg();
			msg6.userid = 6;
			msg6.username = "alx";

			toMsgList = new List<tomsg>();
			toMsgList.Add(msg1);
			toMsgList.Add(msg2);
			toMsgList.Add(msg3);
			toMsgList.Add(msg4);
			toMsgList.Add(msg5);
			toMsgList.Add(msg6);

			userNameList = new List<string>();
			userNameList.Add(msg1.username);
			userNameList.Add(msg2.username);
			userNameList.Add(msg3.username);
			userNameList.Add(msg4.username);
			userNameList.Add(msg5.username);
			userNameList.Add(msg6.username);

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, userNameList.ToArray());
			multiAutoCompleteTextView = view.FindViewById<MultiAutoCompleteTextView>(Resource.Id.t_to);
			// A threshold of 1 offers suggestions after one typed character, and the comma
			// tokenizer lets several names be picked one after another.
			multiAutoCompleteTextView.Threshold=1;
			multiAutoCompleteTextView.Adapter = adapter;
			multiAutoCompleteTextView.SetTokenizer(new MultiAutoCompleteTextView.CommaTokenizer());
			composeSubject =view.FindViewById<EditText>(Resource.Id.et_Subject);
			composeMail = view.FindViewById<EditText>(Resource.Id.compose_mail);
			// The send and attach buttons belong to the activity layout, not to this fragment's
			// view, so they are looked up on MainActivity.
			compose_Send = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.iv_compose_send);
			compose_Send.Visibility = ViewStates.Visible;
			//onclick listener for upload/attach button in navbar
			attach_file= (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.iv_attach_file);
			attach_file.Visibility = ViewStates.Visible;
			attach_file.Click += Attach_file_Click;
			compose_Send.Click+= Compose_send_Click;
			multiAutoCompleteTextView.KeyPress += MultiAutoCompleteTextView_KeyPress;
		}

		void Attach_file_Click(object sender, EventArgs e)
		{
			Intent i = new Intent();
			i.SetType("image/*");
			i.SetAction(Intent.ActionGetContent);
			i.PutExtra("return-data", true);
			StartActivity(Intent.CreateChooser(i, "Choose type of attachment"));


		}

		/// <summary>
		/// The activity buttons outlive this view, so they are hidden and their handlers removed
		/// here. Without this, the next compose screen would add another handler, and one tap would
		/// also run the handler tied to this destroyed view.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			var compose_Send = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.iv_compose_send);
			compose_Send.Visibility = ViewStates.Gone;
			compose_Send.Click -= Compose_send_Click;
			var attachFile = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.iv_attach_file);
			attachFile.Visibility = ViewStates.Gone;
			attachFile.Click -= Attach_file_Click;
		}

		/// <summary>
		/// Takes over the Delete key so that one backspace removes a whole recipient instead of one
		/// character.
		/// </summary>
		private void MultiAutoCompleteTextView_KeyPress(object sender, View.KeyEventArgs e)
		{

			e.Handled = false;
			// Only the key-down event acts, so a single press is not handled again on key up.
			if (e.KeyCode == Keycode.Del && e.Event.Action == KeyEventActions.Down)
			{
				e.Handled = true;
				int currentText = Convert.ToInt32(multiAutoCompleteTextView.Text.LastIndexOf(",")); ;
				int firstoccuranceOfText = Convert.ToInt32(multiAutoCompleteTextView.Text.IndexOf(","));

				// With no comma (index -1) or a comma only at position 0, the box is cleared. With
				// exactly one comma, as in "alex," or "alex,bl", it is also cleared.
				if (currentText > 0)
				{
					if (currentText == firstoccuranceOfText)
					{
						multiAutoCompleteTextView.Text = string.Empty;
					}
					else
					{
						// Empty pieces are dropped, then the last piece is removed:
						// "alex,blake,casey" becomes "alex,blake".
						List<string> list = multiAutoCompleteTextView.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
						if (list.Count > 1)
						{
							list.RemoveAt(list.Count - 1); //removes the last string which needs to be deleted on back pressed
						}
						multiAutoCompleteTextView.Text = string.Join(",", list.ToArray()); //bind the entire list to the MultiAutoCompleteTextView
					}
				}
				else
				{
					multiAutoCompleteTextView.Text = string.Empty;
				}
				multiAutoCompleteTextView.SetSelection(multiAutoCompleteTextView.Text.Length, 0);
			}
		}

		async void Compose_send_Click(object sender, EventArgs e)
		{
			// A blank recipient box stops the send with a prompt; the subject and body may be
			// empty.
			if (String.IsNullOrWhiteSpace(multiAutoCompleteTextView.Text))
			{
				Toast.MakeText(Activity, "Add at least one recipient.", ToastLength.Long).Show();
				multiAutoCompleteTextView.RequestFocus();
				return;
			}
			Message_to = multiAutoCompleteTextView.Text;
			Message_Subject = composeSubject.Text;
			Message_Body = composeMail.Text;
			await SendMail(Message_to, Message_Subject, Message_Body);
		}

		protected async Task SendMail(string Message_to, string Message_Subject, string Message_Body)
		{
			msgtiId = null;
			// A trailing comma is trimmed before splitting, and each name is trimmed before
			// lookup: "blake, casey morgan, " gives the ids "2,3".
			string[] userNamesForid = multiAutoCompleteTextView.Text.Trim().TrimEnd(',').Split(new char[] { ',' });
			for (int i = 0; i < userNamesForid.Length; i++)
			{

				string structureName = userNamesForid[i];
				var stateNos = toMsgList.FirstOrDefault(o => o.username == structureName.Trim());
				// Names not found in toMsgList are skipped; if none match, msgtiId stays null and
				// ComposeSend receives null.
				if (stateNos != null)
				{
					if (msgtiId == null)
					{
						// Appending to null yields just the id, so the first match carries no
						// leading comma.
						msgtiId += stateNos.userid.ToString();
					}
					else { msgtiId = msgtiId + "," + stateNos.userid.ToString(); }

				}
			}
			await ViewModel.ComposeSend(UserAccount.UserName, msgtiId,  Message_Subject, Message_Body);
		}

		public class tomsg
		{
			public int userid { get; set; }
			public string username { get; set; }
		}
	}
}
