/*
 * Parameter bundle for dictation screens: a schedule, the view models involved, three mode flags,
 * three dictation lists, a count model and unsynched files. Nothing is initialised, so each list
 * is null until assigned.
 */
using System.Collections.Generic;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model.App
{
    using Dictation = DB.Dictation;
    /// <summary>
    /// Dictation here means the DB.Dictation table row, chosen by the alias above.
    /// </summary>
    public class DictationViewModelParams
    {
        public Schedule Schedule { get; set; }
        public ScheduleViewModel ScheduleViewModel { get; set; }
        public DictationViewModel DictationViewModel { get; set; }

        public bool IsDictation { get; set; }
        public bool IsAllPreviousDictation { get; set; }
        public bool IsMyPreviousDictation { get; set; }

        public List<Dictation> AppointmentDictations { get; set; }
        public List<Dictation> PreviousAppointmentDictations { get; set; }
        public List<Dictation> MyPreviousAppointmentDictations { get; set; }

        public DictationCountModel DictationCountModel { get; set; }
        public List<Dictation> UnSynchedFiles { get; set; }

    }
}
