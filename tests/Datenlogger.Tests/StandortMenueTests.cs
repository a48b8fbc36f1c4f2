/*
 * Checks the receiver-type items of a site's context menu on the shared master-started program.
 * After each click the test reads both the site object's ReceiverTyp and the ReceiverTyp column of
 * its row in T_Standorte, so memory and database must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>The site's context menu on a master start.</summary>
    public class StandortMenueTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public StandortMenueTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Empfaenger_TTR_dann_Delta_dann_keiner_ueber_das_Standortmenue()
        {
            Class_Standort standort = null;
            Ui(() => F.treeView_Main.SelectedNode = standort = p.NeuerStandort(p.NeuesProjekt("Empfänger")));
            var typen = new List<(Class_Standort.ReceiverType, int)>();
            // "Empfangsstation (TTR)", then "Delta-Rechner (LVR)", then the checked "Delta-Rechner (LVR)" again.
            foreach (string eintrag in new[] { "empfangsstationToolStripMenuItem", "lVRToolStripMenuItem", "lVRToolStripMenuItem" })
            {
                Ui(() => Klick(F, eintrag));
                typen.Add((standort.ReceiverTyp, Convert.ToInt32(Zeilen("Empfänger", "T_Standorte where ID = " + standort.ID, "ReceiverTyp").Single()["ReceiverTyp"])));
            }
            // Clicking the already checked Delta item turns it off, so the third pair is NONE.
            // Each pair's database value must equal the enum's integer.
            Assert.Equal(new[] { Class_Standort.ReceiverType.TTR, Class_Standort.ReceiverType.DELTA, Class_Standort.ReceiverType.NONE }.Select(t => (t, (int)t)), typen);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
