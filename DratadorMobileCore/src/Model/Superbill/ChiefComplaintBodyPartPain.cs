using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Chief Complaint Body Part Overall Pain class contains the parameters of the BodyPart Overall Pain.
    /// </summary>
    public class ChiefComplaintBodyPartPain : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific body part ChiefComplaintBodyPartPain.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds name of the pain type.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Property that indicates whether the pain type is active.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Chief complaint body parts class contains the parameters of the BodyPartPain section of the SuperBill.
    /// </summary>
    public class ChiefComplaintBodyPartPainList : APIResponse
    {
        /// <summary>
        /// Property that holds the body part pain list
        /// </summary>
        public List<ChiefComplaintBodyPartPain> ChiefComplaintBodyPartsPainList { get; set; }            
    }
}
