/*
 * Messenger message signalling a filter clear; IsCleared is a flag that defaults to false.
 */
using System;
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Model.App
{
    public class ClearFilterMessage : MvxMessage
    {
        public ClearFilterMessage(object sender) : base(sender)
        {
        }

        public Boolean IsCleared { set; get; }

    }
}
