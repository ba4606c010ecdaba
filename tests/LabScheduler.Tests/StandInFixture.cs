using System;
using System.IO;
using LabScheduler.StandIns.SqlServer;
using LabScheduler.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LabScheduler.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free port with a fresh database file, once for all tests.
    /// </summary>
    public class StandInFixture
    {
        public const string CATALOG = "LabScheduler";
        public const string USER = "lab";
        public const string PASSWORD = "secret";

        private readonly int _port;

        public StandInFixture()
        {
            string file = Path.Combine(Path.GetTempPath(), "labscheduler-tests-" + Guid.NewGuid().ToString("N") + ".db");
            Program.CreateDatabase(file);
            TdsServer server = new TdsServer(0, file, CATALOG, USER, PASSWORD);
            server.Start();
            _port = server.Port;
        }

        /// <summary>
        /// Settings for the stand-in, with the password given
        /// </summary>
        public DatabaseSettingsDataSet Settings(string password)
        {
            DatabaseSettingsDataSet ds = new DatabaseSettingsDataSet();
            DatabaseSettingsDataSet.SettingsRow row = ds.Settings.NewSettingsRow();
            row.DatabaseType = "SqlServer";
            row.SQLDataSource = "127.0.0.1," + _port;
            row.SQLInitialCatalog = CATALOG;
            row.SQLUser = USER;
            row.SQLPassword = password;
            ds.Settings.AddSettingsRow(row);
            return ds;
        }

        /// <summary>
        /// Stores the stand-in's settings, as the settings dialog does.
        /// </summary>
        public void Use()
        {
            DatabaseSettingsReader.SaveDatabaseSettings(Settings(PASSWORD));
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
