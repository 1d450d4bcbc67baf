using System;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Holds a single Surgery under a header, not a list.
    /// </summary>
    public class SurgeryListResponse : APIResponse
    {
        public String SurgeryHeader { get; set; }
        public Surgery Surgeries { get; set; }
        /// <summary>
        /// A header row carries no surgery.
        /// </summary>
        public bool IsHeader => Surgeries == null;
    }
}
