using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Seldarel.AlnoNex;
using Xunit;

// The program keeps its state in statics (Global, DB.Path): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Datenlogger.Tests
{
    /// <summary>
    /// The program started as Program.Main starts it (Form_LogIt shown, its start timer run), on one
    /// UI thread for the whole run, with DB_PATH on a temporary folder. The registry is Mono's
    /// file store moved to a temporary folder, so the user's settings are never touched.
    /// </summary>
    public class Programm : IDisposable
    {
        static readonly BlockingCollection<Action> auftraege = new BlockingCollection<Action>();

        static Programm()
        {
            string registry = Path.Combine(Path.GetTempPath(), "Datenlogger.Tests.registry");
            if (Directory.Exists(registry)) Directory.Delete(registry, true);
            FieldInfo store = typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler")?.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic)
                ?? throw new PlatformNotSupportedException("The tests run under Mono, whose registry store they move.");
            store.SetValue(null, registry);
            // HKLM too (the configurator stand-in enters its port there, started with MONO_REGISTRY_PATH = this folder).
            store.DeclaringType.GetField("machine_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, registry);
            // Mono's file dialogs start in the last folder they showed, or on the desktop when that is
            // gone (a test's folder), and refuse a file there when the desktop doesn't exist either. The
            // desktop is an empty folder: for an image in the folder shown (the program leaves its logo
            // in the temp folder) Mono starts a thumbnail thread that can deadlock with a quick Open.
            string desktop = Path.Combine(Path.GetTempPath(), "Datenlogger.Tests.Desktop");
            Directory.CreateDirectory(desktop);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);

            var ui = new Thread(() =>
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                foreach (Action a in auftraege.GetConsumingEnumerable()) a();
            }) { IsBackground = true, Name = "UI" };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>Runs the action on the UI thread and hands back its exception.</summary>
        public static void Ui(Action action)
        {
            Exception fehler = null;
            using (var fertig = new ManualResetEventSlim())
            {
                auftraege.Add(() => { try { action(); } catch (Exception ex) { fehler = ex; } finally { fertig.Set(); } });
                fertig.Wait();
            }
            if (fehler != null) ExceptionDispatchInfo.Capture(fehler).Throw();
        }

        /// <summary>Pumps the UI thread's messages until the condition holds.</summary>
        public static void Warte(Func<bool> bedingung, int sekunden = 30)
        {
            DateTime ende = DateTime.Now.AddSeconds(sekunden);
            while (!bedingung())
            {
                if (DateTime.Now > ende) throw new TimeoutException("Bedingung nicht erfüllt");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Feld<T>(object o, string name)
            => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        public static void Klick(Form_LogIt form, string menueeintrag) => Feld<ToolStripItem>(form, menueeintrag).PerformClick();

        public readonly string Ordner = Path.Combine(Path.GetTempPath(), "Datenlogger.Tests." + Guid.NewGuid().ToString("N"));
        public Form_LogIt Fenster;
        /// <summary>Dialogs nobody answered (or that stayed open after the answer); they were closed.</summary>
        public readonly List<string> UnerwarteteDialoge = new List<string>();
        readonly Queue<Action<Form>> antworten = new Queue<Action<Form>>();
        System.Windows.Forms.Timer dialogwaechter;

        public Programm()
        {
            Directory.CreateDirectory(Ordner);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\AlnoNex", false);
        }

        /// <summary>The next modal dialog gets this answer.</summary>
        public void Antworte(Action<Form> antwort) => antworten.Enqueue(antwort);

        /// <summary>Fills the named controls and presses the dialog's accept button.</summary>
        public static void Eingeben(Form dialog, params string[] nameUndText)
        {
            for (int i = 0; i < nameUndText.Length; i += 2)
                dialog.Controls.Find(nameUndText[i], true).Single().Text = nameUndText[i + 1];
            ((Button)dialog.AcceptButton).PerformClick();
        }

        public void Starten(bool master)
        {
            Global.RegistrySetOption("DB_PATH", Ordner);
            Global.RegistrySetOption("Master", master.ToString());
            Ui(() =>
            {
                dialogwaechter = new System.Windows.Forms.Timer { Interval = 50 };
                var beantwortet = new Dictionary<Form, DateTime>();
                dialogwaechter.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (!beantwortet.ContainsKey(dialog) && antworten.Count > 0)
                        {
                            beantwortet[dialog] = DateTime.Now;
                            // A common dialog keeps its window: shown again, it is a new dialog.
                            dialog.FormClosed += (o, a) => beantwortet.Remove(dialog);
                            antworten.Dequeue()(dialog);
                        }
                        else if (!beantwortet.TryGetValue(dialog, out DateTime seit) || DateTime.Now > seit.AddSeconds(10))
                        {
                            UnerwarteteDialoge.Add(dialog.GetType().Name + ": " + dialog.Text);
                            beantwortet[dialog] = DateTime.MaxValue.AddDays(-1);
                            dialog.Close();
                        }
                    }
                };
                dialogwaechter.Start();
                // The program keeps "the window is closing" in a static, for its one window a process;
                // a window of an earlier test has set it.
                typeof(Form_LogIt).GetField("FormIsClosing", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
                Fenster = new Form_LogIt();
                Fenster.Show();
                Warte(() => Fenster.treeView_Main.Nodes.Count > 0);
            });
        }

        public Class_Projekt Projekt(string name)
            => Fenster.treeView_Main.Nodes.Cast<TreeNode>().OfType<Class_Projekt>().SingleOrDefault(n => n.Text == name);

        object Aufruf(string methode, params object[] argumente)
            => typeof(Form_LogIt).GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Fenster, argumente);

        /// <summary>Project, site and placed module as the menus make them (DoProjektNeu, StandortNeu, DoModulNeu).</summary>
        public Class_Projekt NeuesProjekt(string name) { Aufruf("DoProjektNeu", name); return Projekt(name); }

        public Class_Standort NeuerStandort(Class_Projekt projekt, string name = "Standort")
        {
            Assert.True(Class_Standort.StandortNeu(Fenster, projekt, ref name));
            return projekt.Nodes.Cast<Class_Standort>().Single(s => s.Text == name);
        }

        public Class_Modul NeuesModul(Class_Standort standort, uint seriennummer, string name = "Modul")
            => (Class_Modul)Aufruf("DoModulNeu", name, seriennummer, false, true, null, true, null, "", standort, (ushort)18);

        /// <summary>These fields of the rows of "T_X where ..." in the project's file, read on a connection of their own.</summary>
        public static List<Dictionary<string, object>> Zeilen(string projekt, string quelle, params string[] felder)
        {
            var zeilen = new List<Dictionary<string, object>>();
            var cn = new ADODB.ConnectionClass();
            Assert.True(DB.DbOpen(cn, projekt));
            var rs = new ADODB.RecordsetClass();
            Assert.True(DB.RsOpen(cn, rs, quelle));
            for (; rs.RecordCount > 0 && !rs.EOF; rs.MoveNext())
                zeilen.Add(felder.ToDictionary(f => f, f => rs.Fields[f].Value));
            rs.Close();
            cn.Close();
            return zeilen;
        }

        /// <summary>
        /// The site's context menu as the user opens it, types a TTR URL into its text box (which
        /// switches the real-time poll on) and picks an item: Opening, Closing, then the item's Click.
        /// </summary>
        public void Standortmenue(Class_Standort standort, string eintrag = null, string url = null)
        {
            Fenster.treeView_Main.SelectedNode = standort;
            ContextMenuStrip menue = Fenster.contextMenuStrip_treeViewMain_Standort;
            menue.Show(Fenster, new Point(50, 50));
            if (url != null) Feld<ToolStripTextBox>(Fenster, "toolStripTextBox_automatischeTTRAuslesungIpAdresse").Text = url;
            menue.Close();
            if (eintrag != null) Klick(Fenster, eintrag);
        }

        /// <summary>A channel's values in T_LogMessdaten, oldest first.</summary>
        public static List<Dictionary<string, object>> Messwerte(string projekt, Class_Messkanal kanal)
            => Zeilen(projekt, "T_LogMessdaten where KanalID = " + kanal.ID + " order by Zeitstempel", "Zeitstempel", "Wert");

        /// <summary>Starts a device stand-in built beside the tests (mono &lt;name&gt;.exe ...) and waits for its ready line.</summary>
        public static Process Geraet(string name, string argumente, ConcurrentQueue<string> ausgabe, string bereit)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(Programm).Assembly.Location), name + ".exe");
            var geraet = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {argumente}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            geraet.OutputDataReceived += (s, e) => { if (e.Data != null) ausgabe.Enqueue(e.Data); };
            geraet.ErrorDataReceived += (s, e) => { if (e.Data != null) ausgabe.Enqueue(e.Data); };
            geraet.BeginOutputReadLine();
            geraet.BeginErrorReadLine();
            for (DateTime ende = DateTime.Now.AddSeconds(30); !ausgabe.Any(z => z.StartsWith(bereit));)
            {
                if (DateTime.Now > ende || geraet.HasExited) throw new Exception(name + "-Stand-in: " + string.Join("\n", ausgabe));
                Thread.Sleep(50);
            }
            return geraet;
        }

        /// <summary>Ends a stand-in at the end of its input, as Ctrl+D does.</summary>
        public static void Beenden(Process geraet)
        {
            geraet.StandardInput.Close();
            if (!geraet.WaitForExit(10000)) geraet.Kill();
        }

        /// <summary>An answer to an InputBox.</summary>
        public static Action<Form> Texteingabe(string text)
            => d => { d.Controls.OfType<TextBox>().Single().Text = text; ((Button)d.AcceptButton).PerformClick(); };

        /// <summary>An answer to a message box: its text is kept, OK pressed.</summary>
        public static Action<Form> Ok(List<string> texte)
            => d => { texte.Add(Feld<string>(d, "msgbox_text")); ((Button)d.AcceptButton).PerformClick(); };

        /// <summary>The controls of a form, nested ones included.</summary>
        public static IEnumerable<Control> Alle(Control c) => c.Controls.Cast<Control>().SelectMany(k => Alle(k).Prepend(k));

        /// <summary>An answer to Mono's open or save dialog: the file's path typed, then Open/Save.</summary>
        public static Action<Form> Datei(string pfad)
            => d => { Alle(d).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = pfad; ((Button)d.AcceptButton).PerformClick(); };

        public void Beenden()
        {
            if (Fenster == null) return;
            Ui(() =>
            {
                // Mono's menus don't dispose the items of their drop-downs; left to the finalizer, a
                // text box in one measures itself with GDI+ when the runner unloads the tests. They are
                // gathered before the window closes, which takes the main menu's drop-downs away.
                var eintraege = new List<ToolStripItem>();
                foreach (FieldInfo f in typeof(Form_LogIt).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => typeof(ToolStrip).IsAssignableFrom(f.FieldType)))
                    Sammeln(((ToolStrip)f.GetValue(Fenster))?.Items, eintraege);
                Fenster.Close();
                eintraege.ForEach(e => e.Dispose());
                Fenster.Dispose();
                dialogwaechter.Dispose();
            });
            Fenster = null;
        }

        static void Sammeln(ToolStripItemCollection eintraege, List<ToolStripItem> liste)
        {
            foreach (ToolStripItem eintrag in eintraege?.Cast<ToolStripItem>() ?? Enumerable.Empty<ToolStripItem>())
            {
                if (eintrag is ToolStripDropDownItem menue) Sammeln(menue.DropDownItems, liste);
                liste.Add(eintrag);
            }
        }

        public void Dispose()
        {
            Beenden();
            try { Directory.Delete(Ordner, true); } catch (IOException) { }
        }
    }
}
