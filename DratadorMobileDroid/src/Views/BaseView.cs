using Android.Content.PM;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.OS;
using Android.Views;
using MvvmCross.Droid.Support.V7.AppCompat;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// base view which can be extended by all the views. 
    /// Handles the common UI layouts like toolbar in a generic way
    /// </summary>
    public abstract class BaseView : MvxAppCompatActivity
    {
        protected Toolbar Toolbar { get; set; }

        /// <summary>
        /// ResourcesId for the layout
        /// </summary>
        protected abstract int LayoutResource { get; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(LayoutResource);
            Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            if (Toolbar != null)
            {
                this.SetSupportActionBar(Toolbar);
                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                this.SupportActionBar.SetHomeButtonEnabled(true);
            }
        }
    }
}
