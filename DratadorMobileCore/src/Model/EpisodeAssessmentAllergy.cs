/*
 * Describes one recorded allergy: id, active flag, severity, reaction, name, type, comments,
 * first-observed text and nullable creation and modification audit fields.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeAssessmentAllergy
    {
        /// <summary>
        /// Non-nullable, so an unset id reads as 0.
        /// </summary>
        public long Id { get; set; }
        public bool IsActive { get; set; }
        public string SeverityName { get; set; }
        public string ReactionName { get; set; }
        public DateTime? CreatedDate { get; set; }
        public long? CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long? ModifiedBy { get; set; }
        public string AllergyName { get; set; }
        public string Comments { get; set; }
        public string FirstObservedIn { get; set; }
        public string AllergyTypeName { get; set; }
    }
}
