using LabScheduler.Utils;
using LabScheduler.DataAccessLayer;

namespace LabScheduler.BusinessLogicLayer {
    /// <summary>
    /// Business methods related to the database settings
    /// </summary>
    public class DatabaseSettingsBL : BaseBL {

        /// <summary>
        /// Gets the current database settings
        /// </summary>
        /// <returns>A DatabaseSettings typed dataset</returns>
        public DatabaseSettingsDataSet GetDatabaseSettings() {
            return DatabaseSettingsReader.GetDatabaseSettings();
        }

        /// <summary>
        /// Saves the new database settings
        /// </summary>
        /// <param name="dbSettings">New database settings</param>
        public void SaveDatabaseSettings(DatabaseSettingsDataSet dbSettings) {
            DatabaseSettingsReader.SaveDatabaseSettings(dbSettings);
        }
        /// <summary>
        /// Checks if database settings were stored
        /// </summary>
        /// <returns>True if settings exist, false otherwise</returns>
        public bool ExistsDatabaseSettings() {
            return DatabaseSettingsReader.ExistsDatabaseSettings();
        }

        /// <summary>
        /// Checks the connection with the database using the current database settings
        /// </summary>
        /// <returns>True if was able to connect, false otherwise</returns>
        public bool CheckConnection() {
            DatabaseSettingsDataSet dbSettings = DatabaseSettingsReader.GetDatabaseSettings();
            return DatabaseProxy.CheckConnection(dbSettings);
        }

        /// <summary>
        /// Checks if the new database settings are valid before saving it
        /// </summary>
        /// <param name="dbSettings">Database settings</param>
        /// <returns></returns>
        public bool IsValid(DatabaseSettingsDataSet dbSettings) {
            // Only the first settings row is checked; an empty Settings table throws here.
            DatabaseSettingsDataSet.SettingsRow settings = dbSettings.Settings[0];
            // A missing database type stops at once, with no connection attempt.
            if (settings.DatabaseType == string.Empty) {
                this.AddError(new ErrorBL("You sould specify a database type you're using!"));
                return false;
            } else if (settings.DatabaseType == "Access") {
                if (settings.AccessFilePath == string.Empty) {
                    this.AddError(new ErrorBL("Access database was not specified"));
                    return false;
                } else if (!DatabaseProxy.CheckConnection(dbSettings)) {
                    this.AddError(new ErrorBL("Could not connect to Access database. Data was not saved."));
                }
            } else if (settings.DatabaseType == "SqlServer") {
                // Missing source and catalog are both reported and checking goes on; only a
                // missing user stops early.
                if (settings.SQLDataSource == string.Empty) {
                    this.AddError(new ErrorBL("SQL Server data source was not specified"));
                }
                if (settings.SQLInitialCatalog == string.Empty) {
                    this.AddError(new ErrorBL("SQL Server catalog was not specified"));
                }
                if (settings.SQLUser == string.Empty) {
                    this.AddError(new ErrorBL("SQL Server user was not specified"));
                    return false;
                } else if (!DatabaseProxy.CheckConnection(dbSettings)) {
                    this.AddError(new ErrorBL("Could not connect to SQL Server database. Data was not saved."));
                }
            }
            // Any other database type adds no error and passes unless errors were already pending.
            return (this.NumberOfErrors == 0);
        }
    }
}
