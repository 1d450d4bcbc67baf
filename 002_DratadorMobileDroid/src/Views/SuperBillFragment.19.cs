using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Square.Timessquare;
using Syncfusion.SfPdfViewer.Android;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Square.Timessquare;
using StickyListHeaders;
using Syncfusion.SfPdfViewer.Android;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Android;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views.InputMethods;
using Java.Util;
using Square.Timessquare;
using Refractored.Controls;
using Syncfusion.SfPdfViewer.Android;
using Dratador.Mobile.Droid.Helpers;

namespace Dratador.Mobile.Droid.Views
{
	public partial class SuperBillFragment : MvvmCross.Droid.Support.V4.MvxFragment<SuperBillViewModel>
	{
		/// <summary>
		/// The treatment summary's rows: group headers and CPT codes of the visit.
		/// </summary>
		public partial class TreatmentSummaryCustomAdapter : RecyclerView.Adapter
		{
			Context acontext;
			SuperBillFragment _superBillFragment;
			SamplePagerAdapter _samplePagerAdapter;
			SuperBillViewModel _viewModel;
			List<SurgeryListResponse> surgeryList;
			Core.Utility.Enumeration.AppointmentType appointmentType;

			public TreatmentSummaryCustomAdapter(Context context, SuperBillFragment superBillFragment, List<SurgeryListResponse> surgeryList, SamplePagerAdapter samplePagerAdapter)
			{
				acontext = context;
				_superBillFragment = superBillFragment;
				_samplePagerAdapter = samplePagerAdapter;
				_viewModel = superBillFragment.ViewModel;
				this.surgeryList = surgeryList ?? new List<SurgeryListResponse>();
				appointmentType = (Core.Utility.Enumeration.AppointmentType)(_viewModel.Parameter?.AppointmentTypeId ?? 0);
			}

			public override int ItemCount => surgeryList.Count;

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
				=> new SuperBillTreatmentSummaryViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.superbill_treatmentsummary_item, parent, false));
		}
	}
}
