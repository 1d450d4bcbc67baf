/*
 * Messenger message with a date range; both DateTimes are non-nullable, so unset ones read as
 * DateTime.MinValue.
 */
using System;
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Model.App
{
    public class ScheduleDateChangedMessage : MvxMessage
    {
        public ScheduleDateChangedMessage(object sender) : base(sender)
        {
        }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
