using System;
using System.Windows.Forms;

namespace Client
{
    /// <summary>
    /// Started with a ceurl:// token (or register/unregister); frmMain reads the command line itself.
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
