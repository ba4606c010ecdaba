/*
 * Runs the business classes against a database of type Access: AccessFixture creates one file,
 * saves settings that point to it and fills it with a category, a property, two resources, a
 * reason and one booking, and AccessTests reads these back through the business classes. xUnit
 * builds the fixture once for the class, so every test shares its data and must leave it as the
 * others expect. The business classes are not given the file; they find it only through the
 * settings the constructor saves and loads.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using LabScheduler.BusinessLogicLayer;
using LabScheduler.StandIns.SqlServer;
using LabScheduler.Utils;
using Xunit;

namespace LabScheduler.AccessTests
{
    /// <summary>
    /// An "Access database" made from the schema script, stored as the settings, with a projector
    /// that has a property value, a screen that has none, and a booking of the projector.
    /// </summary>
    public class AccessFixture
    {
        /// <summary>
        /// A new name on each run, so a file from an earlier run is never reused.
        /// </summary>
        public readonly string File = Path.Combine(Path.GetTempPath(), "labscheduler-tests-" + Guid.NewGuid().ToString("N") + ".mdb");
        public readonly int ProjectorId;
        public readonly int ScreenId;
        public readonly int ScheduleId;
        /// <summary>
        /// Two days from today at 09:00; the booking runs to 11:00, and the overlap test counts its
        /// hours from here.
        /// </summary>
        public readonly DateTime Start = DateTime.Today.AddDays(2).AddHours(9);

        public AccessFixture()
        {
            Program.CreateDatabase(File);
            // The settings are saved before LoadSettings runs, so the business classes called
            // below work on this file.
            DatabaseSettingsReader.SaveDatabaseSettings(Settings(File));
            LabScheduler.BusinessLogicLayer.Settings.LoadSettings();

            new CategoryBL().InsertCategory("Media");
            int categoryId = IdOf(new CategoryBL().GetCategories(), "categoryName", "Media");
            new PropertyBL().InsertProperty(categoryId, "Lumen");
            ResourceBL resourceBL = new ResourceBL();
            LabScheduler.BusinessLogicLayer.PropertyCollection properties = resourceBL.GetProperties(categoryId);
            // The category's only property, Lumen, gets a value before the projector is inserted;
            // the screen gets an empty collection, so it has no stored value.
            properties.Cast<Property>().Single().Value = "3000";
            resourceBL.InsertResource(categoryId, "Projector", properties);
            resourceBL.InsertResource(categoryId, "Screen", new LabScheduler.BusinessLogicLayer.PropertyCollection());
            ProjectorId = IdOf(resourceBL.GetResources(), "resourceName", "Projector");
            ScreenId = IdOf(resourceBL.GetResources(), "resourceName", "Screen");
            new ReasonBL().InsertReason("Lecture");
            int reasonId = IdOf(new ReasonBL().GetReasons(), "reasonName", "Lecture");
            new ScheduleBL().InsertSchedule("Physics", "A1", "40", 1, reasonId, ProjectorId, "", Start, Start.AddHours(2));
            ScheduleId = IdOf(new ScheduleBL().GetSchedules(0), "Subject", "Physics");
        }

        public static DatabaseSettingsDataSet Settings(string file)
        {
            DatabaseSettingsDataSet ds = new DatabaseSettingsDataSet();
            DatabaseSettingsDataSet.SettingsRow row = ds.Settings.NewSettingsRow();
            row.DatabaseType = "Access";
            row.AccessFilePath = file;
            ds.Settings.AddSettingsRow(row);
            return ds;
        }

        /// <summary>
        /// The id, in the first column, of the row whose column holds the name
        /// </summary>
        private static int IdOf(DataTable table, string column, string name)
        {
            // Single throws unless exactly one row matches, and the cast unboxes, so the id must
            // be in the first column and come back boxed as int.
            return (int)table.Rows.Cast<DataRow>().Single(r => r[column].ToString() == name)[0];
        }
    }

    public class AccessTests : IClassFixture<AccessFixture>
    {
        private readonly AccessFixture _access;

        public AccessTests(AccessFixture access)
        {
            _access = access;
        }

        [Fact]
        public void ResourcePropertiesComeWithAndWithoutStoredValues()
        {
            ResourceBL resourceBL = new ResourceBL();
            Property stored = resourceBL.GetResourceProperties(_access.ProjectorId).Cast<Property>().Single();
            Assert.Equal("Lumen", stored.Name);
            Assert.Equal("3000", stored.Value);
            // The screen still lists Lumen, so properties come from the category, and one with no
            // stored value reads as an empty string.
            Property blank = resourceBL.GetResourceProperties(_access.ScreenId).Cast<Property>().Single();
            Assert.Equal("Lumen", blank.Name);
            Assert.Equal(string.Empty, blank.Value);
        }

        [Fact]
        public void SchedulesAreReadThroughTheAccessQueries()
        {
            ScheduleBL scheduleBL = new ScheduleBL();
            // With 0 every resource's bookings are listed, with a resource id only that
            // resource's, so the projector has the fixture's booking and the screen has none.
            Assert.Equal(1, scheduleBL.GetSchedules(0).Rows.Count);
            Assert.Equal(1, scheduleBL.GetSchedules(_access.ProjectorId).Rows.Count);
            Assert.Equal(0, scheduleBL.GetSchedules(_access.ScreenId).Rows.Count);

            DataRow row = scheduleBL.GetSchedule(_access.ScheduleId);
            Assert.Equal("Physics", row["Subject"]);
            // The start must come back as a DateTime equal to the one inserted, not as text.
            Assert.Equal(_access.Start, row["StartTime"]);
            Assert.Equal("admin", row["UserName"]);
            Assert.Equal("Projector", row["ResourceName"]);
            Assert.Equal("Media", row["CategoryName"]);
        }

        [Fact]
        public void CheckRefusesAnOverlapGivenInDateLiterals()
        {
            User admin = new UserBL().Login("admin", "admin");
            ScheduleBL scheduleBL = new ScheduleBL();
            // With the booking at 09:00 to 11:00, a request for 10:00 to 12:00 overlaps and is
            // refused with one error, while 11:00 to 12:00 only touches its end and passes.
            Assert.False(scheduleBL.Check(admin, 0, _access.ProjectorId, "Chemistry", _access.Start.AddHours(1), _access.Start.AddHours(3)));
            Assert.Equal("You can't schedule this resource because it is already scheduled in the period of time scheduled",
                scheduleBL.Errors.Cast<ErrorBL>().Single().Message);
            Assert.True(scheduleBL.Check(admin, 0, _access.ProjectorId, "Chemistry", _access.Start.AddHours(2), _access.Start.AddHours(3)));
        }

        [Fact]
        public void IsValidNeedsAnExistingAccessFile()
        {
            DatabaseSettingsBL dbSettingsBL = new DatabaseSettingsBL();
            Assert.True(dbSettingsBL.IsValid(AccessFixture.Settings(_access.File)));
            // The same settings with a file that does not exist pass the field checks and fail at
            // the connection.
            Assert.False(dbSettingsBL.IsValid(AccessFixture.Settings(_access.File + ".missing")));
            Assert.Equal("Could not connect to Access database. Data was not saved.", dbSettingsBL.Errors.Cast<ErrorBL>().Single().Message);
        }
    }
}
