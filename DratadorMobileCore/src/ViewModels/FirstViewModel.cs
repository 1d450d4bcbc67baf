/*
 * Exposes one greeting string, preset to a default, whose setter raises change notification for
 * bound views.
 */
using MvvmCross.ViewModels;
namespace Dratador.Mobile.Core.ViewModels
{
    public class FirstViewModel
           : MvxViewModel
    {
        private string hello = "Hello MvvmCross";
        public string Hello
        {
            get { return hello; }
            set { SetProperty(ref hello, value); }
        }
    }
}
