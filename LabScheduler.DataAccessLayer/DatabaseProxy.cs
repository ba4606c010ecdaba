using System.Data;

using LabScheduler.Utils;

namespace LabScheduler.DataAccessLayer
{
  /// <summary>
  /// Proxy that handles all database calls.
  /// </summary>
  public sealed class DatabaseProxy
  {
    #region Private Members
    /// <summary>
    /// This class implements the Database strategy pattern.  We will execute all 
    /// statements through this interface.
    /// </summary>
    private static IDatabaseHelper _dbHelper;
    #endregion

    /// <summary>
    /// Executes command against the database.
    /// </summary>
    /// <param name="sql">SQL to exceute</param>
    /// <returns>A dataset</returns>
    public static DataSet ExecuteDataSet(string sql)
    {
      // The connection string is rebuilt from the stored settings on every call, while the helper
      // chosen for it is cached.
      return DBHelper.ExecuteDataSet(ConnectionString, sql);
    }

    /// <summary>
    /// Execute command against the database
    /// </summary>
    /// <param name="sql">Sql to execute against the database</param>
    /// <returns>A count of how many rows were affected</returns>
    public static int ExecuteCommand(string sql)
    {
      return DBHelper.ExecuteCommand(ConnectionString, sql);
    }

    /// <summary>
    /// Tests the first settings row of the data set passed in, not the stored settings, so callers
    /// can try settings before saving them.
    /// </summary>
    public static bool CheckConnection(DatabaseSettingsDataSet dbSettings)
    {
      DatabaseSettingsDataSet.SettingsRow row = dbSettings.Settings[0];

      IDatabaseHelper db = null;

      // The type is matched as an exact, case-sensitive string; any other value leaves db null and
      // the CheckConnection call below throws.
      if (row.DatabaseType == "Access")
      {
        db = new AccessDatabaseHelper();
      }
      else if (row.DatabaseType == "SqlServer")
      {
        db = new SqlDatabaseHelper();
      }

      return db.CheckConnection(row);
    }

    #region Private Members
    /// <summary>
    /// Gets the connection string
    /// </summary>
    private static string ConnectionString
    {
      get
      {
        // Settings are read again on each access, so edits to the connection details apply on the
        // next call.
        DatabaseSettingsDataSet dbSettings = DatabaseSettingsReader.GetDatabaseSettings();
        DatabaseSettingsDataSet.SettingsRow row = dbSettings.Settings[0];
        return DBHelper.GetConnectionString(row);
      }
    }

    /// <summary>
    /// In this instance I am using a database factory pattern to create the correct object.
    /// </summary>
    private static IDatabaseHelper DBHelper
    {
      get
      {
        // The helper is created once from the database type and kept for the process lifetime;
        // changing the type later has no effect here.
        if (_dbHelper == null)
        {
          // A type other than Access or SqlServer leaves the helper null.
          switch (DatabaseSettingsReader.DatabaseType)
          {
            case DatabaseType.MicrosoftAccess:
              _dbHelper = new AccessDatabaseHelper();
              break;
            case DatabaseType.SqlServer:
              _dbHelper = new SqlDatabaseHelper();
              break;
          }
        }

        return _dbHelper;
      }
    }
    #endregion
  }
}
