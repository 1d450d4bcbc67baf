/*
 * Internal messenger message passing a patient name filter string; code outside this assembly
 * cannot use it.
 */
using MvvmCross.Plugin.Messenger;
namespace Dratador.Mobile.Core.Model.App
{
    internal class PatientNameFilterChangeMessage : MvxMessage
    {
        public PatientNameFilterChangeMessage(object sender) : base(sender)
        {

        }

        public string PatientName { get; set; }
    }
}
