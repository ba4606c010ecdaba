/*
 * Tests adding, editing, deleting, logging in and validating users through UserBL. The file also
 * holds IdOf, the lookup by name that the other test classes use to find the ids of rows they
 * insert.
 */
using System.Data;
using System.Linq;
using LabScheduler.BusinessLogicLayer;
using Xunit;

namespace LabScheduler.Tests
{
    [Collection("StandIn")]
    public class UserTests
    {
        public UserTests(StandInFixture standIn)
        {
            standIn.Use();
        }

        /// <summary>
        /// The id, in the first column, of the row whose column holds the name
        /// </summary>
        internal static int IdOf(DataTable table, string column, string name)
        {
            // Single throws when no row or several rows match, so looked-up names must be unique;
            // the cell is compared as text, and the first column is cast to int.
            return (int)table.Rows.Cast<DataRow>().Single(r => r[column].ToString() == name)[0];
        }

        [Fact]
        public void UsersAreAddedEditedAndDeleted()
        {
            UserBL userBL = new UserBL();
            Assert.Equal(1, userBL.InsertUser("jane", "pw", "Teacher", "555", "jane@lab", false));
            int userId = IdOf(userBL.GetUsers(), "userName", "jane");

            // The apostrophe in the new name checks that a quote is stored and read back
            // unchanged; the final true makes the user an administrator.
            userBL.UpdateUser(userId, "jane o'neil", "pw2", "Head", "556", "jo@lab", true);
            User user = userBL.GetUser(userId);
            Assert.Equal("jane o'neil", user.UserName);
            Assert.Equal("556", user.Phone);
            Assert.True(user.IsAdmin);

            Assert.True(userBL.CanBeDeleted(userId));
            userBL.DeleteUser(userId);
            Assert.DoesNotContain(userBL.GetUsers().Rows.Cast<DataRow>(), r => (int)r["userId"] == userId);
        }

        [Fact]
        public void LoginTakesOnlyTheRightPair()
        {
            UserBL userBL = new UserBL();
            User admin = userBL.Login("admin", "admin");
            Assert.NotNull(admin);
            Assert.True(admin.IsAdmin);
            Assert.Null(userBL.Login("admin", "wrong"));
            // A user name with a quote and the SQL comment marker appended must not log in as
            // admin.
            Assert.Null(userBL.Login("admin' --", "x"));
        }

        [Fact]
        public void IsValidRefusesEmptyAndDuplicateNames()
        {
            UserBL userBL = new UserBL();
            Assert.False(userBL.IsValid(0, string.Empty, "", "", "", "", false));
            Assert.Equal("User name can't be empty", DatabaseSettingsTests.Messages(userBL.Errors));
            Assert.False(userBL.IsValid(0, "admin", "", "", "", "", false));
            Assert.Equal("There is a user with this name. Please choose another user name", DatabaseSettingsTests.Messages(userBL.Errors));

            int adminId = IdOf(userBL.GetUsers(), "userName", "admin");
            // With admin's own id the existing name is accepted, unlike with id 0 above.
            Assert.True(userBL.IsValid(adminId, "admin", "", "", "", "", true));
        }

        [Fact]
        public void UserWithSchedulesCannotBeDeleted()
        {
            ScheduleTests.Booking booking = new ScheduleTests.Booking("kim");
            UserBL userBL = new UserBL();
            // kim's booking keeps the user in use, so deletion is refused.
            Assert.False(userBL.CanBeDeleted(booking.UserId));
            Assert.Equal("You are not allowed to delete this user as it is already used in the application",
                DatabaseSettingsTests.Messages(userBL.Errors));
        }
    }
}
