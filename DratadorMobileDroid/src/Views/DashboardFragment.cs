/*
 * Shows the dashboard screen bound to DashboardViewModel. It sets the host title and hides the
 * calendar, filter and slot-picker buttons on MainActivity's bar. It then draws six count labels
 * in the Quicksand-Medium font loaded from the app's assets.
 */
using Android.Graphics;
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

namespace Dratador.Mobile.Droid.Views
{
	/// <summary>
	/// Placed in MainViewModel's content_frame and added to the back stack, like the other
	/// MvxFragment screens.
	/// </summary>
	[MvxFragmentPresentation(
		typeof(MainViewModel),
		Resource.Id.content_frame,
    addToBackStack:true)]
	[Register("dratador.mobile.droid.views.DashboardFragment")]
	public class DashboardFragment : MvxFragment<DashboardViewModel>
	{

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// BindingInflate lets MvvmCross bind the layout's views to DashboardViewModel; with a
			// null root the returned view is not attached to container.
			return this.BindingInflate(Resource.Layout.Dashboard_Layout, null);
		}
		TextView todayAppointmentCountText;
		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{

			base.OnViewCreated(view, savedInstanceState);

			(Activity as MainActivity).SetCustomTitle("Dashboard");

			// These buttons sit on the activity and keep the visibility the previous screen gave
			// them, so the dashboard hides each one when it appears.
			var cal = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.calender);
			cal.Visibility = ViewStates.Gone;

			var filter = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.filter);
			filter.Visibility = ViewStates.Gone;

			var calslotpicker = (Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.iv_Calander_Slotpicker);
			calslotpicker.Visibility = ViewStates.Gone;

			// Only this label is kept in a field; the other five are used only within this method.
			todayAppointmentCountText = view.FindViewById<TextView>(Resource.Id.today_appointment_count);
			// Each label loads the font from assets separately; the file must exist in the app's
			// assets, or CreateFromAsset throws.
			Typeface todayappointment = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
			todayAppointmentCountText.SetTypeface(todayappointment, TypefaceStyle.Normal);

			TextView newAppointmentCount = view.FindViewById<TextView>(Resource.Id.new_claims_count);
			Typeface newappointment = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
			newAppointmentCount.SetTypeface(newappointment, TypefaceStyle.Normal);

			TextView appointmentseekcount = view.FindViewById<TextView>(Resource.Id.unpaid_claims_count);
			Typeface appointmentseek = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
			appointmentseekcount.SetTypeface(appointmentseek, TypefaceStyle.Normal);

			TextView weekClaimCount = view.FindViewById<TextView>(Resource.Id.week_claims_count);
			Typeface weekclaims = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
			weekClaimCount.SetTypeface(weekclaims, TypefaceStyle.Normal);

			TextView messageCount = view.FindViewById<TextView>(Resource.Id.messages_count);
			Typeface messageCounts = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
			messageCount.SetTypeface(messageCounts, TypefaceStyle.Normal);

			TextView claimsCount = view.FindViewById<TextView>(Resource.Id.claims_count);
			Typeface claimsCounts = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
			claimsCount.SetTypeface(claimsCounts, TypefaceStyle.Normal);

		}

	}
}
