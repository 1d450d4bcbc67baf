using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Dratador.Tests
{
    public class PatientPortalTests : AppTestBase
    {
        public PatientPortalTests(StandInFixture fixture) : base(fixture) { }

        async Task SignInAsPatient()
        {
            await StartApp();
            await SignIn("jdoe");
            await Session.Run("SkipPinCreation");
        }

        [Fact]
        public async Task I1_PatientHomeListsUpcomingRequestedAndPastAppointments()
        {
            await SignInAsPatient();
            Assert.Equal("PatientAppointmentsViewModel", Screen);
            Assert.Contains("Main Street Clinic", Newtonsoft.Json.JsonConvert.SerializeObject(Session.Get("EpisodeUpcomingAppointmentRequestList")));
            Assert.Contains("Knee", Newtonsoft.Json.JsonConvert.SerializeObject(Session.Get("GeneralAppointmentRequestsForPatient")));
            Assert.NotEmpty((System.Collections.IEnumerable)Session.Get("PastAppointmentLists"));
        }

        [Fact]
        public async Task I2_CancellingAnUpcomingVisitSendsTheReasonAndStatus()
        {
            await SignInAsPatient();
            await Session.Call("PostFutureAppointmentCancellationStatus", "Feeling better", "5003", "214");
            var sent = Api.Received.Single(r => r.Path.EndsWith("UpdateFutureAppointmentCancellationStatus"));
            Assert.Contains("\"CancelReasonDescription\":\"Feeling better\"", sent.Body);
            Assert.Contains("\"AppointmentRequstId\":5003", sent.Body);
            Assert.Contains("\"StatusId\":214", sent.Body);
        }
    }
}
