/*
 * Superbill screen inputs: an int appointment id (0 if unset), a nullable superbill id, the
 * section list and a dictation view model instance.
 */
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model.App
{
    public class SuperbillViewModelParams
    {
        public int AppointmentId { get; set; }
        public long? SuperBillId { get; set; }
        public SuperBillSectionList SuperbillSections { get; set; }
        public DictationViewModel DictationViewModel { get; set; }
       
    }
}
