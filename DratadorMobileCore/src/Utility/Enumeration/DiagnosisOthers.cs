/*
 * Fixed body-part and side identifiers, 13 and 4, kept as enum values.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum DiagnosisOthers
    {
        BodypartId = 13,
        BodypartSideId = 4
    }
}
