/*
 * Starts the Windows Forms message loop on frmTag_v2 in a single-threaded apartment, with visual
 * styles turned on.
 */
using System;
using System.Windows.Forms;

namespace Tag_v2
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmTag_v2());
        }
    }
}
