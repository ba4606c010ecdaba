// Shared by the stand-ins for SQL Server (stubs/SqlServer) and for System.Data.OleDb (stubs/OleDb):
// both keep the data in a SQLite file through Mono.Data.Sqlite and hand it the program's SQL as it
// comes, translated only where SQLite reads it otherwise than SQL Server or Jet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace LabScheduler.StandIns
{
    /// <summary>
    /// The columns and rows of one result set, or the number of rows a command changed.
    /// </summary>
    internal class SqliteResult
    {
        public string[] Names = new string[0];
        public Type[] Types = new Type[0];
        public List<object[]> Rows = new List<object[]>();
        public int RecordsAffected;
    }

    /// <summary>
    /// Translates SQL Server's and Jet's SQL for SQLite and runs it.
    /// </summary>
    internal static class SqliteDialect
    {
        /// <summary>
        /// The identity columns of the schema script.
        /// </summary>
        private static readonly Regex Identity = new Regex(
            @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);

        /// <summary>
        /// A date as DateTime.ToString() writes it, between quotes or, for Jet, between #.
        /// </summary>
        private static readonly Regex DateLiteral = new Regex(
            @"(['#])(\d{1,2}/\d{1,2}/\d{4} \d{1,2}:\d{2}:\d{2}(?: [AP]M)?)\1");

        private static readonly string[] DateFormats = { "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt" };

        /// <summary>
        /// SQL Server and Jet store such literals as dates and compare them as dates; SQLite keeps
        /// text, so dates are written in the one form whose text order is the date order.
        /// </summary>
        public static string Translate(string sql)
        {
            sql = Identity.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT");
            return DateLiteral.Replace(sql, delegate(Match m)
            {
                DateTime date = DateTime.ParseExact(m.Groups[2].Value, DateFormats,
                    CultureInfo.InvariantCulture, DateTimeStyles.None);
                return "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            });
        }

        /// <summary>
        /// Opens a SQLite file that must exist.
        /// </summary>
        public static SqliteConnection Open(string file)
        {
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            }
            SqliteConnection cn = new SqliteConnection("Data Source=" + file + ";Version=3");
            cn.Open();
            return cn;
        }

        /// <summary>
        /// Makes a new SQLite file from a schema script in SQL Server's dialect.
        /// </summary>
        public static void Create(string file, string scriptFile)
        {
            SqliteConnection.CreateFile(file);
            using (SqliteConnection cn = Open(file))
            using (SqliteCommand cmd = new SqliteCommand(Translate(File.ReadAllText(scriptFile)), cn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs one statement. Whole numbers come back as int, BIT as bool, DATETIME as DateTime,
        /// real numbers as double and the rest as text.
        /// </summary>
        public static SqliteResult Execute(SqliteConnection cn, string sql)
        {
            SqliteResult result = new SqliteResult();
            using (SqliteCommand cmd = new SqliteCommand(Translate(sql), cn))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                int count = reader.FieldCount;
                result.RecordsAffected = reader.RecordsAffected;
                result.Names = new string[count];
                result.Types = new Type[count];
                for (int i = 0; i < count; i++)
                {
                    result.Names[i] = reader.GetName(i);
                    result.Types[i] = ResultType(reader.GetFieldType(i));
                }
                while (reader.Read())
                {
                    object[] row = new object[count];
                    for (int i = 0; i < count; i++)
                    {
                        row[i] = reader.IsDBNull(i) ? null : Convert.ChangeType(reader.GetValue(i), result.Types[i], CultureInfo.InvariantCulture);
                    }
                    result.Rows.Add(row);
                }
            }
            return result;
        }

        private static Type ResultType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return typeof(int);
                case TypeCode.Boolean:
                    return typeof(bool);
                case TypeCode.DateTime:
                    return typeof(DateTime);
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return typeof(double);
            }
            return typeof(string);
        }
    }
}
