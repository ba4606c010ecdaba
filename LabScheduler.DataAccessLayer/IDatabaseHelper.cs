using System.Data;

using LabScheduler.Utils;

namespace LabScheduler.DataAccessLayer
{
  /// <summary>
  /// Interface that all database helper classes must implement.
  /// </summary>
  internal interface IDatabaseHelper
  {
    /// <summary>
    /// Take a connectionstring sql string and execute the query.
    /// </summary>
    /// <param name="cn">Connectionstring to the database</param>
    /// <param name="sql">Sql that will be executed</param>
    /// <returns>A dataset that can be returned</returns>
    DataSet ExecuteDataSet(string cn, string sql);

    /// <summary>
    /// Executes a command against the database
    /// </summary>
    /// <param name="cnString">Connection string</param>
    /// <param name="sql">SQL to execute</param>
    /// <returns>An Int value returned from the database</returns>
    int ExecuteCommand(string cnString, string sql);

        /// <summary>
        /// Gets the appropriate connection string to the corresponding database datasource.
        /// </summary>
        /// <param name="row">Setting row that has actual connection information</param>
        /// <returns>A string that can be used as a connectionstring</returns>
    string GetConnectionString(DatabaseSettingsDataSet.SettingsRow row);

    /// <summary>
    /// Tests a connection built from the settings.
    /// </summary>
    /// <param name="row">Setting row that has actual connection information</param>
    /// <returns>Bool</returns>
    bool CheckConnection(DatabaseSettingsDataSet.SettingsRow row);
  }
}
