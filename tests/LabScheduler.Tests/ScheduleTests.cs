/*
 * Tests creating, listing, changing, checking and deleting schedules through ScheduleBL. The
 * nested Booking class builds a full chain of rows for one user: category, resource, reason, user
 * and a one-hour schedule tomorrow. Other test classes reuse Booking for rows that are in use.
 * CheckErrors runs ScheduleBL.Check and returns its message text, so each refusal can be compared
 * word for word.
 */
using System;
using System.Data;
using System.Globalization;
using LabScheduler.BusinessLogicLayer;
using Xunit;

namespace LabScheduler.Tests
{
    [Collection("StandIn")]
    public class ScheduleTests
    {
        /// <summary>
        /// A user's booking of a resource, tomorrow from 10 to 11, with all it needs
        /// </summary>
        internal class Booking
        {
            public readonly int UserId;
            public readonly int ResourceId;
            public readonly int ReasonId;
            public readonly int ScheduleId;
            /// <summary>
            /// Both times are computed when the Booking is built: tomorrow at 10:00 and 11:00, so
            /// the schedule lies in the future.
            /// </summary>
            public readonly DateTime Start = DateTime.Today.AddDays(1).AddHours(10);
            public readonly DateTime End = DateTime.Today.AddDays(1).AddHours(11);

            public Booking(string userName)
            {
                // Every name includes userName, so two bookings with the same user name would make
                // IdOf's Single throw.
                new CategoryBL().InsertCategory("Rooms of " + userName);
                int categoryId = UserTests.IdOf(new CategoryBL().GetCategories(), "categoryName", "Rooms of " + userName);
                new ResourceBL().InsertResource(categoryId, "Room of " + userName, new LabScheduler.BusinessLogicLayer.PropertyCollection());
                ResourceId = UserTests.IdOf(new ResourceBL().GetResources(), "resourceName", "Room of " + userName);
                new ReasonBL().InsertReason("Class of " + userName);
                ReasonId = UserTests.IdOf(new ReasonBL().GetReasons(), "reasonName", "Class of " + userName);
                // The user name doubles as the password, and the final false leaves the user
                // without administrator rights.
                new UserBL().InsertUser(userName, userName, "", "", "", false);
                UserId = UserTests.IdOf(new UserBL().GetUsers(), "userName", userName);
                new ScheduleBL().InsertSchedule("Lesson of " + userName, "R1", "20", UserId, ReasonId, ResourceId, "", Start, End);
                ScheduleId = UserTests.IdOf(new ScheduleBL().GetSchedules(ResourceId), "subject", "Lesson of " + userName);
            }
        }

        public ScheduleTests(StandInFixture standIn)
        {
            standIn.Use();
            // Loads the stored calendar settings before each test; CheckRefusesBadBookings builds
            // its expected message from CalendarAdvanceDays.
            Settings.LoadSettings();
        }

        private static string CheckErrors(User user, int scheduleId, int resourceId, string subject, DateTime start, DateTime end)
        {
            ScheduleBL scheduleBL = new ScheduleBL();
            bool isValid = scheduleBL.Check(user, scheduleId, resourceId, subject, start, end);
            string messages = DatabaseSettingsTests.Messages(scheduleBL.Errors);
            // Check's result must agree with its messages, true only when the text is empty; the
            // text is returned so tests can compare exact wording.
            Assert.Equal(isValid, messages == string.Empty);
            return messages;
        }

        [Fact]
        public void SchedulesAreListedChangedAndDeleted()
        {
            Booking booking = new Booking("ann");
            Booking other = new Booking("ben");
            ScheduleBL scheduleBL = new ScheduleBL();

            Assert.Equal(1, scheduleBL.GetSchedules(booking.ResourceId).Rows.Count);
            // With resource id 0 the test expects at least both new schedules, and there may be
            // more left by earlier tests.
            Assert.True(scheduleBL.GetSchedules(0).Rows.Count >= 2);

            DataRow row = scheduleBL.GetSchedule(booking.ScheduleId);
            Assert.Equal("Lesson of ann", row["subject"]);
            Assert.Equal(booking.Start, row["startTime"]);
            // The row also carries the joined user, reason and category names.
            Assert.Equal("ann", row["UserName"]);
            Assert.Equal("Class of ann", row["reasonName"]);
            Assert.Equal("Rooms of ann", row["categoryName"]);

            scheduleBL.UpdateSchedule(booking.ScheduleId, "Exam", "R2", "30", other.ReasonId, other.ResourceId, "note", booking.Start.AddHours(3), booking.End.AddHours(3));
            row = scheduleBL.GetSchedule(booking.ScheduleId);
            Assert.Equal("Exam", row["subject"]);
            Assert.Equal(other.ResourceId, row["resourceId"]);
            Assert.Equal(booking.End.AddHours(3), row["endTime"]);
            // Moving the schedule to ben's resource leaves ann's resource with no schedules.
            Assert.Equal(0, scheduleBL.GetSchedules(booking.ResourceId).Rows.Count);

            // A culture that writes the day before the month stores the same date
            DateTime dayFirst = new DateTime(DateTime.Today.Year + 1, 1, 13, 10, 0, 0);
            // With 13 January, a swap of day and month would show up because 13 is not a month;
            // the culture is restored in finally so later tests run under the original one.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                scheduleBL.UpdateSchedule(booking.ScheduleId, "Exam", "R2", "30", other.ReasonId, other.ResourceId, "note", dayFirst, dayFirst.AddHours(1));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(dayFirst, scheduleBL.GetSchedule(booking.ScheduleId)["startTime"]);

            scheduleBL.DeleteSchedule(booking.ScheduleId);
            // ben's resource held both schedules after the move, and only one remains after the
            // delete.
            Assert.Equal(1, scheduleBL.GetSchedules(other.ResourceId).Rows.Count);
        }

