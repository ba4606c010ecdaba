using System.Data;
using System.Data.SqlClient;
using System.Text;

using LabScheduler.Utils;

namespace LabScheduler.DataAccessLayer
{
    /// <summary>
    /// This class will execute commands against a SQL Server database.
    /// </summary>
    public class SqlDatabaseHelper : IDatabaseHelper
    {
        /// <summary>
        /// Returns a data set from the database.
        /// </summary>
        /// <param name="cnString">Connection string to access the database</param>
        /// <param name="sql">SQL to run against the database</param>
        public DataSet ExecuteDataSet(string cnString, string sql)
        {
            // Errors propagate as the original SqlClient exceptions; unlike the Access helper,
            // nothing here wraps them in an ApplicationException.
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;

                DataSet ds = new DataSet();
                // Fill adds one table to the data set for each result set the SQL returns.
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// Execute the command in sql variable to a SQL Server database.
        /// </summary>
        /// <param name="cnString">Connection string that connects to the correct database.</param>
        /// <param name="sql">Command to execute against the SQL Server database.</param>
        /// <returns>An Int indicated that the command has executed.</returns>
        public int ExecuteCommand(string cnString, string sql)
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            using (SqlCommand cmd = new SqlCommand())
            {
                cn.Open();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                // Returns the affected-row count from ExecuteNonQuery; for statements that affect no
                // rows, such as DDL, this is -1.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Gets a SQL Server connection string
        /// </summary>
        /// <param name="row">Setting row that has actual connection information</param>
        /// <returns>The connection string</returns>
        public string GetConnectionString(DatabaseSettingsDataSet.SettingsRow row)
        {
            StringBuilder sb = new StringBuilder();
            // Persist Security Info=False keeps the password from being readable through the
            // connection's ConnectionString once it is open.
            sb.Append("Persist Security Info=False;");
            sb.AppendFormat("Data Source={0};", row.SQLDataSource);
            sb.AppendFormat("Initial Catalog={0};", row.SQLInitialCatalog);
            // This uses SQL Server authentication with the stored user and password; the string
            // has no integrated security option.
            sb.AppendFormat("user={0};", row.SQLUser);
            sb.AppendFormat("password={0};", row.SQLPassword);

            return sb.ToString();
        }

        /// <summary>
        /// Returns true only if a connection built from this row opens; any exception, such as a
        /// bad server name or login, gives false.
        /// </summary>
        public bool CheckConnection(DatabaseSettingsDataSet.SettingsRow row)
        {
            bool ret = false;
            string cnString = GetConnectionString(row);

            try
            {
                using (SqlConnection cn = new SqlConnection(cnString))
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
