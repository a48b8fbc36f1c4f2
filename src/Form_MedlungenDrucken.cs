using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Zeitraum der Meldungen, die gedruckt oder als CSV gespeichert werden; zeigt Form_Zeitraum.
    /// From und To sind Ortszeit wie die Zeitstempel der Meldungsliste.
    /// </summary>
    public class Form_MedlungenDrucken
    {
        private readonly string header;

        public DateTime From { get; private set; } = DateTime.MinValue;
        public DateTime To { get; private set; } = DateTime.MaxValue;

        public Form_MedlungenDrucken(bool erweitert = false, bool forSaveCSV = false)
        {
            header = forSaveCSV ? language.SaveMessages : language.Form_LogIt_MeldungsZeitraum;
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            DateTime fromUtc = DateTime.MinValue, toUtc = DateTime.MaxValue;
            DialogResult result = Form_Zeitraum.ShowDialog(owner, header, ref fromUtc, ref toUtc);
            if (result != DialogResult.Cancel)
            {
                From = fromUtc.ToLocalTime();
                To = toUtc.ToLocalTime();
            }
            return result;
        }
    }
}
