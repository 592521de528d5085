// Stand-in for the SQL Server 2000 of a NOAH 3 installation: a small TDS server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Answers what System.Data.SqlClient under Mono sends for NOAH3DataCollector (MS-TDS):
    /// PRELOGIN (no encryption), LOGIN7 (any login; the database it names becomes current),
    /// sp_executesql with nvarchar parameters (RPC) and SQL batches holding one of
    /// SELECT DATABASEPROPERTYEX(@db, 'Status'), SELECT COUNT(*) FROM [db].[dbo].[table] and
    /// SELECT * FROM [db].[dbo].[table], on the seed's tables. Anything else gets an ERROR token.
    /// It logs in as TDS 7.2, the oldest version Mono's SqlClient takes (SQL Server 2000 spoke 7.1),
    /// and gives SQL Server 2000's version number, 8.00.2039.
    /// </summary>
    public class TdsServer
    {
        private const byte SQL_BATCH = 0x01, RPC = 0x03, REPLY = 0x04, LOGIN7 = 0x10, PRELOGIN = 0x12;
        private const ushort DONE_COUNT = 0x10, DONE_ERROR = 0x02;
        private static readonly byte[] COLLATION = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        private static readonly Regex STATUS = new Regex(@"^SELECT DATABASEPROPERTYEX\((@\w+), 'Status'\)$", RegexOptions.IgnoreCase);
        private static readonly Regex SELECT = new Regex(@"^SELECT (COUNT\(\*\)|\*) FROM \[([^\]]+)\]\.\[dbo\]\.\[([^\]]+)\]$", RegexOptions.IgnoreCase);

        private readonly TcpListener listener;
        private readonly SeedData seed;

        public TdsServer(int pPort, SeedData pSeed)
        {
            this.listener = new TcpListener(IPAddress.Loopback, pPort);
            this.seed = pSeed;
        }

        public void start()
        {
            this.listener.Start();
            Thread thread = new Thread(serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void stop()
        {
            this.listener.Stop();
        }

        /// <summary>
        /// Each connection on its own thread until the client closes it; the seed is only read.
        /// </summary>
        private void serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this.listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        converse(client);
                    }
                    catch (IOException)
                    {
                        // The client dropped the connection (or the process is ending).
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Reads each request message and sends the reply, split into packets of the size the
        /// login asked for.
        /// </summary>
        private void converse(TcpClient pClient)
        {
            string database = "master";
            int packetSize = 4096;
            using (pClient)
            {
                NetworkStream stream = pClient.GetStream();
                byte type;
                byte[] message;
                while ((message = readMessage(stream, out type)) != null)
                {
                    MemoryStream reply = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(reply);
                    if (type == PRELOGIN)
                    {
                        writePrelogin(writer);
                    }
                    else if (type == LOGIN7)
                    {
                        // Login credentials are never checked here, unlike SQL Server, which
                        // rejects a login it cannot authenticate. Only the packet size (offset 8)
                        // and the database name are read; the name's offset is at 68 and its
                        // length in UTF-16 characters at 70.
                        packetSize = BitConverter.ToInt32(message, 8);
                        int length = BitConverter.ToUInt16(message, 70);
                        if (length > 0)
                        {
                            // A named database becomes current even when the seed lacks it,
                            // whereas SQL Server refuses a login to a database it cannot open;
                            // when no database is named, the connection stays on master.
                            database = Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, 68), length * 2);
                        }
                        writeLogin(writer, database, packetSize);
                    }
                    else
                    {
                        // Every other message type, an attention included, goes to answer and gets
                        // an ERROR token; SQL Server acknowledges an attention with a DONE token
                        // carrying the attention flag instead.
                        answer(writer, type, message);
                    }
                    send(stream, reply.ToArray(), packetSize);
                }
            }
        }

        private static byte[] readMessage(Stream pStream, out byte pType)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            pType = 0;
            do
            {
                if (!readFully(pStream, header))
                {
                    return null;
                }
                pType = header[0];
                byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                if (!readFully(pStream, data))
                {
                    return null;
                }
                message.Write(data, 0, data.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool readFully(Stream pStream, byte[] pBuffer)
        {
            int read = 0, count = 1;
            while (read < pBuffer.Length && (count = pStream.Read(pBuffer, read, pBuffer.Length - read)) > 0)
            {
                read += count;
            }
            return read == pBuffer.Length;
        }

        private static void send(Stream pStream, byte[] pReply, int pPacketSize)
        {
            int offset = 0;
            byte packet = 1;
            do
            {
                int count = Math.Min(pPacketSize - 8, pReply.Length - offset);
                bool last = offset + count == pReply.Length;
                byte[] header = { REPLY, (byte) (last ? 1 : 0), (byte) ((count + 8) >> 8), (byte) (count + 8), 0, 0, packet++, 0 };
                pStream.Write(header, 0, 8);
                pStream.Write(pReply, offset, count);
                offset += count;
            } while (offset < pReply.Length);
        }

        /// <summary>
        /// VERSION, ENCRYPTION (not supported), INSTOPT (no instance), THREADID, MARS (off).
        /// </summary>
        private static void writePrelogin(BinaryWriter pWriter)
        {
            byte[][] options = { new byte[] { 8, 0, 0x07, 0xF7, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                pWriter.Write(new byte[] { (byte) i, (byte) (offset >> 8), (byte) offset, 0, (byte) options[i].Length });
                offset += options[i].Length;
            }
            pWriter.Write((byte) 0xFF);
            foreach (byte[] option in options)
            {
                pWriter.Write(option);
            }
        }

        private static void writeLogin(BinaryWriter pWriter, string pDatabase, int pPacketSize)
        {
            writeToken(pWriter, 0xE3, w => { w.Write((byte) 1); writeBVarChar(w, pDatabase); writeBVarChar(w, "master"); });
            writeToken(pWriter, 0xE3, w => { w.Write((byte) 7); w.Write((byte) COLLATION.Length); w.Write(COLLATION); w.Write((byte) 0); });
            writeToken(pWriter, 0xE3, w => { w.Write((byte) 4); writeBVarChar(w, pPacketSize.ToString()); writeBVarChar(w, "4096"); });
            writeToken(pWriter, 0xAD, w =>
            {
                w.Write((byte) 1);
                w.Write(new byte[] { 0x72, 0x09, 0x00, 0x02 });
                writeBVarChar(w, "SQL Server stand-in");
                w.Write(new byte[] { 8, 0, 0x07, 0xF7 });
            });
            writeDone(pWriter, 0xFD, 0, 0, 0);
        }

        /// <summary>
        /// A batch is ALL_HEADERS and the statement; an RPC is ALL_HEADERS, the procedure (only
        /// sp_executesql, id 10), option flags and its parameters: the statement, the declarations
        /// and the values by name.
        /// </summary>
        private void answer(BinaryWriter pWriter, byte pType, byte[] pMessage)
        {
            byte done = pType == RPC ? (byte) 0xFE : (byte) 0xFD;
            try
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(pMessage));
                reader.BaseStream.Position = reader.ReadInt32();
                if (pType == SQL_BATCH)
                {
                    execute(pWriter, Encoding.Unicode.GetString(reader.ReadBytes(pMessage.Length)), new Dictionary<string, string>(), 0xFD);
                    return;
                }
                // Only sp_executesql, called by its procedure id 10, is run. An RPC that names its
                // procedure as text, or calls any other procedure, gets error 50000 here, where
                // SQL Server would run it.
                if (pType != RPC || reader.ReadUInt16() != 0xFFFF || reader.ReadUInt16() != 10)
                {
                    throw new SqlError(50000, "The SQL Server stand-in answers only SQL batches and sp_executesql.");
                }
                reader.ReadUInt16();
                List<string> values = new List<string>();
                Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                while (reader.BaseStream.Position < pMessage.Length)
                {
                    string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
                    // The parameter's status byte is skipped, so an output parameter never gets a
                    // RETURNVALUE token back, as SQL Server would send.
                    reader.ReadByte();
                    if (reader.ReadByte() != 0xE7 || reader.ReadUInt16() == 0xFFFF)
                    {
                        throw new SqlError(50000, "The SQL Server stand-in takes only nvarchar(1..4000) parameters.");
                    }
                    reader.ReadBytes(COLLATION.Length);
                    int length = reader.ReadUInt16();
                    string value = length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
                    values.Add(value);
                    parameters[name] = value;
                }
                // The first parameter is the statement. The declarations in the second are neither
                // parsed nor checked against the values, unlike in SQL Server, and each value is
                // found by its name alone.
                execute(pWriter, values[0], parameters, 0xFF);
                pWriter.Write((byte) 0x79);
                pWriter.Write(0);
                writeDone(pWriter, done, 0, 0xE0, 0);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
                int number = exception is SqlError ? ((SqlError) exception).number : 50000;
                writeToken(pWriter, 0xAA, w =>
                {
                    w.Write(number);
                    w.Write((byte) 1);
                    w.Write((byte) 16);
                    w.Write((ushort) exception.Message.Length);
                    w.Write(Encoding.Unicode.GetBytes(exception.Message));
                    writeBVarChar(w, "127.0.0.1");
                    writeBVarChar(w, "");
                    w.Write(1);
                });
                writeDone(pWriter, done, DONE_ERROR, 0, 0);
            }
        }

        /// <summary>
        /// One statement: its result set and the DONE token (pDone) counting its rows.
        /// </summary>
        private void execute(BinaryWriter pWriter, string pStatement, Dictionary<string, string> pParameters, byte pDone)
        {
            // Instead of parsing SQL, the text must match one of two patterns exactly, single
            // spaces included. A statement that SQL Server would run, but written with other
            // spacing or further clauses, gets error 50000 here.
            string statement = pStatement == null ? "" : pStatement.Trim();
            Match match = STATUS.Match(statement);
            Table result = new Table();
            if (match.Success)
            {
                string database;
                if (!pParameters.TryGetValue(match.Groups[1].Value, out database))
                {
                    throw new SqlError(137, "Must declare the scalar variable \"" + match.Groups[1].Value + "\".");
                }
                result.names = new string[] { "" };
                result.types = new string[] { "sql_variant" };
                // Only ONLINE or NULL comes back; a seeded database never reports another status,
                // such as OFFLINE, as SQL Server can.
                result.rows.Add(new object[] { this.seed.hasDatabase(database) ? "ONLINE" : null });
            }
            else if ((match = SELECT.Match(statement)).Success)
            {
                Table table = this.seed.getTable(match.Groups[2].Value, match.Groups[3].Value);
                if (table == null)
                {
                    throw new SqlError(208, "Invalid object name '" + match.Groups[2].Value + ".dbo." + match.Groups[3].Value + "'.");
                }
                result = table;
                if (match.Groups[1].Value != "*")
                {
                    result = new Table();
                    result.names = new string[] { "" };
                    result.types = new string[] { "int" };
                    result.rows.Add(new object[] { table.rows.Count });
                }
            }
            else
            {
                throw new SqlError(50000, "The SQL Server stand-in does not answer this statement: " + statement);
            }
            writeResult(pWriter, result);
            writeDone(pWriter, pDone, DONE_COUNT, 0xC1, result.rows.Count);
        }

        /// <summary>
        /// COLMETADATA (every column nullable) and a ROW token per row.
        /// </summary>
        private static void writeResult(BinaryWriter pWriter, Table pTable)
        {
            pWriter.Write((byte) 0x81);
            pWriter.Write((ushort) pTable.names.Length);
            for (int i = 0; i < pTable.names.Length; i++)
            {
                pWriter.Write(0);
                // Every column is flagged nullable and has user type 0, whatever the seed holds,
                // whereas SQL Server reports each column's real nullability.
                pWriter.Write((ushort) 0x0001);
                switch (pTable.types[i])
                {
                    case "int": pWriter.Write(new byte[] { 0x26, 4 }); break;
                    case "bit": pWriter.Write(new byte[] { 0x68, 1 }); break;
                    case "uniqueidentifier": pWriter.Write(new byte[] { 0x24, 16 }); break;
                    case "datetime": pWriter.Write(new byte[] { 0x6F, 8 }); break;
                    case "nvarchar": pWriter.Write((byte) 0xE7); pWriter.Write((ushort) 8000); pWriter.Write(COLLATION); break;
                    case "varbinary": pWriter.Write((byte) 0xA5); pWriter.Write((ushort) 8000); break;
                    case "sql_variant": pWriter.Write((byte) 0x62); pWriter.Write(8016); break;
                }
                writeBVarChar(pWriter, pTable.names[i]);
            }
            foreach (object[] row in pTable.rows)
            {
                pWriter.Write((byte) 0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    writeValue(pWriter, pTable.types[i], row[i]);
                }
            }
        }

        /// <summary>
        /// Fixed-size types have a 1-byte length (0 for NULL), nvarchar and varbinary a 2-byte one
        /// (0xFFFF for NULL), sql_variant a 4-byte one (0 for NULL; the value here is nvarchar).
        /// </summary>
        private static void writeValue(BinaryWriter pWriter, string pType, object pValue)
        {
            byte[] data;
            if (pValue == null)
            {
                data = null;
            }
            else if (pValue is int)
            {
                data = BitConverter.GetBytes((int) pValue);
            }
            else if (pValue is bool)
            {
                data = new byte[] { (byte) ((bool) pValue ? 1 : 0) };
            }
            else if (pValue is Guid)
            {
                data = ((Guid) pValue).ToByteArray();
            }
            else if (pValue is DateTime)
            {
                SqlDateTime date = new SqlDateTime((DateTime) pValue);
                data = new byte[8];
                BitConverter.GetBytes(date.DayTicks).CopyTo(data, 0);
                BitConverter.GetBytes(date.TimeTicks).CopyTo(data, 4);
            }
            else
            {
                data = pValue as byte[] ?? Encoding.Unicode.GetBytes((string) pValue);
            }
            if (pType == "sql_variant")
            {
                pWriter.Write(data == null ? 0 : 2 + 7 + data.Length);
                if (data != null)
                {
                    pWriter.Write(new byte[] { 0xE7, 7 });
                    pWriter.Write(COLLATION);
                    pWriter.Write((ushort) 8000);
                }
            }
            else if (pType == "nvarchar" || pType == "varbinary")
            {
                pWriter.Write((ushort) (data == null ? 0xFFFF : data.Length));
            }
            else
            {
                pWriter.Write((byte) (data == null ? 0 : data.Length));
            }
            if (data != null)
            {
                pWriter.Write(data);
            }
        }

        private static void writeDone(BinaryWriter pWriter, byte pToken, ushort pStatus, ushort pCommand, long pRows)
        {
            pWriter.Write(pToken);
            pWriter.Write(pStatus);
            pWriter.Write(pCommand);
            pWriter.Write(pRows);
        }

        /// <summary>
        /// A token with a 2-byte length before its body.
        /// </summary>
        private static void writeToken(BinaryWriter pWriter, byte pToken, Action<BinaryWriter> pBody)
        {
            MemoryStream body = new MemoryStream();
            pBody(new BinaryWriter(body));
            pWriter.Write(pToken);
            pWriter.Write((ushort) body.Length);
            pWriter.Write(body.ToArray());
        }

        private static void writeBVarChar(BinaryWriter pWriter, string pText)
        {
            pWriter.Write((byte) pText.Length);
            pWriter.Write(Encoding.Unicode.GetBytes(pText));
        }

        /// <summary>
        /// An error the client gets as an ERROR token, with SQL Server's number for it.
        /// </summary>
        private class SqlError : Exception
        {
            public readonly int number;

            public SqlError(int pNumber, string pMessage) : base(pMessage)
            {
                this.number = pNumber;
            }
        }
    }
}
