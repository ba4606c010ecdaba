/*
 * Checks how database settings are stored, read back and validated, and whether a connection can
 * be made with them. The tests share StandInFixture through the StandIn collection and also share
 * one settings file, which each save overwrites. For that reason CheckConnectionNeedsTheRightLogin
 * calls Use before it relies on the saved settings.
 */
using System;
using System.IO;
using System.Linq;
using LabScheduler.BusinessLogicLayer;
using LabScheduler.Utils;
using Xunit;

namespace LabScheduler.Tests
{
    [Collection("StandIn")]
    public class DatabaseSettingsTests
    {
        private readonly StandInFixture _standIn;

        public DatabaseSettingsTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        internal static string Messages(ErrorBLCollection errors)
        {
            // Joins the messages with newlines, so several errors compare as one string in their
            // order.
            return string.Join("\n", errors.Cast<ErrorBL>().Select(e => e.Message));
        }

        /// <summary>
        /// A row with only the type set and the other fields left at their defaults, for the field
        /// checks.
        /// </summary>
        private static DatabaseSettingsDataSet NewSettings(string type)
        {
            DatabaseSettingsDataSet ds = new DatabaseSettingsDataSet();
            DatabaseSettingsDataSet.SettingsRow row = ds.Settings.NewSettingsRow();
            row.DatabaseType = type;
            ds.Settings.AddSettingsRow(row);
            return ds;
        }

        [Fact]
        public void SettingsAreStoredAndReadBack()
        {
            // Deleting the file first makes the test start with no settings, and then the read
            // gives one row with an empty type.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DatabaseSettings.xml"));
            DatabaseSettingsBL dbSettingsBL = new DatabaseSettingsBL();
            Assert.False(dbSettingsBL.ExistsDatabaseSettings());
            Assert.Equal(string.Empty, dbSettingsBL.GetDatabaseSettings().Settings[0].DatabaseType);

            // The quote in the password checks that it is stored and read back unchanged.
            dbSettingsBL.SaveDatabaseSettings(_standIn.Settings("p'w"));
            Assert.True(dbSettingsBL.ExistsDatabaseSettings());
            DatabaseSettingsDataSet.SettingsRow row = dbSettingsBL.GetDatabaseSettings().Settings[0];
            Assert.Equal(StandInFixture.CATALOG, row.SQLInitialCatalog);
            Assert.Equal("p'w", row.SQLPassword);
            Assert.Equal(string.Empty, row.AccessFilePath);
            Assert.Equal(DatabaseType.SqlServer, DatabaseSettingsReader.DatabaseType);

            DatabaseSettingsDataSet access = NewSettings("Access");
            access.Settings[0].AccessFilePath = "/tmp/lab.mdb";
            dbSettingsBL.SaveDatabaseSettings(access);
            // Saving also changes DatabaseSettingsReader.DatabaseType, which is static and so is
            // seen by every later test.
            Assert.Equal(DatabaseType.MicrosoftAccess, DatabaseSettingsReader.DatabaseType);
            Assert.Equal("/tmp/lab.mdb", dbSettingsBL.GetDatabaseSettings().Settings[0].AccessFilePath);
        }

        [Fact]
        public void IsValidRefusesMissingFieldsWithoutConnecting()
        {
            DatabaseSettingsBL dbSettingsBL = new DatabaseSettingsBL();
            Assert.False(dbSettingsBL.IsValid(NewSettings(string.Empty)));
            Assert.Equal("You sould specify a database type you're using!", Messages(dbSettingsBL.Errors));

            // Errors holds only the last call's messages, so each assertion sees the result of one
            // call.
            Assert.False(dbSettingsBL.IsValid(NewSettings("Access")));
            Assert.Equal("Access database was not specified", Messages(dbSettingsBL.Errors));

            Assert.False(dbSettingsBL.IsValid(NewSettings("SqlServer")));
            Assert.Equal("SQL Server data source was not specified\nSQL Server catalog was not specified\nSQL Server user was not specified",
                Messages(dbSettingsBL.Errors));
        }

        [Fact]
        public void CheckConnectionNeedsTheRightLogin()
        {
            DatabaseSettingsBL dbSettingsBL = new DatabaseSettingsBL();
            _standIn.Use();
            // CheckConnection takes no settings and goes by the saved ones: it succeeds after Use
            // and fails once the wrong password is saved.
            Assert.True(dbSettingsBL.CheckConnection());
            Assert.True(dbSettingsBL.IsValid(_standIn.Settings(StandInFixture.PASSWORD)));

            DatabaseSettingsReader.SaveDatabaseSettings(_standIn.Settings("wrong"));
            Assert.False(dbSettingsBL.CheckConnection());
            Assert.False(dbSettingsBL.IsValid(_standIn.Settings("wrong")));
            // Complete settings pass the field checks, so the wrong password fails only at the
            // connection.
            Assert.Equal("Could not connect to SQL Server database. Data was not saved.", Messages(dbSettingsBL.Errors));
        }
    }
}
