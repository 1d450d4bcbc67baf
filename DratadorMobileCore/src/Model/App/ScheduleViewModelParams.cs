/*
 * Dictation status id string plus an optional from and to date, both nullable.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class ScheduleViewModelParams
    {
        public String DictationStatusId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
