using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Läuft das Programm schon, wird nur der Hinweis mit den laufenden Kopien gezeigt.
            Process current = Process.GetCurrentProcess();
            Process[] andere = Process.GetProcessesByName(current.ProcessName).Where(p => p.Id != current.Id).ToArray();
            if (andere.Length > 0)
            {
                Application.Run(new Form_OneInstanceOnly(andere));
                return;
            }

            // Global.Restart wird vor Global.EndApplication() gesetzt, damit das Programm neu startet.
            do
            {
                Global.Restart = Global.RestartForm.None;
                Application.Run(new Form_LogIt());
            } while (Global.Restart != Global.RestartForm.None);
        }
    }
}
