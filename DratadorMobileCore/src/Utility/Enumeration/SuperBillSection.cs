namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// The superbill tabs as the screens name them; each is the section id of SuperBillingSectionList.
    /// </summary>
    public enum SuperBillSection
    {
        PatientDemograhics = SuperBillingSectionList.PatientInfo,
        DiagnosisCode = SuperBillingSectionList.Diagnosis,
        RecommendedTreatmentPlan = SuperBillingSectionList.RecommendedTreatmentPlan,
        DignosticTest = SuperBillingSectionList.DiagnosticTest,
        WorkStatus = SuperBillingSectionList.WorkStatus,
        TreatmentSummary = SuperBillingSectionList.VisitActivityTreatmentSummary,
        Xray = SuperBillingSectionList.XRay,
        ExistingDiagnosisCode = SuperBillingSectionList.ExistingDiagnosisCodes,
        ExistingDiagnosisAndProgress = SuperBillingSectionList.ExistingDiagnosisandProgress,
        Notes = SuperBillingSectionList.Notes
    }
}
