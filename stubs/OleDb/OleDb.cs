// Stand-in for the three System.Data.OleDb classes that AccessDatabaseHelper calls, compiled into the
// data layer when not building on Windows: Mono's OleDb throws NotImplementedException and Jet does
// not exist off Windows. The "Access database" is a SQLite file made from database/LabScheduler.sql
// (see ../SqliteDialect.cs), read with Jet's own #date# literals and Jet's result types.
using System.Data.Common;
using LabScheduler.StandIns;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to the file named by the Data Source of a Jet 4.0 connection string.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        private const string JET_PROVIDER = "Microsoft.Jet.OLEDB.4.0";

        private string _connectionString;
        private SqliteConnection _database;

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return _database == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Database
        {
            get { return _database; }
        }

        /// <summary>
        /// Opens the file; the provider must be Jet 4.0 and the file must exist, as Jet requires.
        /// </summary>
        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = _connectionString;
            object provider;
            if (!builder.TryGetValue("Provider", out provider) || !JET_PROVIDER.Equals(provider as string, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("The '{0}' provider is not registered on the local machine.", provider));
            }
            object file;
            builder.TryGetValue("Data Source", out file);
            _database = SqliteDialect.Open(file as string ?? string.Empty);
        }

        public void Close()
        {
            if (_database != null)
            {
                _database.Close();
                _database = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// A SQL statement to run on an open connection.
    /// </summary>
    public class OleDbCommand
    {
        private OleDbConnection _connection;
        private string _commandText;
        private CommandType _commandType = CommandType.Text;

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            _commandText = commandText;
            _connection = connection;
        }

        public OleDbConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }

        public CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        /// <summary>
        /// Runs the statement and gives the number of rows it changed.
        /// </summary>
        public int ExecuteNonQuery()
        {
            return Execute().RecordsAffected;
        }

        internal SqliteResult Execute()
        {
            if (_connection == null || _connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            }
            return SqliteDialect.Execute(_connection.Database, _commandText);
        }
    }

    /// <summary>
    /// Fills a data set with the result of a command.
    /// </summary>
    public class OleDbDataAdapter
    {
        private OleDbCommand _selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        /// <summary>
        /// Adds the result as the table "Table", with Long Integer columns as int, Yes/No as bool
        /// and Date/Time as DateTime.
        /// </summary>
        /// <returns>The number of rows added</returns>
        public int Fill(DataSet dataSet)
        {
            SqliteResult result = _selectCommand.Execute();
            DataTable table = dataSet.Tables.Add("Table");
            for (int i = 0; i < result.Names.Length; i++)
            {
                table.Columns.Add(result.Names[i], result.Types[i]);
            }
            foreach (object[] row in result.Rows)
            {
                table.Rows.Add(row);
            }
            return result.Rows.Count;
        }
    }
}
