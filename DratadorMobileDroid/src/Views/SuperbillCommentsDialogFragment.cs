using Android.OS;
using Android.Views;
using Android.Widget;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Edits the superbill's treatment summary (visit activity) comment.
    /// </summary>
    public class SuperbillCommentsDialogFragment : DialogFragment
    {
        readonly SuperBillFragment _superBillFragment;

        public SuperbillCommentsDialogFragment(SuperBillFragment superBillFragment)
        {
            _superBillFragment = superBillFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.SuperbillCommentsDialogView, container, false);
            var viewModel = _superBillFragment.ViewModel;
            var comment = view.FindViewById<EditText>(Resource.Id.superbill_comments_text);
            comment.Text = viewModel.VisitActivitySummaryComment;
            view.FindViewById<Button>(Resource.Id.superbill_comments_ok_btn).Click += (s, e) =>
            {
                viewModel.VisitActivitySummaryComment = comment.Text;
                Dismiss();
            };
            view.FindViewById<Button>(Resource.Id.superbill_comments_cancel_btn).Click += (s, e) => Dismiss();
            return view;
        }
    }
}
