/*
 * A small window that either copies an .mdb database next to the program or collects table data
 * into one .mig block file there, working on a worker thread. Start runs Export on a background
 * thread; Export calls Collect and then uses Invoke to pass the result back to the UI.
 * bBreakExport is set by the button or by closing the window, and Collect checks it between
 * tables. Collect first writes a placeholder root block at offset 0, then one block per table,
 * then a serialized directory of name/offset pairs, and finally rewrites the root at offset 0 with
 * InfoSection pointing at the directory.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Threading;


namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The size of 40 bytes matches five 8-byte fields, so RawSerialize always gives 40 bytes
		/// and the rewritten root block is exactly as long as the placeholder.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 40)]
		[Serializable]
		internal struct MigRootSection
		{
			[MarshalAs(UnmanagedType.I8)]
			internal Int64 MagicNumber;
			[MarshalAs(UnmanagedType.I8)]
			internal Int64 Type;
			[MarshalAs(UnmanagedType.I8)]
			internal Int64 InfoSection;
			[MarshalAs(UnmanagedType.I8)]
			internal Int64 Other1;
			[MarshalAs(UnmanagedType.I8)]
			internal Int64 Other2;
		}

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label txtProgress;
		private bool bUseCompression=false;
		/// <summary>
		/// Marked volatile because the UI thread writes it and the export thread reads it between
		/// tables.
		/// </summary>
		private volatile bool bBreakExport=false;
		private string[] Tables=null;
		/// <summary>
		/// Non-null while an export runs; it is cleared on the UI thread through Invoke at the end
		/// of Export.
		/// </summary>
		private Thread exportThread=null;

		// The file's sections, as 001's BlobReader numbers them.
		internal const long MagicNumber = 0xAABBCCDD009988;
		internal const uint ROOTSECTION = 0x201;
		internal const uint DIRECTORYSECTION = 0x202;
		internal const uint TABLESECTION = 0x206;

		public Form1()
		{
			InitializeComponent();
			Tables = new string[] { "Users", "Patients", "Sessions", "Actions", "Modules" };
			// Decided once; reading CanCompress triggers compression detection.
			bUseCompression = Compression.CanCompress;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.txtProgress = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(304, 72);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 24);
			this.button1.TabIndex = 0;
			this.button1.Text = "Start";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 40);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(384, 23);
			this.progressBar1.TabIndex = 1;
			// 
			// txtProgress
			// 
			this.txtProgress.Location = new System.Drawing.Point(8, 12);
			this.txtProgress.Name = "txtProgress";
			this.txtProgress.Size = new System.Drawing.Size(384, 20);
			this.txtProgress.TabIndex = 2;
			this.txtProgress.Text = "Press Start to collect the NOAH 3 data.";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 104);
			this.Controls.Add(this.txtProgress);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NOAH 3 Data Collector";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.ResumeLayout(false);
        }
        #endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		// A directory entry is the table's name and the offset of its block.
		private void Add2Dir(string table,long offset,ArrayList dir)
		{
			// The offset is boxed as a long inside the DictionaryEntry, so DirLoad returns longs.
			dir.Add(new DictionaryEntry(table, offset));
		}	 	
		public System.IO.MemoryStream DirSave(ArrayList obj)
		{
			MemoryStream ms = new MemoryStream();
			// BinaryFormatter writes .NET type information along with the list, so the directory
			// must be read back the same way, as DirLoad does.
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, obj);
			// Rewound so a caller can read from the start; Collect uses ToArray, which does not
			// depend on the position.
			ms.Position = 0;
			return ms; 
		}	
		public ArrayList DirLoad(byte[] data)
		{
			return (ArrayList)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream(data));
		}

		/// <summary>
		/// Starts the collection on a worker thread; while it runs, the button cancels it.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// A click during an export only asks for cancellation and disables the button until
			// Export enables it again.
			if (exportThread != null)
			{
				bBreakExport = true;
				button1.Enabled = false;
				return;
			}
			bBreakExport = false;
			button1.Text = "Cancel";
			progressBar1.Value = 0;
			exportThread = new Thread(new ThreadStart(Export));
			// A background thread, so the process can end even while the thread is still running.
			exportThread.IsBackground = true;
			exportThread.Start();
		}

		private void Export()
		{
			string message;
			MessageBoxIcon icon = MessageBoxIcon.Information;
			try
			{
				message = Collect(Path.Combine(Application.StartupPath, "NOAH3Data.mig"));
			}
			catch (Exception ex)
			{
				message = "The NOAH 3 data could not be collected: " + ex.Message;
				icon = MessageBoxIcon.Error;
			}
			// Invoke runs this block on the UI thread and waits, so exportThread is cleared on the
			// same thread that button1_Click and Form1_Closing read it from.
			this.Invoke(new MethodInvoker(delegate
			{
				exportThread = null;
				button1.Text = "Start";
				button1.Enabled = true;
				txtProgress.Text = message;
				MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, icon);
			}));
		}

		/// <summary>
		/// An Access database is copied beside the program; otherwise each table is read from SQL
		/// Server into one block of the file, with the directory and the root record.
		/// </summary>
		private string Collect(string filename)
		{
			AccessOperations ao = new AccessOperations();
			// When an .mdb database is found it is only copied, and no .mig file is written.
			if (ao.CheckForAccess())
			{
				string dbPath = ao.GetDatabasePath();
				string destination = Path.Combine(Application.StartupPath, Path.GetFileName(dbPath));
				ao.CopyDB2(dbPath, destination, new delCopyProgress(dm_CopyProgressEvent));
				return "The NOAH 3 database was copied to " + destination;
			}
			MSSQL2000DataManager dm = new MSSQL2000DataManager();
			int rc = dm.Initialize();
			// Initialize's codes apply here; any non-zero value stops the collection before the
			// file is created.
			if (rc != 0)
				throw new ApplicationException("the database could not be reached (error " + rc + "). See " + LogWriter.LogFile + " for details.");
			dm.ProgressEvent += new MSSQL2000DataManager.ProgressDelegate(dm_ProgressEvent);
			// All tables are counted before any data is read, so the overall percentage covers
			// every table.
			dm.CollectTablesRecordCount(Tables);
			int ok = 0, failed = 0;
			using (BlobWriterBase wr = new BlobWriterBase(filename))
			{
				// The first root record has InfoSection 0; it holds the 40 bytes at offset 0 until
				// the directory's position is known.
				MigRootSection root = new MigRootSection();
				root.MagicNumber = MagicNumber;
				root.Type = ROOTSECTION;
				wr.WriteBlob(utils.RawSerialize(root), ROOTSECTION, false);
				ArrayList dir = new ArrayList();
				foreach (string table in Tables)
				{
					// Cancellation is checked only between tables, so a table that is already
					// being read finishes first.
					if (bBreakExport)
						break;
					string tmpfilename = Path.GetTempFileName();
					int okRecords, failedRecords;
					// The using closes the temporary file's stream before File.Delete, which would
					// fail on a file that is still open.
					using (Stream data = dm.CollectData(table, tmpfilename, out okRecords, out failedRecords))
						Add2Dir(table, wr.WriteBlob(data, TABLESECTION, bUseCompression), dir);
					File.Delete(tmpfilename);
					ok += okRecords;
					failed += failedRecords;
				}
				// The directory is written even after a cancel; in that case the file is deleted
				// below.
				root.InfoSection = wr.WriteBlob(DirSave(dir).ToArray(), DIRECTORYSECTION, bUseCompression);
				// Setting Position flushes pending writes first. The root is then rewritten in
				// place at the same size, now holding the directory offset.
				wr.Position = 0;
				wr.WriteBlob(utils.RawSerialize(root), ROOTSECTION, false);
			}
			if (bBreakExport)
			{
				// After a cancel, the partly written file is removed.
				File.Delete(filename);
				return "Cancelled; no file was written.";
			}
			return string.Format("{0} records written to {1}, {2} failed.", ok, filename, failed);
		}

		private void dm_CopyProgressEvent(int totalbytes, int read)
		{
			// The arithmetic is done in long so that read*100 cannot overflow int; for example,
			// 30000000 of 60000000 bytes gives 50. The same value is passed as both the total and
			// the table percentage.
			dm_ProgressEvent((int)((long)read * 100 / totalbytes), "Copying the database", (int)((long)read * 100 / totalbytes));
		}

		private void dm_ProgressEvent(int totalpct,string currenttable,int tablepct)
		{
			// Called from the export thread; Invoke calls this method again on the UI thread and
			// waits for it.
			if (this.InvokeRequired)
			{
				this.Invoke(new MSSQL2000DataManager.ProgressDelegate(dm_ProgressEvent), new object[] { totalpct, currenttable, tablepct });
				return;
			}
			progressBar1.Value = totalpct;
			txtProgress.Text = string.Format("{0}: {1}%", currenttable, tablepct);
		}

		/// <summary>
		/// Closing while the collection runs cancels it and keeps the window until it has stopped.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (exportThread != null)
			{
				bBreakExport = true;
				// The window stays open; the user can close it once Export has cleared
				// exportThread.
				e.Cancel = true;
			}
		}
	}
}
