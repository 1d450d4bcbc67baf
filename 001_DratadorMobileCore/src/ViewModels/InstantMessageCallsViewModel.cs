using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.ViewModels
{
    public class InstantMessageCallsViewModel : BaseViewModel
    {
        public InstantMessageCallsViewModel(IMvxMessenger messenger) : base(messenger)
        {
        }
    }
}
