// Stand-in for SQL Server: answers Mono's System.Data.SqlClient over TDS 7.4 on a local TCP port and
// keeps the data in a SQLite file (see ../SqliteDialect.cs). It speaks only what SqlClient needs:
// PRELOGIN without encryption, LOGIN7 for one login and catalog, and SQL batches answered with one
// result set or a row count, or with the error that makes SqlClient raise SqlException.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace LabScheduler.StandIns.SqlServer
{
    /// <summary>
    /// A TDS listener on 127.0.0.1 serving one SQLite database.
    /// </summary>
    public class TdsServer
    {
        #region TDS constants
        private const byte PACKET_SQL_BATCH = 0x01;
        private const byte PACKET_REPLY = 0x04;
        private const byte PACKET_ATTENTION = 0x06;
        private const byte PACKET_LOGIN7 = 0x10;
        private const byte PACKET_PRELOGIN = 0x12;
        private const int PACKET_SIZE = 4096;

        private const byte TOKEN_COLMETADATA = 0x81;
        private const byte TOKEN_ERROR = 0xAA;
        private const byte TOKEN_LOGINACK = 0xAD;
        private const byte TOKEN_ROW = 0xD1;
        private const byte TOKEN_ENVCHANGE = 0xE3;
        private const byte TOKEN_DONE = 0xFD;

        private const ushort DONE_FINAL = 0x00;
        private const ushort DONE_ERROR = 0x02;
        private const ushort DONE_COUNT = 0x10;
        private const ushort DONE_ATTN = 0x20;

        /// <summary>
        /// SqlClient counts the rows of a DONE as changed rows unless its command is a SELECT.
        /// </summary>
        private const ushort COMMAND_SELECT = 0xC1;
        private const ushort COMMAND_OTHER = 0x00;

        /// <summary>
        /// SQL_Latin1_General_CP1_CI_AS, sent with every text column.
        /// </summary>
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        #endregion

        #region Private Members
        private readonly TcpListener _listener;
        private readonly SqliteConnection _database;
        private readonly string _catalog;
        private readonly string _user;
        private readonly string _password;
        private readonly object _lock = new object();
        #endregion

        /// <summary>
        /// Serves the SQLite file to the one login and catalog given.
        /// </summary>
        /// <param name="port">Port on 127.0.0.1; 0 takes a free one</param>
        public TdsServer(int port, string databaseFile, string catalog, string user, string password)
        {
            _database = SqliteDialect.Open(databaseFile);
            _catalog = catalog;
            _user = user;
            _password = password;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>
        /// The port it listens on
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Starts listening; each client is served on a thread of its own.
        /// </summary>
        public void Start()
        {
            _listener.Start();
            Thread accept = new Thread(delegate()
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    Thread serve = new Thread(delegate() { Serve(client); });
                    serve.IsBackground = true;
                    serve.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        if (type == PACKET_PRELOGIN)
                        {
                            Send(stream, PreLogin());
                        }
                        else if (type == PACKET_LOGIN7)
                        {
                            bool accepted;
                            Send(stream, Login(message, out accepted));
                            if (!accepted)
                            {
                                return;
                            }
                        }
                        else if (type == PACKET_SQL_BATCH)
                        {
                            Send(stream, Batch(message));
                        }
                        else if (type == PACKET_ATTENTION)
                        {
                            Send(stream, Done(DONE_ATTN, COMMAND_OTHER, 0));
                        }
                        else
                        {
                            // Any other packet type ends the session with no reply. This includes
                            // the RPC requests that SQL Server accepts for stored procedures and
                            // parameterized commands.
                            return;
                        }
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
        }

        #region Messages
        private static byte[] PreLogin()
        {
            // Options VERSION, ENCRYPTION, INSTOPT and MARS, each given as offset and length after
            // the option table that 0xFF ends.
            byte[][] values =
            {
                new byte[] { 11, 0, 0x08, 0x34, 0, 0 },
                new byte[] { 0x02 }, // ENCRYPT_NOT_SUP: the login and the data go in the clear
                new byte[] { 0x00 },
                new byte[] { 0x00 }
            };
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Write((byte)i);
                WriteBigEndian(w, (ushort)offset);
                WriteBigEndian(w, (ushort)values[i].Length);
                offset += values[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] value in values)
            {
                w.Write(value);
            }
            return ms.ToArray();
        }

        private byte[] Login(byte[] login, out bool accepted)
        {
            string user = LoginString(login, 40, false);
            string password = LoginString(login, 44, true);
            string catalog = LoginString(login, 68, false);

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            accepted = false;
            if (user != _user || password != _password)
            {
                WriteError(w, 18456, 14, string.Format("Login failed for user '{0}'.", user));
            }
            else if (catalog != string.Empty && !catalog.Equals(_catalog, StringComparison.OrdinalIgnoreCase))
            {
                WriteError(w, 4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", catalog));
            }
            else
            {
                // Reached also when the login names no catalog: the session then gets the one
                // catalog given at start, whereas SQL Server would open the login's default
                // database.
                accepted = true;
                WriteEnvChange(w, 1, Encoding.Unicode.GetBytes(_catalog), true);
                WriteEnvChange(w, 7, Collation, false);

                byte[] program = Encoding.Unicode.GetBytes("LabScheduler SQL Server stand-in");
                w.Write(TOKEN_LOGINACK);
                w.Write((ushort)(1 + 4 + 1 + program.Length + 4));
                w.Write((byte)1);
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                w.Write((byte)(program.Length / 2));
                w.Write(program);
                w.Write(new byte[] { 11, 0, 0x08, 0x34 });
            }
            w.Write(Done(accepted ? DONE_FINAL : DONE_ERROR, COMMAND_OTHER, 0));
            return ms.ToArray();
        }

        private byte[] Batch(byte[] batch)
        {
            // The batch starts with its ALL_HEADERS block, whose first four bytes give its length.
            int headers = BitConverter.ToInt32(batch, 0);
            string sql = Encoding.Unicode.GetString(batch, headers, batch.Length - headers);

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            SqliteResult result;
            try
            {
                // Batches from every client run one at a time under this one lock on the single
                // SQLite connection, whereas SQL Server runs its sessions side by side.
                lock (_lock)
                {
                    result = SqliteDialect.Execute(_database, sql);
                }
            }
            catch (Exception ex)
            {
                // Every failure, whatever SQLite raised, goes back as error 50000 at severity 16
                // with SQLite's own message, whereas SQL Server gives each error its own number
                // and text, so a caller testing SqlException.Number sees only 50000 here.
                WriteError(w, 50000, 16, ex.Message);
                w.Write(Done(DONE_ERROR, COMMAND_OTHER, 0));
                return ms.ToArray();
            }

            if (result.Names.Length == 0)
            {
                w.Write(Done(DONE_COUNT, COMMAND_OTHER, result.RecordsAffected));
                return ms.ToArray();
            }

            w.Write(TOKEN_COLMETADATA);
            w.Write((ushort)result.Names.Length);
            for (int i = 0; i < result.Names.Length; i++)
            {
                w.Write((uint)0);     // user type
                w.Write((ushort)1);   // nullable
                WriteTypeInfo(w, result.Types[i]);
                WriteBVarChar(w, result.Names[i]);
            }
            foreach (object[] row in result.Rows)
            {
                w.Write(TOKEN_ROW);
                for (int i = 0; i < row.Length; i++)
                {
                    WriteValue(w, result.Types[i], row[i]);
                }
            }
            w.Write(Done(DONE_COUNT, COMMAND_SELECT, result.Rows.Count));
            return ms.ToArray();
        }

        private static byte[] Done(ushort status, ushort command, long rowCount)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(TOKEN_DONE);
            w.Write(status);
            w.Write(command);
            w.Write(rowCount);
            return ms.ToArray();
        }
        #endregion

        #region Tokens and values
        /// <summary>
        /// Types as SQL Server gives them: INTN, BITN, DATETIMN, FLTN and NVARCHAR(4000).
        /// </summary>
        private static void WriteTypeInfo(BinaryWriter w, Type type)
        {
            if (type == typeof(int))
            {
                w.Write(new byte[] { 0x26, 4 });
            }
            else if (type == typeof(bool))
            {
                w.Write(new byte[] { 0x68, 1 });
            }
            else if (type == typeof(DateTime))
            {
                w.Write(new byte[] { 0x6F, 8 });
            }
            else if (type == typeof(double))
            {
                w.Write(new byte[] { 0x6D, 8 });
            }
            else
            {
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                w.Write(Collation);
            }
        }

        private static void WriteValue(BinaryWriter w, Type type, object value)
        {
            if (type == typeof(string))
            {
                if (value == null)
                {
                    w.Write((ushort)0xFFFF);
                    return;
                }
                byte[] text = Encoding.Unicode.GetBytes((string)value);
                w.Write((ushort)text.Length);
                w.Write(text);
            }
            else if (value == null)
            {
                w.Write((byte)0);
            }
            else if (type == typeof(int))
            {
                w.Write((byte)4);
                w.Write((int)value);
            }
            else if (type == typeof(bool))
            {
                w.Write((byte)1);
                w.Write((bool)value ? (byte)1 : (byte)0);
            }
            else if (type == typeof(DateTime))
            {
                // Days since 1900-01-01, then the time of day in 300ths of a second.
                DateTime date = (DateTime)value;
                w.Write((byte)8);
                w.Write((int)(date.Date - new DateTime(1900, 1, 1)).TotalDays);
                w.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
            }
            else
            {
                w.Write((byte)8);
                w.Write((double)value);
            }
        }

        private static void WriteError(BinaryWriter w, int number, byte severity, string message)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter e = new BinaryWriter(ms);
            e.Write(number);
            e.Write((byte)1);     // state
            e.Write(severity);
            e.Write((ushort)message.Length);
            e.Write(Encoding.Unicode.GetBytes(message));
            WriteBVarChar(e, "LabScheduler");
            WriteBVarChar(e, string.Empty);
            e.Write(1);           // line
            w.Write(TOKEN_ERROR);
            w.Write((ushort)ms.Length);
            w.Write(ms.ToArray());
        }

        private static void WriteEnvChange(BinaryWriter w, byte type, byte[] value, bool isText)
        {
            w.Write(TOKEN_ENVCHANGE);
            w.Write((ushort)(1 + 1 + value.Length + 1));
            w.Write(type);
            w.Write((byte)(isText ? value.Length / 2 : value.Length));
            w.Write(value);
            w.Write((byte)0);     // no old value
        }

        private static void WriteBVarChar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }

        private static void WriteBigEndian(BinaryWriter w, ushort value)
        {
            w.Write((byte)(value >> 8));
            w.Write((byte)value);
        }

        /// <summary>
        /// Reads a text field of LOGIN7 from its offset and length pair; the password's bytes come
        /// with their halves swapped and XOR 0xA5.
        /// </summary>
        private static string LoginString(byte[] login, int field, bool isPassword)
        {
            int offset = BitConverter.ToUInt16(login, field);
            int length = BitConverter.ToUInt16(login, field + 2) * 2;
            byte[] text = new byte[length];
            Array.Copy(login, offset, text, 0, length);
            if (isPassword)
            {
                for (int i = 0; i < length; i++)
                {
                    int b = text[i] ^ 0xA5;
                    text[i] = (byte)((b << 4) | (b >> 4));
                }
            }
            return Encoding.Unicode.GetString(text);
        }
        #endregion

        #region Packets
        /// <summary>
        /// Reads the packets of one message; null when the client has closed the connection.
        /// </summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    return null;
                }
                type = header[0];
                byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, data, data.Length))
                {
                    return null;
                }
                message.Write(data, 0, data.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        private static void Send(Stream stream, byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PACKET_SIZE - 8, message.Length - offset);
                bool last = offset + length == message.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = PACKET_REPLY;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                // Header bytes 4 and 5, the SPID, stay zero here, while SQL Server fills them with
                // the session's process ID.
                packet[6] = packetId++;
                Array.Copy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < message.Length);
        }
        #endregion
    }
}
