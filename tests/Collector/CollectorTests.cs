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
using Xunit;

namespace Tests.Collector
{
    public class CollectorFileTests
    {
        static readonly byte[] Table = Encoding.Unicode.GetBytes("'PatientNo','LastName'\r\n" + new string('x', 500));

        // The file as Form1 writes it: root record at 0, a block per table, the directory, the root rewritten.
        [Fact]
        public void FileWrittenAsTheFormDoesReadsBack()
        {
            string file = Path.GetTempFileName();
            var form = new Form1();
            Form1.MigRootxSection root = new Form1.MigRootxSection();
            root.MagicNumber = Form1.MagicNumber;
            root.Type = Form1.ROOTSECTION;
            var dir = new ArrayList();
            MethodInfo add2Dir = typeof(Form1).GetMethod("Add2Dir", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var writer = new BlobWriterBase(file))
            {
                writer.WriteBlob(utils.RawSerialize(root), Form1.ROOTSECTION, false);
                add2Dir.Invoke(form, new object[] { "Patients", writer.WriteBlob(new MemoryStream(Table), Form1.TABLESECTION, true), dir });
                add2Dir.Invoke(form, new object[] { "Actions", writer.WriteBlob(new MemoryStream(Table), Form1.TABLESECTION, false), dir });
                add2Dir.Invoke(form, new object[] { "Users", writer.WriteBlob(new MemoryStream(), Form1.TABLESECTION, true), dir });
                root.InfoSection = writer.WriteBlob(form.DirSave(dir).ToArray(), Form1.DIRECTORYSECTION, true);
                writer.Position = 0;
                writer.WriteBlob(utils.RawSerialize(root), Form1.ROOTSECTION, false);
            }

            using (var reader = new BlobReaderBase(file))
            {
                byte[] rootBlob = reader.ReadBlob(0);
                Assert.Equal(40, rootBlob.Length);
                var read = (Form1.MigRootxSection)utils.RawDeserialize(rootBlob, typeof(Form1.MigRootxSection));
                Assert.Equal(Form1.MagicNumber, read.MagicNumber);
                Assert.Equal(root.InfoSection, read.InfoSection);
                Assert.Equal(BitConverter.GetBytes(read.InfoSection), rootBlob.Skip(16).Take(8));

                ArrayList entries = form.DirLoad(reader.ReadBlob(read.InfoSection));
                Assert.Equal(new object[] { "Patients", "Actions", "Users" }, entries.Cast<DictionaryEntry>().Select(e => e.Key));
                Assert.Equal(Table, reader.ReadBlob((long)((DictionaryEntry)entries[0]).Value));
                Assert.Equal(Table, reader.ReadBlob((long)((DictionaryEntry)entries[1]).Value));
                Assert.Null(reader.ReadBlob((long)((DictionaryEntry)entries[2]).Value));
            }
            // 001's reader reads the same blocks: one layout and one compression.
            using (var reader = new BlobReader(file))
            {
                Assert.Equal(Form1.MagicNumber, ((BlobReader.RootxSection)NhaxUtils.RawDeserialize(reader.ReadBlob(0), typeof(BlobReader.RootxSection))).MagicNumber);
            }
            Assert.Null(utils.RawDeserialize(new byte[39], typeof(Form1.MigRootxSection)));
            File.Delete(file);
        }

        [Fact]
        public void ByteBlocksComeBackCompressedOrNotAndAreMarked()
        {
            string file = Path.GetTempFileName();
            long plain, packed;
            using (var writer = new BlobWriterBase(file))
            {
                plain = writer.WriteBlob(Table, Form1.TABLESECTION, false);
                packed = writer.WriteBlob(Table, Form1.TABLESECTION, true);
            }
            byte[] raw = File.ReadAllBytes(file);
            Assert.Equal(Table.Length + 8, BitConverter.ToInt32(raw, (int)plain));
            Assert.Equal(Form1.TABLESECTION | 0x80000000, BitConverter.ToUInt32(raw, (int)packed + 4));
            Assert.True(BitConverter.ToInt32(raw, (int)packed) < Table.Length);
            using (var reader = new BlobReaderBase(file))
            {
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
        public void ColumnTextIsSqlLiterals()
        {
            var sb = new StringBuilder();
            foreach (object value in new object[] { DBNull.Value, 42, "O'Brien", new DateTime(2005, 3, 7, 14, 5, 9, 120),
                new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff"), new byte[] { 0x0A, 0xFF }, true, 2.5m })
            {
                Utility.AddColumnValue(sb, value);
            }
            Utility.AddColumnValue(sb, new DateTime(2005, 3, 7, 14, 5, 9), false);
            Assert.Equal("NULL,42,'O''Brien','20050307 14:05:09.120','6F9619FF-8B86-D011-B42D-00C04FC964FF',0x0AFF,1,2.5,'20050307'", sb.ToString());
        }

        [Fact]
        public void SqlDateConversionsKeepNullAndTheServersRange()
        {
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
            Assert.Equal(new sbyte[] { -56, 1 }, (sbyte[])asObject);
            byte[] asBytes = null;
            MSSQL2000DataManager.GetPublicActionData(ref asBytes, ref row);
            Assert.Equal(new byte[] { 200, 1 }, asBytes);
            MSSQL2000DataManager.GetPrivateActionData(ref asObject, ref row);
            Assert.Null(asObject);
        }

        [Fact]
        public void InitializeWithoutTheServerFailsAndLogsWhy()
        {
            File.Delete(LogWriter.LogFile);
            Assert.NotEqual(0, new MSSQL2000DataManager().Initialize());
            Assert.Contains("Initialize failed", File.ReadAllText(LogWriter.LogFile));
        }

        [Fact]
        public void DatabaseFileCopyReportsProgressToTheEnd()
        {
            string source = Path.GetTempFileName(), destination = Path.GetTempFileName();
            byte[] data = new byte[200000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(source, data);
            int total = 0, read = 0, calls = 0;
            new AccessOperations().CopyDB2(source, destination, delegate(int t, int r) { total = t; read = r; calls++; });
            Assert.Equal(data, File.ReadAllBytes(destination));
            Assert.Equal(data.Length, total);
            Assert.Equal(data.Length, read);
            Assert.True(calls > 1);
            File.Delete(source);
            File.Delete(destination);
        }
    }

    public class CollectorFormTests
    {
        static object Call(Form1 form, string name, params object[] args)
        {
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
                Call(form, "dm_ProgressEvent", 42, "Actions", 7);
                Assert.Equal(42, Field<ProgressBar>(form, "progressBar1").Value);
                Assert.Equal("Actions: 7%", Field<Label>(form, "txtProgress").Text);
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
                Call(form, "Form1_Closing", form, idle);
                Assert.False(idle.Cancel);

                typeof(Form1).GetField("exportThread", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Thread.CurrentThread);
                var closing = new CancelEventArgs();
                Call(form, "Form1_Closing", form, closing);
                Assert.True(closing.Cancel);
                Assert.True(Field<bool>(form, "bBreakExport"));

                typeof(Form1).GetField("bBreakExport", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
                Call(form, "button1_Click", form, EventArgs.Empty);
                Assert.True(Field<bool>(form, "bBreakExport"));
                Assert.False(Field<Button>(form, "button1").Enabled);
                Assert.Same(Thread.CurrentThread, Field<Thread>(form, "exportThread"));
            }
        }
    }
}
