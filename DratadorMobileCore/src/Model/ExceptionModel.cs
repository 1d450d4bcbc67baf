/*
 * Records one logged exception as plain strings plus an optional timestamp, with no behavior; the
 * timestamp stays null until assigned.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ExceptionModel
    {
        public Nullable<DateTime> TimeStamp { get; set; }
        public string Level { get; set; }
        public string Host { get; set; }
        public string ErrorType { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}
