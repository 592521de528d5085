using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;


namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Five 8-byte fields fill exactly the declared 40 bytes (5 × 8 = 40). Adding or widening a
		/// field means changing Size too, or the raw byte image will not line up.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 40)]
		[Serializable]
		internal struct MigRootxSection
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
		/// Volatile, so a change made on one thread is seen by a loop running on another.
		/// </summary>
		private volatile bool bBreakExport=false;
		private string[] Tables=null;

		public Form1()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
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

		private void Add2Dir(string table,long offset,ArrayList dir)
		{
		}	 	
		/// <summary>
		/// DirSave and DirLoad are a pair, so any change to the format in one must be matched in
		/// the other.
		/// </summary>
		public System.IO.MemoryStream DirSave(ArrayList obj)
		{
			return null; 
		}	
		public ArrayList DirLoad(byte[] data)
		{
			return null;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		private void dm_CopyProgressEvent(int totalbytes, int read)
		{
		}

		/// <summary>
		/// If this is raised from a worker thread, control updates must go through Invoke.
		/// </summary>
		private void dm_ProgressEvent(int totalpct,string currenttable,int tablepct)
		{
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
	}
}
