// STAND-IN FOR: the SQL Server database server that the installer's SQL Server products talk to
// (SQLServerAdmin's database check, CalneniaPayrollRepo's serial) through the framework's own
// System.Data.SqlClient. Why: no SQL Server runs here.
// How: a TCP listener on 127.0.0.1 that speaks as much TDS 7.4 (MS-TDS) as that client needs:
//   PRELOGIN  answered with "encryption not supported", so no TLS is negotiated;
//   LOGIN7    its user, password and database (Initial Catalog) open a PostgreSQL connection through
//             Npgsql, as stubs/Oracle.ManagedDataAccess does; a refused one is answered as SQL Server
//             refuses a login (error 18456, "Login failed for user '...'.");
//   SQL batch its text runs on that connection in PostgreSQL's dialect; the rows come back with every
//             column as NVARCHAR text (NULL stays NULL); a PostgreSQL error comes back as an ERROR token.
// Anything else is answered with an ERROR token.
//     mono SqlServer.exe [--port 1433] [--pg-host 127.0.0.1] [--pg-port 5432]
// The installer's Server field is then "127.0.0.1,PORT".

using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServer
{
    public static class Program
    {
        private const byte SqlBatch = 0x01, TabularResult = 0x04, Login7 = 0x10, PreLogin = 0x12;
        private const int PacketSize = 4096;
        private static string _pgHost = "127.0.0.1";
        private static int _pgPort = 5432;

        public static int Main(string[] args)
        {
            int port = 1433;
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port" when value != null: port = int.Parse(value); break;
                    case "--pg-host" when value != null: _pgHost = value; break;
                    case "--pg-port" when value != null: _pgPort = int.Parse(value); break;
                    default:
                        Console.Error.WriteLine("usage: SqlServer.exe [--port 1433] [--pg-host 127.0.0.1] [--pg-port 5432]");
                        return 2;
                }
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"sql server on 127.0.0.1,{port} (PostgreSQL {_pgHost}:{_pgPort})");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            NpgsqlConnection db = null;
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    while (Receive(stream, out byte type, out byte[] data))
                    {
                        if (type == PreLogin)
                            Send(stream, PreLoginResponse());
                        else if (type == Login7)
                        {
                            Send(stream, Login(data, out db));
                            if (db == null)
                                return;
                        }
                        else if (type == SqlBatch && db != null)
                            Send(stream, RunBatch(db, data));
                        else
                            Send(stream, Failure(new Tokens(), 40000, 16, $"The stand-in does not support TDS message type 0x{type:X2}."));
                    }
                }
            }
            catch (IOException)
            {
                // the client went away
            }
            finally
            {
                db?.Dispose();
            }
        }

        /// <summary>One client message: the data of its packets up to the one marked end of message.</summary>
        private static bool Receive(Stream stream, out byte type, out byte[] data)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            data = null;
            do
            {
                if (!Fill(stream, header))
                    return false;
                type = header[0];
                var body = new byte[(header[2] << 8 | header[3]) - header.Length];
                if (!Fill(stream, body))
                    return false;
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            data = message.ToArray();
            return true;
        }

        private static bool Fill(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                    return false;
            }
            return true;
        }

        /// <summary>Sends a reply in tabular-result packets, the last one marked end of message.</summary>
        private static void Send(Stream stream, Tokens reply)
        {
            byte[] data = reply.ToArray();
            byte packetId = 1;
            int at = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - at);
                bool last = at + size == data.Length;
                var packet = new byte[size + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Buffer.BlockCopy(data, at, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                at += size;
            }
            while (at < data.Length);
        }

        /// <summary>Options VERSION, ENCRYPTION (not supported), INSTOPT (instance ok) and MARS (off).</summary>
        private static Tokens PreLoginResponse()
        {
            byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] optionIds = { 0x00, 0x01, 0x02, 0x04 };
            var reply = new Tokens();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Write(optionIds[i]);
                reply.WriteBigEndian((ushort)offset);
                reply.WriteBigEndian((ushort)options[i].Length);
                offset += options[i].Length;
            }
            reply.Write((byte)0xFF);
            foreach (byte[] option in options)
                reply.Write(option);
            return reply;
        }

        private static Tokens Login(byte[] login, out NpgsqlConnection db)
        {
            string Field(int at, bool password = false)
            {
                int offset = BitConverter.ToUInt16(login, at), bytes = BitConverter.ToUInt16(login, at + 2) * 2;
                var text = new byte[bytes];
                Buffer.BlockCopy(login, offset, text, 0, bytes);
                if (password)
                {
                    // The client swaps each byte's nibbles and XORs it with 0xA5; undo both.
                    for (int i = 0; i < text.Length; i++)
                    {
                        int b = text[i] ^ 0xA5;
                        text[i] = (byte)(b << 4 | b >> 4);
                    }
                }
                return Encoding.Unicode.GetString(text);
            }
            string user = Field(40), database = Field(68);

            var reply = new Tokens();
            var connection = new NpgsqlConnectionStringBuilder { Host = _pgHost, Port = _pgPort, Username = user, Password = Field(44, true) };
            if (database.Length > 0)
                connection.Database = database;
            db = new NpgsqlConnection(connection.ConnectionString);
            try
            {
                db.Open();
            }
            catch (Exception ex) when (ex is NpgsqlException || ex is ArgumentException)
            {
                Console.WriteLine($"login '{user}' to '{database}' refused: {ex.Message}");
                db.Dispose();
                db = null;
                return Failure(reply, 18456, 14, $"Login failed for user '{user}'.");
            }
            string opened = db.Database;
            Console.WriteLine($"login '{user}' to '{opened}'");

            reply.Token(0xAD, body =>
            {
                body.Write((byte)1);                       // interface: T-SQL
                body.Write(new byte[] { 0x74, 0, 0, 4 });  // TDS 7.4, high byte first
                body.WriteBVarChar("SQL Server stand-in");
                body.Write(new byte[] { 16, 0, 0, 0 });
            });
            reply.Token(0xE3, body =>
            {
                body.Write((byte)1);                       // database
                body.WriteBVarChar(opened);
                body.WriteBVarChar("");
            });
            reply.Done(0x0000, 0, 0);
            return reply;
        }

        private static Tokens RunBatch(NpgsqlConnection db, byte[] batch)
        {
            int headers = BitConverter.ToInt32(batch, 0);   // ALL_HEADERS, its total length first
            string sql = Encoding.Unicode.GetString(batch, headers, batch.Length - headers);
            Console.WriteLine($"batch: {sql}");
            var reply = new Tokens();
            try
            {
                using var command = new NpgsqlCommand(sql, db);
                using var reader = command.ExecuteReader();
                do
                {
                    if (reader.FieldCount == 0)
                        continue;
                    reply.Write((byte)0x81);
                    reply.Write((ushort)reader.FieldCount);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        reply.Write(0u);                         // user type
                        reply.Write((ushort)0x0001);             // nullable
                        reply.Write((byte)0xE7);                 // NVARCHAR(4000)
                        reply.Write((ushort)8000);
                        reply.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                        reply.WriteBVarChar(reader.GetName(i));
                    }
                    long rows = 0;
                    for (; reader.Read(); rows++)
                    {
                        reply.Write((byte)0xD1);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (reader.IsDBNull(i))
                            {
                                reply.Write((ushort)0xFFFF);
                                continue;
                            }
                            byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
                            reply.Write((ushort)value.Length);
                            reply.Write(value);
                        }
                    }
                    reply.Done(0x0011, 0xC1, rows);               // more results may follow; row count valid
                }
                while (reader.NextResult());
                reply.Done(0x0000, 0, 0);
                return reply;
            }
            catch (NpgsqlException ex)
            {
                string message = (ex as PostgresException)?.MessageText ?? ex.Message;
                Console.WriteLine($"batch failed: {message}");
                return Failure(reply, 50000, 16, message);
            }
        }

        /// <summary>An ERROR token and the DONE that closes the reply with its error flag.</summary>
        private static Tokens Failure(Tokens reply, int number, byte severity, string message)
        {
            reply.Token(0xAA, body =>
            {
                body.Write(number);
                body.Write((byte)1);                       // state
                body.Write(severity);
                body.Write((ushort)message.Length);
                body.Write(Encoding.Unicode.GetBytes(message));
                body.WriteBVarChar("127.0.0.1");
                body.WriteBVarChar("");
                body.Write(1);                             // line number
            });
            reply.Done(0x0002, 0, 0);
            return reply;
        }
    }

    /// <summary>A token stream being written, little-endian as TDS has it.</summary>
    internal sealed class Tokens : BinaryWriter
    {
        public Tokens() : base(new MemoryStream()) { }

        public byte[] ToArray() => ((MemoryStream)BaseStream).ToArray();

        public void WriteBigEndian(ushort value) => Write(new[] { (byte)(value >> 8), (byte)value });

        public void WriteBVarChar(string text)
        {
            Write((byte)text.Length);
            Write(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>A token whose data is preceded by its length (USHORT).</summary>
        public void Token(byte type, Action<Tokens> write)
        {
            var body = new Tokens();
            write(body);
            byte[] data = body.ToArray();
            Write(type);
            Write((ushort)data.Length);
            Write(data);
        }

        public void Done(ushort status, ushort command, long rows)
        {
            Write((byte)0xFD);
            Write(status);
            Write(command);
            Write(rows);
        }
    }
}
