using System;
using System.Data;

namespace LabScheduler.Utils
{
  /// <summary>
  /// Typed data set with the database settings: one Settings table, of which the first row is used.
  /// </summary>
  public class DatabaseSettingsDataSet : DataSet
  {
    #region Private Members
    private SettingsDataTable _settings;
    #endregion

    public DatabaseSettingsDataSet()
    {
      this.DataSetName = "DatabaseSettingsDataSet";
      _settings = new SettingsDataTable();
      this.Tables.Add(_settings);
    }

    /// <summary>
    /// Gets the settings table
    /// </summary>
    public SettingsDataTable Settings
    {
      get { return _settings; }
    }

    /// <summary>
    /// The Settings table; every column is a string that starts empty.
    /// </summary>
    public class SettingsDataTable : DataTable
    {
      public SettingsDataTable() : base("Settings")
      {
        string[] columns = new string[] { "DatabaseType", "AccessFilePath", "AccessPassword",
          "SQLDataSource", "SQLInitialCatalog", "SQLUser", "SQLPassword" };
        foreach (string column in columns)
        {
          this.Columns.Add(column, typeof(string)).DefaultValue = string.Empty;
        }
      }

      public SettingsRow this[int index]
      {
        get { return (SettingsRow)this.Rows[index]; }
      }

      public SettingsRow NewSettingsRow()
      {
        return (SettingsRow)this.NewRow();
      }

      public void AddSettingsRow(SettingsRow row)
      {
        this.Rows.Add(row);
      }

      protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
      {
        return new SettingsRow(builder);
      }

      protected override Type GetRowType()
      {
        return typeof(SettingsRow);
      }
    }

    /// <summary>
    /// One set of settings. A value missing from the stored file reads as an empty string.
    /// </summary>
    public class SettingsRow : DataRow
    {
      internal SettingsRow(DataRowBuilder builder) : base(builder)
      {
      }

      public string DatabaseType
      {
        get { return this["DatabaseType"].ToString(); }
        set { this["DatabaseType"] = value; }
      }

      public string AccessFilePath
      {
        get { return this["AccessFilePath"].ToString(); }
        set { this["AccessFilePath"] = value; }
      }

      public string AccessPassword
      {
        get { return this["AccessPassword"].ToString(); }
        set { this["AccessPassword"] = value; }
      }

      public string SQLDataSource
      {
        get { return this["SQLDataSource"].ToString(); }
        set { this["SQLDataSource"] = value; }
      }

      public string SQLInitialCatalog
      {
        get { return this["SQLInitialCatalog"].ToString(); }
        set { this["SQLInitialCatalog"] = value; }
      }

      public string SQLUser
      {
        get { return this["SQLUser"].ToString(); }
        set { this["SQLUser"] = value; }
      }

      public string SQLPassword
      {
        get { return this["SQLPassword"].ToString(); }
        set { this["SQLPassword"] = value; }
      }
    }
  }
}
