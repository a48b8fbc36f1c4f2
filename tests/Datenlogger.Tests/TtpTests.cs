using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>
    /// The module jobs through the configurator: the stand-in stubs/TTP on /dev/ttyUSB0 (started
    /// before the program, as the program finds a configurator only at start), then a master start.
    /// </summary>
    public class TtpTests : IClassFixture<TtpTests.MitKonfigurator>
    {
        public const string Port = "/dev/ttyUSB0";

        public class MitKonfigurator : Programm, IDisposable
        {
            Process ttp;
            readonly List<string> ausgabe = new List<string>();

            public MitKonfigurator()
            {
                File.WriteAllText(Path.Combine(Ordner, "module.txt"), Moduldatei);
                StarteKonfigurator();
                Starten(master: true);
                Warte(() => Status == language.TTP_über_Port.Replace("<port>", Port));
            }

            public string Status => Feld<ToolStripStatusLabel>(Fenster, "toolStripStatusLabel_TTPstatus").Text;

            /// <summary>The stand-in, as the README starts it, with HKLM in the tests' registry folder.</summary>
            public void StarteKonfigurator()
            {
                var start = new ProcessStartInfo("mono", "TTP.exe \"" + Path.Combine(Ordner, "module.txt") + "\" " + Port)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Path.GetTempPath(), "Datenlogger.Tests.registry");
                start.EnvironmentVariables.Remove("LD_PRELOAD");
                int ab = Zeilen().Count;
                ttp = Process.Start(start);
                ttp.OutputDataReceived += (s, e) => { if (e.Data != null) lock (ausgabe) ausgabe.Add(e.Data); };
                ttp.BeginOutputReadLine();
                WarteAuf("bereit", ab);
            }

            public void BeendeKonfigurator()
            {
                if (!ttp.HasExited) ttp.StandardInput.WriteLine("ende");
                Assert.True(ttp.WaitForExit(10000));
                ttp.Dispose();
            }

            /// <summary>A line to the stand-in: auflegen/abnehmen, go, quittieren.</summary>
            public void Eingabe(string zeile)
            {
                int n = Zeilen().Count;
                ttp.StandardInput.WriteLine(zeile);
                Warte(() => Zeilen().Skip(n).Any(z => z.StartsWith("# " + zeile)), 10);
            }

            public List<string> Zeilen() { lock (ausgabe) return ausgabe.ToList(); }

            /// <summary>Waits (pumping the UI thread's messages) for a stand-in line that starts so.</summary>
            public string WarteAuf(string anfang, int ab = 0)
            {
                string gefunden = null;
                Warte(() => (gefunden = Zeilen().Skip(ab).FirstOrDefault(z => z.StartsWith(anfang))) != null, 20);
                return gefunden;
            }

            public new void Dispose()
            {
                Beenden();
                BeendeKonfigurator();
                base.Dispose();
            }
        }

        // The modules the stand-in plays (its file format: stubs/TTP/Konfigurator.cs).
        const string Moduldatei = @"
konfigurator 1.12 2.03
telegrammtakt 1
modul 0.4711
  version 3.2
  nv 0=0 5=18 7=60 8=13413 9=0
";

        readonly MitKonfigurator p;
        Form_LogIt F => p.Fenster;

        public TtpTests(MitKonfigurator programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Infofenster_zeigt_die_Firmware_des_Konfigurators()
        {
            string version = null;
            p.Antworte(d => { version = d.Controls.Find("label_TTPVersion", true).Single().Text; d.Close(); });
            Ui(() => Klick(F, "helpToolStripMenuItem"));
            Assert.Equal("1.12 2.03", version);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Funkkanal_geht_an_den_Konfigurator()
        {
            int ab = p.Zeilen().Count;
            Ui(() => Feld<ToolStripComboBox>(F, "toolStripComboBox_Funkkanal").SelectedIndex = 2);
            Assert.Equal("-> NVW 1,7", p.WarteAuf("-> NVW", ab));
            Assert.Equal("7", Global.RegistryGetOption("Funkkanal"));
            Ui(() => Feld<ToolStripComboBox>(F, "toolStripComboBox_Funkkanal").SelectedIndex = 0);
            Assert.Equal("-> NVW 1,0", p.WarteAuf("-> NVW 1,0", ab));
        }

        [Fact]
        public void Ausgesteckter_Konfigurator_steht_in_der_Statuszeile_und_der_Port_oeffnet_per_Doppelklick()
        {
            void Doppelklick() => typeof(Form_LogIt).GetMethod("ToolStripStatusLabel_TTPstatus_DoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(F, new object[] { null, EventArgs.Empty });
            p.BeendeKonfigurator();
            Ui(() => Warte(() => p.Status == language.Class_TTP_ausgesteckt));
            Assert.False(Global.TTP.IsPortOpen);

            p.StarteKonfigurator();
            Ui(Doppelklick);
            Assert.Equal(language.TTP_über_Port.Replace("<port>", Port), p.Status);
            Ui(Doppelklick);
            Assert.Equal(language.TTP_Closed, p.Status);
            Ui(Doppelklick);
            Assert.True(Global.TTP.IsPortOpen);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
