using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Chief Complaint Body Part Side class contains the parameters of the BodyPart Side.
    /// </summary>
    public class ChiefComplaintBodyPartSide : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific body part side.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds whether side of the body part is Left / Right.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property that indicates whether the side is active for a Body Part.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Chief complaint body parts class contains the parameters of the BodyPartSide section of the SuperBill.
    /// </summary>
    public class ChiefComplaintBodyPartSideList : APIResponse
    {
        /// <summary>
        /// Property that holds the body part side list
        /// </summary>
        public List<ChiefComplaintBodyPartSide> ChiefComplaintBodyPartSidesList { get; set; }
    }
}
