using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Xunit;

namespace Dratador.Tests
{
    public class SuperbillTests : AppTestBase
    {
        public SuperbillTests(StandInFixture fixture) : base(fixture) { }

        /// <summary>The schedule's appointment opened for dictation, as a row tap does.</summary>
        async Task<DictationViewModel> OpenDictation()
        {
            await StartApp();
            await SignIn();
            for (var i = 0; i < 50 && Screen != "PinEntryViewModel"; i++)
                await Session.SettleAsync(100);
            await Session.Run("SkipPinCreation");
            await Session.Back();
            await Session.Call("ShowSchedules");
            ((ScheduleViewModel)Session.Current).Schedules[0].DictationClick.Execute(null);
            await Session.SettleAsync();
            return (DictationViewModel)Session.Current;
        }

        /// <summary>What the dictation screen hears when the superbill opens as a PDF or is not configured.</summary>
        List<SuperbillValidationMessage> ListenForSuperbillMessages(out MvxSubscriptionToken token)
        {
            var heard = new List<SuperbillValidationMessage>();
            token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<SuperbillValidationMessage>(m => { lock (heard) heard.Add(m); }, MvxReference.Strong);
            return heard;
        }

        /// <summary>The dictation screen of another visit of the same patient, opened from the schedule.</summary>
        async Task<DictationViewModel> OpenDictationOfVisit(DictationViewModel current, int appointmentId)
        {
            await Session.Back();
            var visit = JsonConvert.DeserializeObject<Schedule>(JsonConvert.SerializeObject(current.Parameters.Schedule));
            visit.EpisodeAppointmentRequestId = appointmentId;
            ((ScheduleViewModel)Session.Current).DictationRecordClick(visit);
            await Session.SettleAsync();
            return (DictationViewModel)Session.Current;
        }

        [Fact]
        public async Task AGeneratedSuperbillShowsAsPdfAndAnUnconfiguredOneDoesNotOpen()
        {
            var dictation = await OpenDictation();
            var heard = ListenForSuperbillMessages(out var token);

            dictation = await OpenDictationOfVisit(dictation, 5002);
            await dictation.SuperBillingClick();
            Assert.Equal("DictationViewModel", Screen);
            Assert.True(heard.Single().IsSuperbillConfigured);
            Assert.StartsWith("JVBER", heard.Single().SuperbillInfo.Base64Content);

            dictation = await OpenDictationOfVisit(dictation, 5003);
            await dictation.SuperBillingClick();
            Assert.Equal("DictationViewModel", Screen);
            Assert.False(heard.Last().IsSuperbillConfigured);
            token.Dispose();
        }

        [Fact]
        public async Task SuperbillTabsAreSavedSubmittedAndThenShownAsPdf()
        {
            var dictation = await OpenDictation();
            await dictation.SuperBillingClick();
            Assert.Equal("SuperBillViewModel", Screen);
            var bill = (SuperBillViewModel)Session.Current;
            await WaitUntil(() => bill.SuperBillSections != null);
            Assert.Equal(16001, bill.Parameter.SuperBillId);
            Assert.Equal(9, bill.SuperBillSections.SuperBillSectionsList.Count);

            await bill.SectionChanged(1);
            Assert.NotNull(bill.PatientDemographics);

            // Diagnosis: the saved right knee comes back selected; an ICD code found by search is added.
            await bill.SectionChanged(2);
            var knee = bill.GetBodyPartById(12);
            Assert.True(knee.IsSelected);
            await bill.GetCPTcodeList("knee");
            Assert.NotEmpty(bill.Problems.Problems);
            bill.DiagnosisComment = "see MRI";
            Assert.True(await bill.SaveSuperBill(null, 1));
            var diagnosis = Api.Received.Last(r => r.Path.EndsWith("/PostSuperBillDiagnosis")).Body;
            Assert.Contains("\"SupBillDetailsId\":16001", diagnosis);
            Assert.Contains("\"DiagnosisCode\":\"S83.511A\"", diagnosis);
            Assert.Contains("\"Comments\":\"see MRI\"", diagnosis);

            await bill.SectionChanged(3);
            Assert.True(await bill.SaveSuperBill(bill.SuperBillPlannedAppointments, 2));
            Assert.Contains("\"SupBillDetailsId\":16001", Api.Received.Last(r => r.Path.EndsWith("/PostSuperBillPlannedAppointments")).Body);

            await bill.SectionChanged(4);
            Assert.NotNull(bill.SuperBillDiagnosticTestList);
            Assert.True(await bill.SaveSuperBill(new SuperBillDiagnosisBodyParts { BodyParts = new List<BodyPart>() }, 3));

            await bill.SectionChanged(5);
            bill.SupBillWorkState.IsPatientCorrentlyWorking = true;
            Assert.True(await bill.SaveSuperBill(bill.SupBillWorkState, 4));
            Assert.Contains("\"IsPatientCorrentlyWorking\":true", Api.Received.Last(r => r.Path.EndsWith("/SaveSuperBillDetails")).Body);

            await bill.SectionChanged(6);
            bill.TreatmentSummary = new TreatmentSummary { TreatmentList = new List<Treatment> { new Treatment { SurgeryId = 1, GroupId = 1 } } };
            Assert.True(await bill.SaveSuperBill(bill.TreatmentSummary, 5));
            Assert.Contains("\"SurgeryId\":1", Api.Received.Last(r => r.Path.EndsWith("/PostSuperBillTreatmentSummary")).Body);

            await bill.SectionChanged(7);
            bill.SuperBillDiagnosisBodyParts = new SuperBillDiagnosisBodyParts { BodyParts = new List<BodyPart>() };
            Assert.True(await bill.SaveSuperBill(bill.SuperBillDiagnosisBodyParts, 6));

            await bill.SectionChanged(10);
            await bill.SaveDiagnosisAndProgress();
            Assert.Contains("\"SupBillDetailsId\":16001", Api.Received.Last(r => r.Path.EndsWith("/PostSuperBillDiagnosisAndProgress")).Body);

            await bill.SectionChanged(9999);
            bill.SupBillWorkState.Notes = "Modified duty";
            Assert.True(await bill.SaveSuperBill(bill.SupBillWorkState.Notes, 8));
            Assert.Contains("\"Notes\":\"Modified duty\"", Api.Received.Last(r => r.Path.EndsWith("/SaveSuperBillDetails")).Body);

            var pdf = await bill.SubmitSuperBill();
            Assert.StartsWith("JVBER", pdf.Base64Content);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/GenerateSuperBillDocument") && r.QueryString.Contains("SuperBillDetailsId=16001"));
        }
    }
}
