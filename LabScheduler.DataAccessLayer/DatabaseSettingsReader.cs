using System;
using System.IO;

namespace LabScheduler.Utils
{
  /// <summary>
  /// Reads and stores the database settings, kept as the data set's XML in a file beside the
  /// program.
  /// </summary>
  public class DatabaseSettingsReader
  {
    #region Private Members
    private const string SETTINGS_FILE = "DatabaseSettings.xml";
    #endregion

    /// <summary>
    /// Gets the stored settings; with nothing stored, one row of empty values.
    /// </summary>
    /// <returns>A DatabaseSettings typed dataset</returns>
    public static DatabaseSettingsDataSet GetDatabaseSettings()
    {
      DatabaseSettingsDataSet dbSettings = new DatabaseSettingsDataSet();
      if (ExistsDatabaseSettings())
      {
        dbSettings.ReadXml(SettingsPath);
      }

      // The settings form reads the first row even on the first start.
      if (dbSettings.Settings.Rows.Count == 0)
      {
        dbSettings.Settings.AddSettingsRow(dbSettings.Settings.NewSettingsRow());
      }

      return dbSettings;
    }

    /// <summary>
    /// Stores the settings, replacing those stored before.
    /// </summary>
    /// <param name="dbSettings">Settings to store</param>
    public static void SaveDatabaseSettings(DatabaseSettingsDataSet dbSettings)
    {
      dbSettings.WriteXml(SettingsPath);
    }

    /// <summary>
    /// Checks if database settings were stored
    /// </summary>
    /// <returns>True if settings exist, false otherwise</returns>
    public static bool ExistsDatabaseSettings()
    {
      return File.Exists(SettingsPath);
    }

    /// <summary>
    /// Gets the stored database type; a value that is neither member when no known type is stored.
    /// </summary>
    public static DatabaseType DatabaseType
    {
      get
      {
        switch (GetDatabaseSettings().Settings[0].DatabaseType)
        {
          case "Access":
            return DatabaseType.MicrosoftAccess;
          case "SqlServer":
            return DatabaseType.SqlServer;
        }

        return default(DatabaseType);
      }
    }

    #region Private Members
    private static string SettingsPath
    {
      get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SETTINGS_FILE); }
    }
    #endregion
  }
}
