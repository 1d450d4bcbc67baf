using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SupBillWorkStatus class implements the Response class.
    /// This holds the list of Superbill WorkStatus fields.
    /// </summary>
    public class SupBillWorkStatus : APIResponse
    {
        /// <summary>
        /// Property that holds the id.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Property that holds the appointmentid.
        /// </summary>
        public int? Appointmentid { get; set; }

        /// <summary>
        /// Property that holds the episodeid.
        /// </summary>
        public int? EpisodeId { get; set; }

        /// <summary>
        /// Property that holds the IsPatientCorrentlyWorking.
        /// </summary>
        public bool? IsPatientCorrentlyWorking { get; set; }

        /// <summary>
        /// Property that holds the IsPatientCorrentlyDisabled.
        /// </summary>
        public bool? IsPatientCorrentlyDisabled { get; set; }

        /// <summary>
        /// Property that holds the DisabilityStatusId.
        /// </summary>
        public int? DisabilityStatusId { get; set; }

        /// <summary>
        /// Property that holds the CanPatientReturnWork.
        /// </summary>
        public bool? CanPatientReturnWork { get; set; }

        /// <summary>
        /// Property that holds the ReturnWorkDate.
        /// </summary>
        public DateTime? ReturnWorkDate { get; set; }

        /// <summary>
        /// Property that holds the createdby.
        /// </summary>
        public long? CreatedBy { get; set; }

        /// <summary>
        /// Property that holds the notes.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Property that holds the superbill details.
        /// </summary>
        public long? SuperbillDetailsid { get; set; }
    }

    /// <summary>
    /// SupBillWorkStatus list class implements the Response class.
    /// This holds the list of Superbill WorkStatus fields.
    /// </summary>
    public class SupBillWorkStatusList : APIResponse
    {
        /// <summary>
        /// All work status entries for the superbill.
        /// </summary>
        public List<SupBillWorkStatus> SupWorkStatusList { get; set; }
        /// <summary>
        /// One work status entry, held apart from the list.
        /// </summary>
        public SupBillWorkStatus SupWorkStatus { get; set; }
    }
}
