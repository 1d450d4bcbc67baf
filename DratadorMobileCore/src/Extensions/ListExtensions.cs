/*
 * Copies a sequence into a new ObservableCollection item by item, keeping enumeration order; a
 * List argument binds to the more specific List overload, and any other sequence to the
 * IEnumerable one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dratador.Mobile.Core.Extensions
{
    public static class ListExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this List<T> items)
        {
            var temp = new ObservableCollection<T>();
            // An empty source gives an empty collection; a null source throws when enumerated.
            foreach (var item in items)
                temp.Add(item);
            return temp;
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            var temp = new ObservableCollection<T>();
            // Enumerates the source once, so a lazy query runs here.
            foreach (var item in items)
                temp.Add(item);
            return temp;
        }
    }
}
