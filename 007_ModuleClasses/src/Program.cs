using System;
using System.Windows.Forms;

namespace Module
{
    /// <summary>
    /// Noah starts the module's exe; the module's main window connects to Noah itself.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
