/*
 * Strips markup by deleting each shortest '<'…'>' span on a line. Null becomes empty, so
 * '<b>Hi</b>' gives 'Hi'.
 */
using System;
using System.Text.RegularExpressions;

namespace Dratador.Mobile.Droid.Converters
{
    public static class HTMLToStringConverterLocal
    {
        public static string Convert(string value)
        {
            return Regex.Replace(value ?? String.Empty, "<.*?>", String.Empty);        
        }
    }
}
