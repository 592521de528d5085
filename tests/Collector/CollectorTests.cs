/*
 * Checks the data collector piece by piece. The block writer writes length- and type-headed
 * blocks, optionally compressed and then marked by the type's high bit, and both block readers
 * read them back. The SQL data manager's date and action-data conversions and a file copy that
 * reports progress come next, then Form1's private handlers reached through reflection. Finally, a
 * whole Collect run reads its connection values from a registry store directory and its tables
 * from a TDS server seeded from databases.xml.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NOAH3DataCollector;
using SelveRen.Noah.GPDP.Classes.Utils;
using SqlServerStandIn;
using Tests.WebService;
using Xunit;

namespace Tests.Collector
{
    public class CollectorFileTests
    {
        /// <summary>
        /// The header text is 24 characters and the padding 500, giving 524 UTF-16 characters or
        /// 1048 bytes. The long repeated run compresses well, so the packed block comes out
        /// smaller.
        /// </summary>
        static readonly byte[] Table = Encoding.Unicode.GetBytes("'PatientNo','LastName'\r\n" + new string('x', 500));

        [Fact]
        public void ByteBlocksComeBackCompressedOrNotAndAreMarked()
        {
            string file = Path.GetTempFileName();
            long plain, packed;
            using (var writer = new BlobWriterBase(file))
            {
                // WriteBlob returns the file offset at which the block starts. ReadBlob later
                // takes that offset.
                plain = writer.WriteBlob(Table, Form1.TABLESECTION, false);
                packed = writer.WriteBlob(Table, Form1.TABLESECTION, true);
            }
            byte[] raw = File.ReadAllBytes(file);
            // The first int32 of a block is payload plus its 8-byte header: 1048 + 8 = 1056.
            Assert.Equal(Table.Length + 8, BitConverter.ToInt32(raw, (int)plain));
            // The type sits 4 bytes into the header, and the compressed block has the high bit set
            // on it.
            Assert.Equal(Form1.TABLESECTION | 0x80000000, BitConverter.ToUInt32(raw, (int)packed + 4));
            Assert.True(BitConverter.ToInt32(raw, (int)packed) < Table.Length);
            using (var reader = new BlobReaderBase(file))
            {
                // The base reader reads both the plain and the compressed block back to the
                // original bytes.
                Assert.Equal(Table, reader.ReadBlob(plain));
                Assert.Equal(Table, reader.ReadBlob(packed));
            }
            using (var reader = new BlobReader(file))
            {
                Assert.Equal(Table, reader.ReadBlob(packed));
            }
            File.Delete(file);
        }
    }

    public class CollectorDataTests
    {
        [Fact]
        public void SqlDateConversionsKeepNullAndTheServersRange()
        {
            // DateTime.MinValue stands for no value: it is written as DBNull and read back from
            // DBNull or SqlDateTime.Null.
            Assert.Equal(DBNull.Value, Utility.ToSqlDateTime(DateTime.MinValue));
            Assert.Equal(DateTime.MinValue, Utility.FromSqlDateTime(DBNull.Value));
            Assert.Equal(DateTime.MinValue, Utility.FromSqlDateTime(System.Data.SqlTypes.SqlDateTime.Null));
            var dt = new DateTime(2005, 3, 7, 14, 5, 9);
            Assert.Equal(dt, Utility.FromSqlDateTime(Utility.ToSqlDateTime(dt)));
            // SQL Server keeps 1/300 s.
            Assert.Equal(dt.AddMilliseconds(3), Utility.ToSqlDateTime(dt.AddMilliseconds(2)));
        }

        [Fact]
        public void ActionDataComesAsBytesOrSignedBytes()
        {
            var table = new DataTable();
            table.Columns.Add("PublicData", typeof(byte[]));
            table.Columns.Add("PrivateData", typeof(byte[]));
            DataRow row = table.Rows.Add(new byte[] { 200, 1 }, DBNull.Value);

            object asObject = null;
            MSSQL2000DataManager.GetPublicActionData(ref asObject, row);
            // The same bytes come back as sbyte through the object overload, so 200 reads as 200 -
            // 256 = -56.
            Assert.Equal(new sbyte[] { -56, 1 }, (sbyte[])asObject);
            byte[] asBytes = null;
            MSSQL2000DataManager.GetPublicActionData(ref asBytes, ref row);
            Assert.Equal(new byte[] { 200, 1 }, asBytes);
            MSSQL2000DataManager.GetPrivateActionData(ref asObject, ref row);
            // A DBNull private data column gives null.
            Assert.Null(asObject);
        }

        [Fact]
        public void DatabaseFileCopyReportsProgressToTheEnd()
        {
            string source = Path.GetTempFileName(), destination = Path.GetTempFileName();
            byte[] data = new byte[200000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(source, data);
            int total = 0, read = 0, calls = 0;
            // The callback gets the total size and the bytes read so far. After the copy both
            // equal the file length.
            new AccessOperations().CopyDB2(source, destination, delegate(int t, int r) { total = t; read = r; calls++; });
            Assert.Equal(data, File.ReadAllBytes(destination));
            Assert.Equal(data.Length, total);
            Assert.Equal(data.Length, read);
            // More than one callback shows that the 200000 bytes were copied in several chunks.
            Assert.True(calls > 1);
            File.Delete(source);
            File.Delete(destination);
        }
    }

    public class CollectorFormTests
    {
        static object Call(Form1 form, string name, params object[] args)
        {
            // The form's handlers and fields are private instance members, so the tests reach them
            // by reflection.
            return typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ProgressShowsOnTheBarAndLabel()
        {
            using (var form = new Form1())
            {
                // The first number becomes the bar value, and the label shows the section name
                // with the last number as a percentage.
                Call(form, "dm_ProgressEvent", 42, "Actions", 7);
                Assert.Equal(42, Field<ProgressBar>(form, "progressBar1").Value);
                Assert.Equal("Actions: 7%", Field<Label>(form, "txtProgress").Text);
                // 100 of 400 bytes copied sets the bar to 25.
                Call(form, "dm_CopyProgressEvent", 400, 100);
                Assert.Equal(25, Field<ProgressBar>(form, "progressBar1").Value);
            }
        }

        [Fact]
        public void WhileCollectingTheButtonAndClosingCancel()
        {
            using (var form = new Form1())
            {
                var idle = new CancelEventArgs();
                // With no export thread, closing is not cancelled.
                Call(form, "Form1_Closing", form, idle);
                Assert.False(idle.Cancel);

                // Storing a running thread in exportThread makes the form behave as if a
                // collection were in progress.
                typeof(Form1).GetField("exportThread", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Thread.CurrentThread);
                var closing = new CancelEventArgs();
                Call(form, "Form1_Closing", form, closing);
                Assert.True(closing.Cancel);
                // Closing during collection is cancelled, and the break flag asks the export to
                // stop.
                Assert.True(Field<bool>(form, "bBreakExport"));

                typeof(Form1).GetField("bBreakExport", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
                // The button sets the break flag and disables itself, but leaves the thread
                // reference in place.
                Call(form, "button1_Click", form, EventArgs.Empty);
                Assert.True(Field<bool>(form, "bBreakExport"));
                Assert.False(Field<Button>(form, "button1").Enabled);
                Assert.Same(Thread.CurrentThread, Field<Thread>(form, "exportThread"));
            }
        }

        // Start's SQL path: the key read through the advapi32 stand-in from a Mono registry store,
        // the seeded tables from the SQL Server stand-in, the file read back with 001's BlobReader.
        [Fact]
        public void CollectsTheSqlServerTablesIntoTheFile()
        {
            int port = StandIn.freePort();
            var server = new TdsServer(port, SeedData.load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "databases.xml")));
            server.start();
            string store = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), file = Path.GetTempFileName();
            string key = Directory.CreateDirectory(Path.Combine(store, "LocalMachine/software/himsa/installationinfo/noah/v3")).FullName;
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"ServerName\" type=\"string\">127.0.0.1," + port + "</value>"
                + "<value name=\"DatabasePath\" type=\"string\">NOAH3</value><value name=\"User\" type=\"string\">noah</value>"
                + "<value name=\"Password\" type=\"string\">noah</value><value name=\"Provider\" type=\"string\">SQLOLEDB</value></values>");
            // Points the registry lookup at the directory tree built above; the finally block
            // clears it again.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
            try
            {
                using (var form = new Form1())
                {
                    // Collect returns a summary line: 11 records written and none failed.
                    Assert.Equal("11 records written to " + file + ", 0 failed.", (string) Call(form, "Collect", file));
                    using (var reader = new BlobReader(file))
                    {
                        // The block at offset 0 is the root. The int64 at byte 16 is the offset of
                        // the directory block, which DirLoad turns into table name to block offset
                        // entries.
                        ArrayList dir = form.DirLoad(reader.ReadBlob(BitConverter.ToInt64(reader.ReadBlob(0), 16)));
                        // Each table block is UTF-16 text split into rows on newlines. TrimEnd
                        // removes the carriage return left on each row.
                        var tables = dir.Cast<DictionaryEntry>().ToDictionary(e => (string) e.Key, e => Encoding.Unicode.GetString(reader.ReadBlob((long) e.Value)).Split('\n'));
                        Assert.Equal(new[] { "Users", "Patients", "Sessions", "Actions", "Modules" }, tables.Keys);
                        // Strings are quoted with inner quotes doubled, and dates are written as
                        // 'yyyyMMdd HH:mm:ss.fff'.
                        Assert.Equal("2,'TO','Tom O''Neill',0,'20040503 14:05:09.120'", tables["Users"][2].TrimEnd());
                        // Binary columns are written as 0x-prefixed hex, and null columns as NULL.
                        Assert.Equal("2,2,5,2,'Impedance, left','5B7E2C1A-7D3F-4E8B-B1A9-0C6D2E4F8A13',0x3C496D706564616E63652F3E,NULL", tables["Actions"][2].TrimEnd());
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
                server.stop();
                Directory.Delete(store, true);
                File.Delete(file);
            }
        }
    }
}
