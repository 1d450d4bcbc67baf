/*
 * Record status codes where five in-progress names all equal SaveAndContinue (17) and two
 * completion names equal Completed (107).
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Dictation Record status
    /// </summary>
    public enum DictationRecordStatus
    {
        SaveAndContinue = 17,
        Completed = 107,
        /// <summary>
        /// Pending is 2, declared after larger values.
        /// </summary>
        Pending = 2,
        InProgress = SaveAndContinue,
        DictationInprogress = SaveAndContinue,
        SubmittedToNuance = SaveAndContinue,
        PartialCompleted = SaveAndContinue,
        Paused = SaveAndContinue,
        DictationCompleted = Completed,
        DictationComplete = Completed
    }
}
