/*
 * Builds a module with a mean-value channel through the channel's menu and dialog, then copies it
 * into a new site either from a site template or by dropping it on another project's site. Each
 * copy is checked the same way: the module name, its sorted channel names, and each virtual
 * channel's reference module must agree in the tree and in the project's file. The drop test also
 * checks that the source project is left without modules or channels.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>A module with a virtual channel copied into a new site: by a site template and by dragging it into another project.</summary>
    public class ModulKopieTests : IClassFixture<ModulKopieTests.Gestartet>
    {
        /// <summary>
        /// One started master program serves every test of this class.
        /// </summary>
        public class Gestartet : Programm
        {
            public Gestartet() { Starten(master: true); }
        }

        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public ModulKopieTests(Gestartet programm)
        {
            p = programm;
            // The fixture is shared, so a test sees only the dialogs left unanswered during its
            // own run.
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>A placed temperature module whose channel has a mean-value channel, made through the channel's menu.</summary>
        Class_Modul ModulMitVirtuellemKanal(string projekt, uint seriennummer)
        {
            Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt(projekt), "Vorlage"), seriennummer, "Kühlraum");
            F.treeView_Main.SelectedNode = modul.Messkanäle.Single();
            // The answer is queued before the click because the dialog watcher answers the next
            // modal dialog from this queue.
            p.Antworte(d => { Feld<CheckBox>(d, "checkBox_Mittelwert").Checked = true; ((Button)d.AcceptButton).PerformClick(); });
            Klick(F, "virtuellenKanalAnlegenToolStripMenuItem");
            // Two channels: the module's own channel and the mean-value channel made from it.
            Assert.Equal(2, modul.Messkanäle.Count);
            return modul;
        }

        /// <summary>The module is in the site once, with each channel once, in the tree and in the project's file.</summary>
        static void EinmalMitKanaelen(Class_Standort standort, params string[] kanaele)
        {
            Class_Modul modul = standort.Nodes.Cast<Class_Modul>().Single();
            Assert.Equal("Kühlraum", modul.Bezeichnung);
            // Both sides are sorted names, so callers pass kanaele already sorted and channel
            // order does not matter.
            Assert.Equal(kanaele, modul.Messkanäle.Select(k => k.Bezeichnung).OrderBy(b => b));
            // A copied virtual channel must refer to a channel of its own module, not to one in
            // the module it was copied from.
            Assert.All(modul.Messkanäle.OfType<Class_VirtuellerMesskanal>(), v => Assert.Same(modul, v.Bezugskanal.Modul));
            string projekt = standort.Projekt.Bezeichnung;
            // Single requires exactly one module row for this site in the project's file.
            Assert.Equal("Kühlraum", Zeilen(projekt, "T_Modul where StandortID = " + standort.ID, "Bezeichnung").Single()["Bezeichnung"]);
            Assert.Equal(kanaele, Zeilen(projekt, "T_Messkanal where ModulID = " + modul.ID, "Bezeichnung").Select(z => (string)z["Bezeichnung"]).OrderBy(b => b));
        }

        [Fact]
        public void Neuer_Standort_wie_Schablone_mit_Modul()
        {
            Ui(() =>
            {
                Class_Modul modul = ModulMitVirtuellemKanal("Schablone", 12345);
                string[] kanaele = modul.Messkanäle.Select(k => k.Bezeichnung).OrderBy(b => b).ToArray();
                F.treeView_Main.SelectedNode = modul.Standort;
                // The site is marked as the template before the project is selected, and the new
                // site is then made from it.
                Klick(F, "alsSchabloneVerwendenToolStripMenuItem");
                F.treeView_Main.SelectedNode = modul.Standort.Projekt;
                // The InputBox that asks for the site's name gets "Kopie".
                p.Antworte(Texteingabe("Kopie"));
                Klick(F, "neuerStandortWieSchabloneToolStripMenuItem");

                EinmalMitKanaelen(modul.Standort.Projekt.GetStandort("Kopie"), kanaele);
                // The template site still holds its module and channels after the copy.
                EinmalMitKanaelen(modul.Standort, kanaele);
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Modul_auf_Standort_eines_anderen_Projekts_ziehen()
        {
            Ui(() =>
            {
                Class_Modul modul = ModulMitVirtuellemKanal("Quelle", 23456);
                string[] kanaele = modul.Messkanäle.Select(k => k.Bezeichnung).OrderBy(b => b).ToArray();
                Class_Standort quelle = modul.Standort, ziel = p.NeuerStandort(p.NeuesProjekt("Ziel"), "Halle");
                ziel.EnsureVisible();
                // The point lies 5 pixels inside the target node and halfway down it, in screen
                // coordinates, as drag events carry them.
                Point punkt = F.treeView_Main.PointToScreen(new Point(ziel.Bounds.X + 5, ziel.Bounds.Y + ziel.Bounds.Height / 2));
                // Files dragged over the site are refused.
                var ueber = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { "werte.csv" }), 0, punkt.X, punkt.Y, DragDropEffects.Move, DragDropEffects.Move);
                typeof(Form_LogIt).GetMethod("TreeView_Main_DragOver", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(F, new object[] { F.treeView_Main, ueber });
                // A file drop over the site must leave the effect at None.
                Assert.Equal(DragDropEffects.None, ueber.Effect);
                // The module's configuration dialog, as the drop shows it: accepted unchanged.
                p.Antworte(d => ((Button)d.AcceptButton).PerformClick());
                typeof(Form_LogIt).GetMethod("TreeView_Main_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(F,
                    new object[] { F.treeView_Main, new DragEventArgs(new DataObject("Class_Modul", modul), 0, punkt.X, punkt.Y, DragDropEffects.Move, DragDropEffects.Move) });

                // The site is looked up again by project and name, so the checks go by what the
                // tree holds after the drop.
                ziel = p.Projekt("Ziel").GetStandort("Halle");
                EinmalMitKanaelen(ziel, kanaele);
                Assert.Empty(p.Projekt("Quelle").GetStandort("Vorlage").Nodes);
                // Moving the module removes its rows from the source project's tables.
                Assert.Empty(Zeilen("Quelle", "T_Modul", "ID"));
                Assert.Empty(Zeilen("Quelle", "T_Messkanal", "ID"));
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
