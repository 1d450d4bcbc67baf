using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.ViewModels
{
    public class InstantMessageContactViewModel : BaseViewModel
    {
        public InstantMessageContactViewModel(IMvxMessenger messenger) : base(messenger)
        {
        }

        public List<ChatContact> ChatUsers { get; set; }
    }
}
