using System;
using System.Windows.Forms;

namespace QuickTimer
{
    public static class Program
    {
        /// <summary>
        /// Whether Pause and Stop turn the relay off; LoadConfig and the Configuration dialog set
        /// them for the whole application.
        /// </summary>
        public static bool PauseOff, StopOff;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