        [Fact]
        public void CheckRefusesBadBookings()
        {
            Booking booking = new Booking("cat");
            User owner = new UserBL().GetUser(booking.UserId);
            User stranger = new UserBL().GetUser(new Booking("dan").UserId);
            User admin = new UserBL().Login("admin", "admin");
            DateTime now = DateTime.Now;
            int advanceDays = Settings.CalendarAdvanceDays;

            // The new booking from 11:00 to 12:00 starts exactly at the existing End, and the test
            // expects touching ends not to count as overlap.
            Assert.Equal(string.Empty, CheckErrors(owner, 0, booking.ResourceId, "Next", booking.End, booking.End.AddHours(1)));
            // Passing the booking's own id with its own times passes for the administrator, so a
            // schedule does not clash with itself.
            Assert.Equal(string.Empty, CheckErrors(admin, booking.ScheduleId, booking.ResourceId, "Moved", booking.Start, booking.End));
            // Expected texts, spelling included, must match Check's messages exactly.
            Assert.Equal("This schedule was created by user 'cat'. You are not allowed to modify this schedule as you did't create it or you are not the application administrator. ",
                CheckErrors(stranger, booking.ScheduleId, booking.ResourceId, "Mine", booking.Start, booking.End));
            Assert.Equal("Subject field could not be empty",
                CheckErrors(owner, 0, booking.ResourceId, string.Empty, booking.End, booking.End.AddHours(1)));
            Assert.Equal("You must select a resource",
                CheckErrors(owner, 0, 0, "Next", booking.End, booking.End.AddHours(1)));
            // Times 30 hours before now are in the past; id 0 gives the message for adding, and
            // the booking's id gives the message for changing.
            Assert.Equal("You are not allowed to add new schedule in the past",
                CheckErrors(owner, 0, booking.ResourceId, "Late", now.AddHours(-30), now.AddHours(-29)));
            Assert.Equal("You are not allowed to change a schedule occured in the past",
                CheckErrors(owner, booking.ScheduleId, booking.ResourceId, "Late", now.AddHours(-30), now.AddHours(-29)));
            // A start advanceDays + 2 days from now lies past the limit; for a limit of 30, that
            // is 32 days ahead.
            Assert.Equal(string.Format("You are not allowed to schedule a resource so far in the future. Advance scheduling Limit is {0} days.", advanceDays),
                CheckErrors(owner, 0, booking.ResourceId, "Far", now.AddDays(advanceDays + 2), now.AddDays(advanceDays + 2).AddHours(1)));

            string overlap = "You can't schedule this resource because it is already scheduled in the period of time scheduled";
            // Against 10:00 to 11:00 the four tries are 9:30–10:30, 10:15–10:45, 9:45–11:15 and
            // 10:00–11:15: starting before, lying inside, surrounding, and sharing the start.
            Assert.Equal(overlap, CheckErrors(owner, 0, booking.ResourceId, "Overlap", booking.Start.AddMinutes(-30), booking.Start.AddMinutes(30)));
            Assert.Equal(overlap, CheckErrors(owner, 0, booking.ResourceId, "Inside", booking.Start.AddMinutes(15), booking.End.AddMinutes(-15)));
            Assert.Equal(overlap, CheckErrors(owner, 0, booking.ResourceId, "Around", booking.Start.AddMinutes(-15), booking.End.AddMinutes(15)));
            Assert.Equal(overlap, CheckErrors(owner, 0, booking.ResourceId, "Same start", booking.Start, booking.End.AddMinutes(15)));
        }

        [Fact]
        public void OnlyTheOwnerOrAnAdministratorMayDelete()
        {
            Booking booking = new Booking("eve");
            ScheduleBL scheduleBL = new ScheduleBL();
            // The owner and the administrator may delete; fay, the user of another booking, may
            // not.
            Assert.True(scheduleBL.CheckDelete(new UserBL().GetUser(booking.UserId), booking.ScheduleId));
            Assert.True(scheduleBL.CheckDelete(new UserBL().Login("admin", "admin"), booking.ScheduleId));
            Assert.False(scheduleBL.CheckDelete(new UserBL().GetUser(new Booking("fay").UserId), booking.ScheduleId));
        }
    }
}
