/*
 * Drives the logger window end to end. It creates a weekly schedule named "Wochenende" through the
 * project's menu and dialog, then assigns that schedule to the module's channel through the
 * channel's context menu. It checks the result both in memory and in the T_Messkanal table.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    public class ZeitplanTests
    {
        [Fact]
        public void Wochenzeitplan_ueber_das_Kontextmenue_einem_Messkanal_zuordnen()
        {
            using (var p = new Programm())
            {
                p.Starten(master: true);
                Form_LogIt F = p.Fenster;
                Ui(() =>
                {
                    // The channel is later taken with Single, so this module must come with
                    // exactly one channel.
                    Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Zeitplan")), 12345);
                    F.treeView_Main.SelectedNode = modul.Standort.Projekt;
                    // The answer is registered before the click below, because that click opens
                    // the dialog this callback fills in and confirms.
                    p.Antworte(d => { d.Controls.Find("textBox_Bezeichnung", true).Single().Text = "Wochenende"; Feld<Button>(d, "button_Ok").PerformClick(); });
                    Klick(F, "ZeitplanAnlegenToolStripMenuItem");

                    Class_Messkanal kanal = modul.Messkanäle.Single();
                    F.treeView_Main.SelectedNode = kanal;
                    F.contextMenuStrip_Messkanal.Show(F.treeView_Main, Point.Empty);
                    var zuordnen = Feld<ToolStripMenuItem>(F, "MesskanalZeitplanZuordnenToolStripMenuItem");
                    // The pointer comes onto the item: its submenu opens if it has entries.
                    typeof(ToolStripMenuItem).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(zuordnen, new object[] { EventArgs.Empty });
                    // Single fails unless the submenu offers exactly one entry, the schedule just
                    // created.
                    ToolStripItem plan = zuordnen.DropDownItems.Cast<ToolStripItem>().Single();
                    Assert.True(zuordnen.DropDown.Visible);
                    Assert.Equal("Wochenende", plan.Text);
                    plan.PerformClick();
                    F.contextMenuStrip_Messkanal.Close();

                    WeekTimeTable zugeordnet = kanal.avoidWeekTimeTable.Single();
                    Assert.Equal("Wochenende", zugeordnet.Bezeichnung);
                    // The stored column is compared as text, so it must equal the id's string
                    // form.
                    Assert.Equal(zugeordnet.id.ToString(), Zeilen("Zeitplan", "T_Messkanal where ID = " + kanal.ID, "AssignedWeekTimePlan").Single()["AssignedWeekTimePlan"]);
                });
                // This check runs after Ui returns, so any unanswered dialog raised during the
                // steps above makes it fail.
                Assert.Empty(p.UnerwarteteDialoge);
            }
        }
    }
}
