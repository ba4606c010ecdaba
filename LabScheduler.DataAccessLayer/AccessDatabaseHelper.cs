using System;
using System.Data;
using System.Data.OleDb;
using System.Text;

using LabScheduler.Utils;

namespace LabScheduler.DataAccessLayer
{
  /// <summary>
  /// This class will execute commands against an Access database.
  /// </summary>
  public class AccessDatabaseHelper : IDatabaseHelper
  {
    /// <summary>
    /// Returns a data set from the database.
    /// </summary>
    /// <param name="cnString">Connection string to access the database</param>
    /// <param name="sql">SQL to run against the database</param>
    public DataSet ExecuteDataSet(string cnString, string sql)
    {
      // Any failure, whether opening the connection or filling the data set, comes back as an
      // ApplicationException with the original error as its inner exception.
      try
      {
        using (OleDbConnection cn = new OleDbConnection(cnString))
        {
          cn.Open();
          OleDbCommand cmd = new OleDbCommand();
          cmd.Connection = cn;
          cmd.CommandText = sql;
          cmd.CommandType = CommandType.Text;

          DataSet ds = new DataSet();
          // The adapter runs the command on the already open connection and adds one table to the
          // data set for each result set the SQL returns.
          OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
          oda.Fill(ds);
          return ds;
        }
      }
      catch (Exception ex)
      {
        throw new ApplicationException("Command not executed!", ex);
      }
    }

    /// <summary>
    /// Execute the command in sql variable to an Access database.
    /// </summary>
    /// <param name="cnString">Connection string that connects to the correct database.</param>
    /// <param name="sql">Command to execute against the Access database.</param>
    /// <returns>An Int indicated that the command has executed.</returns>
    public int ExecuteCommand(string cnString, string sql)
    {
      int ret = 0;
      try
      {
        using (OleDbConnection cn = new OleDbConnection(cnString))
        {
          cn.Open();
          OleDbCommand cmd = new OleDbCommand(sql, cn);
          // Returns the affected-row count from ExecuteNonQuery, as the SQL Server helper does.
          ret = cmd.ExecuteNonQuery();
          cn.Close();
        }
      }
      catch (Exception ex)
      {
        throw new ApplicationException("Command not executed!", ex);
      }

      return ret;
    }

    /// <summary>
    /// Gets an Access connection string
    /// </summary>
    /// <param name="row">Setting row that has actual connection information</param>
    /// <returns>The connection string</returns>
    public string GetConnectionString(DatabaseSettingsDataSet.SettingsRow row)
    {
      StringBuilder sb = new StringBuilder();
      // The Jet 4.0 provider is used, so the connection string always targets that OLE DB provider
      // whatever file is configured.
      sb.Append("Provider=Microsoft.Jet.OLEDB.4.0;");
      sb.AppendFormat("Data Source={0};", row.AccessFilePath);
      // The password is added even when it is empty, so the string always carries this key.
      sb.AppendFormat("Jet OLEDB:Database Password={0};", row.AccessPassword);

      return sb.ToString();
    }

    /// <summary>
    /// Returns true only if a connection built from this row opens; any exception is treated as a
    /// failed test rather than rethrown.
    /// </summary>
    public bool CheckConnection(DatabaseSettingsDataSet.SettingsRow row)
    {
      bool ret = false;
      string cnString = GetConnectionString(row);

      try
      {
        using (OleDbConnection cn = new OleDbConnection(cnString))
        {
          cn.Open();
          if (cn.State == ConnectionState.Open)
          {
            ret = true;
          }
        }
      }
      catch
      {
        // Do nothing
        ret = false;
      }

      return ret;
    }
  }
}
