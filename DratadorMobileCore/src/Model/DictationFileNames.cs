/*
 * Holds file name strings in a list the constructor starts empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class DictationFileNames : APIResponse
    {
        public DictationFileNames()
        {
            this.Filenames = new List<string>();
        }
        public List<string> Filenames { get; set; }

    }
}
