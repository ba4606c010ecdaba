// Stand-in for SQL Server (see TdsServer.cs); also makes the SQLite file that the System.Data.OleDb
// stand-in opens as an "Access database".
using System;
using System.IO;
using System.Threading;

namespace LabScheduler.StandIns.SqlServer
{
    public class Program
    {
        private const string USAGE =
            "usage: mono SqlServerStandIn.exe PORT DATABASE_FILE CATALOG USER PASSWORD\n" +
            "       mono SqlServerStandIn.exe --create DATABASE_FILE";

        /// <summary>
        /// The schema script, copied beside the program from database/LabScheduler.sql.
        /// </summary>
        public static string SchemaScript
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LabScheduler.sql"); }
        }

        /// <summary>
        /// Makes a new database file from the schema script.
        /// </summary>
        public static void CreateDatabase(string file)
        {
            SqliteDialect.Create(file, SchemaScript);
        }

        public static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--create")
            {
                CreateDatabase(args[1]);
                Console.WriteLine("Made {0} from {1}", args[1], SchemaScript);
                return 0;
            }
            if (args.Length != 5)
            {
                Console.Error.WriteLine(USAGE);
                return 2;
            }

            // A file that isn't there yet is made from the schema script.
            if (!File.Exists(args[1]))
            {
                CreateDatabase(args[1]);
            }
            TdsServer server = new TdsServer(int.Parse(args[0]), args[1], args[2], args[3], args[4]);
            server.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1,{0}, catalog {1}, file {2}", server.Port, args[2], args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
