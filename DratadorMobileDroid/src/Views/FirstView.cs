/*
 * Activity for the first view model: BaseView inflates the FirstView layout, and the action bar's
 * up arrow is turned off.
 */
using Android.App;
using Android.OS;

namespace Dratador.Mobile.Droid.Views
{
	[Activity(Label = "View for FirstViewModel")]
	public class FirstView : BaseView
	{
		protected override int LayoutResource => Resource.Layout.FirstView;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SupportActionBar.SetDisplayHomeAsUpEnabled(false);
		}
	}
}
