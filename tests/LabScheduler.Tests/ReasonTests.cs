/*
 * Adds, renames, validates and deletes reasons in the shared database, and checks that a reason
 * used by a booking cannot be deleted.
 */
using System.Data;
using System.Linq;
using LabScheduler.BusinessLogicLayer;
using Xunit;

namespace LabScheduler.Tests
{
    [Collection("StandIn")]
    public class ReasonTests
    {
        public ReasonTests(StandInFixture standIn)
        {
            // xUnit builds a new instance for each test, so Use runs before every one.
            standIn.Use();
        }

        [Fact]
        public void ReasonsAreAddedRenamedAndDeleted()
        {
            ReasonBL reasonBL = new ReasonBL();
            // The apostrophe checks that a quote in the name is stored as given.
            Assert.Equal(1, reasonBL.InsertReason("Teacher's lesson"));
            int reasonId = UserTests.IdOf(reasonBL.GetReasons(), "reasonName", "Teacher's lesson");

            Assert.Equal(1, reasonBL.UpdateReason(reasonId, "Workshop"));
            Assert.Equal("Workshop", reasonBL.GetReason(reasonId)["reasonName"]);

            Assert.True(reasonBL.CheckDelete(reasonId));
            reasonBL.DeleteReason(reasonId);
            Assert.DoesNotContain(reasonBL.GetReasons().Rows.Cast<DataRow>(), r => (int)r["reasonId"] == reasonId);
        }

        [Fact]
        public void IsValidRefusesEmptyAndDuplicateNames()
        {
            ReasonBL reasonBL = new ReasonBL();
            reasonBL.InsertReason("Exam");
            int reasonId = UserTests.IdOf(reasonBL.GetReasons(), "reasonName", "Exam");

            Assert.False(reasonBL.IsValid(0, string.Empty));
            Assert.Equal("Reason name can't be empty", DatabaseSettingsTests.Messages(reasonBL.Errors));
            Assert.False(reasonBL.IsValid(0, "Exam"));
            Assert.Equal("There is another reason with this name. Please choose another.", DatabaseSettingsTests.Messages(reasonBL.Errors));
            // The id excludes the reason's own row, so keeping its name passes, while 0 matches no
            // row and the name counts as taken.
            Assert.True(reasonBL.IsValid(reasonId, "Exam"));
        }

        [Fact]
        public void ReasonUsedBySchedulesCannotBeDeleted()
        {
            // The booking's reason is in use, so CheckDelete must refuse it.
            ScheduleTests.Booking booking = new ScheduleTests.Booking("gus");
            ReasonBL reasonBL = new ReasonBL();
            Assert.False(reasonBL.CheckDelete(booking.ReasonId));
            Assert.Equal("Can't delete this resource as it is used in some schedulings", DatabaseSettingsTests.Messages(reasonBL.Errors));
        }
    }
}
