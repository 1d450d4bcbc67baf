/*
 * Schedule data and a list-row wrapper. ScheduleResponse carries a page of Schedule entries with
 * PagingInfo and a Header. Each Schedule holds appointment, patient, location, dictation and
 * video-call details, along with flags for which actions are enabled. ScheduleResponseWrapper
 * pairs one Schedule with the ScheduleViewModel that shows it, and exposes a command that hands
 * that entry back to the parent's DictationRecordClick.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ScheduleResponse
    {
        public List<Schedule> ScheduleList { get; set; }
        public PagingInfo PagingInfo { get; set; }
    
    public Header Header { get; set; }

    }

    public class Schedule 
    {
        public string ScheduleName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string ProviderName { get; set; }
        public int PracticeId { get; set; }
        public string Practice { get; set; }
        public string AppointmentStatus { get; set; }
        /// <summary>
        /// Start and end times arrive as strings and are not parsed here.
        /// </summary>
        public string AppointmentStartDate { get; set; }
        public string AppointmentEndDate { get; set; }
        public int? EpisodeAppointmentRequestId { get; set; }
        public Patient Patient { get; set; }

        public Location Location { get; set; }

        public int LocationId { get; set; }

        public int? DictationId { get; set; }

        public int? DictationStatusId { get; set; }

        public string DictationStatusColor { get; set; }

        public string DictationStatus { get; set; }

        public bool HasGeneralComments { get; set; }

        public string AppointmentType { get; set; }

        public int? AppointmentTypeId { get; set;}

        public string ToDoListStatus { get; set; }

        public int? EpisodeId { get; set; }

        public string LynxId { get; set; }

        public string CaseType { get; set; }

        public string InjuryType { get; set; }

        public DateTime? AccidentDate { get; set; }

        /// <summary>
        /// The four display lines are set from outside. Nothing here derives them from other
        /// fields.
        /// </summary>
        public string DisplayLine1 { get; set; }

        public string DisplayLine2 { get; set; }

        public string DisplayLine3 { get; set; }
      
        public string DisplayLine4 { get; set; }

        /// <summary>
        /// The action flags and the message come with the entry. This class does not compute them.
        /// </summary>
        public bool CanDictate { get; set; }

        public bool CanContinueDictation { get; set; }

        public string ContinueDictationMessage { get; set; }
        public  string ProcedureName { get; set; }

        public int? SurgeryAssociatedRoles { get; set; }
        public Header Header { get; set; }

        public int? DictationTypeId { get; set; }
        public long? NBRMemberId { get; set; }
        public long ProviderId { get; set; }
        public bool? IsStatFile { get; set; }
        public bool? IsEnableStatFile { get; set; }

        public bool IsCheckInEnabled { get; set; }
        public bool IsCheckOutEnabled { get; set; }
        public bool IsSuperBillEnabled { get; set; }
        public bool IsVideoCallEnabled { get; set; }
        public string VideoSessionId { get; set; }
        public bool DictationApproveRejectEnabled { get; set; }
    }

    public class ScheduleResponseWrapper
    {
        /// <summary>
        /// Set once by the constructor. Item and the dictation command both read it.
        /// </summary>
        private Schedule _scheduleItem;
        private ScheduleViewModel _parent;

        public ScheduleResponseWrapper(Schedule item, ScheduleViewModel parent)
        {
            _scheduleItem = item;
            _parent = parent;
           
        }

        /// <summary>
        /// Separate from the constructor's entry. It starts null, and DictationClick and Item do
        /// not read it.
        /// </summary>
        public Schedule Schedule { get; set; }

        public string ScheduleHeader { get; set; }
        /// <summary>
        /// Row kind set from outside. No value is assigned here.
        /// </summary>
        public int type { get; set; }
        private IMvxCommand _dictationCommand;
        /// <summary>
        /// The command is built on first read and cached in _dictationCommand, so every binding
        /// gets the same instance. Running it passes the wrapped entry, not the Schedule property,
        /// to the parent's DictationRecordClick.
        /// </summary>
        public IMvxCommand DictationClick =>
                        _dictationCommand ?? (_dictationCommand = new MvxCommand(() => {
                            _parent.DictationRecordClick(_scheduleItem);
                        }));

        /// <summary>
        /// Read-only access to the entry given to the constructor.
        /// </summary>
        public Schedule Item => _scheduleItem;
    }
}
