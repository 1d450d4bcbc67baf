using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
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
			AppointmentType appointmentType;

			public TreatmentSummaryCustomAdapter(Context context, SuperBillFragment superBillFragment, List<SurgeryListResponse> surgeryList, SamplePagerAdapter samplePagerAdapter)
			{
				acontext = context;
				_superBillFragment = superBillFragment;
				_samplePagerAdapter = samplePagerAdapter;
				_viewModel = superBillFragment.ViewModel;
				this.surgeryList = surgeryList ?? new List<SurgeryListResponse>();
				appointmentType = (AppointmentType)(_viewModel.Parameter?.DictationViewModel?.Parameters?.Schedule?.AppointmentTypeId ?? 0);
			}

			public override int ItemCount => surgeryList.Count;

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
				=> new SuperBillTreatmentSummaryViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.superbill_treatmentsummary_item, parent, false));
		}
	}
}
