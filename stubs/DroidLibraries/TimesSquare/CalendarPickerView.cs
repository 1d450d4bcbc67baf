// Stand-in for TimesSquare (Square's calendar picker view): compile shapes only, no behaviour.
using System;
using System.Collections.Generic;

namespace Square.TimesSquare
{
    public class CalendarPickerView : Android.Widget.ListView
    {
        protected CalendarPickerView() { }
        public enum SelectionMode { Range }
        public DateTime[] SelectedDates => new DateTime[0];
        public FluentInitializer Init(DateTime minDate, DateTime maxDate) => new FluentInitializer();
        public class FluentInitializer
        {
            public FluentInitializer InMode(SelectionMode mode) => this;
            public FluentInitializer WithSelectedDate(DateTime selectedDate) => this;
        }
    }
}
namespace Square.Timessquare { internal static class Placeholder { } }
