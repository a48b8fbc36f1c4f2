using System;
using System.Diagnostics;
using System.IO;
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
            Process[] andere = Process.GetProcesses().Where(p => p.Id != current.Id && GleichesProgramm(p, current)).ToArray();
            if (andere.Length > 0)
            {
                Application.Run(new Form_OneInstanceOnly(andere));
                return;
            }

            Application.Run(new Form_LogIt());

            // Global.Restart wird vor Global.EndApplication() gesetzt, damit das Programm neu startet.
            if (Global.Restart != Global.RestartForm.None) Application.Restart();
            // Die Hintergrund-Threads (Statistik, Berichte) warten bis zu zwei Minuten: der Prozess
            // endet mit dem Fenster, damit ein Neustart keine laufende Kopie mehr vorfindet.
            Environment.Exit(0);
        }

        static bool GleichesProgramm(Process p, Process current)
        {
            if (p.ProcessName == current.ProcessName) return true;
            // Unter Mono heißen alle Mono-Prozesse "mono-sgen": dort entscheidet die Kommandozeile.
            string cmdline = "/proc/" + p.Id + "/cmdline";
            return p.ProcessName.StartsWith("mono") && File.Exists(cmdline) && File.ReadAllText(cmdline).Contains(Path.GetFileName(Application.ExecutablePath));
        }
    }
}
