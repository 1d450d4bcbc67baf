/*
 * Parameter object holding one URL string, IFrameUrl, for an embedded frame.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class ErxViewModelParams
    {
        public String IFrameUrl { get; set; }
    }
}
