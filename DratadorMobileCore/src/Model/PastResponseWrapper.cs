/*
 * Pairs an EpisodeAppointmentRequest with its PatientAppointmentsViewModel; Item returns the
 * request given to the constructor.
 */
using MvvmCross.Commands;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class PastResponseWrapper
    {
        EpisodeAppointmentRequest _episodeAppointmentItem;
        PatientAppointmentsViewModel _parent;

        /// <summary>
        /// Settable and separate from Item, so assigning it does not change what Item returns.
        /// </summary>
        public EpisodeAppointmentRequest EpisodeAppointmentRequest { get; set; }
        public EpisodeAppointmentRequest Item => this._episodeAppointmentItem;

        public PastResponseWrapper(EpisodeAppointmentRequest item, PatientAppointmentsViewModel parent) 
        {
            this._episodeAppointmentItem = item;
            _parent = parent;           
        }      
        

    }
}
