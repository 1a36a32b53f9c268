/*
 * Entry point for the Windows Forms application. It enables visual styles, makes controls default
 * to GDI-based text rendering, and runs MainForm's message loop until that form closes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SyviRen
{

    static class Program
    {

        private const Int32 ATTACH_PARENT_PROCESS = -1; 

        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId); 

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
           
            Application.Run(new MainForm());
        }
    }
}
