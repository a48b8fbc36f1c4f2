/*
 * Converts the local print range to UTC for Form_Zeitraum and converts the result back to local
 * time.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>Druckbereich einer Grafik (Ortszeit der Zeitachse); zeigt Form_Zeitraum.</summary>
    public static class Form_GrafikDrucken
    {
        public static DialogResult ShowDialog(IWin32Window owner, ref DateTime from, ref DateTime to)
        {
            DateTime fromUtc = from.ToUniversalTime(), toUtc = to.ToUniversalTime();
            DialogResult result = Form_Zeitraum.ShowDialog(owner, language.Zeitraum, ref fromUtc, ref toUtc);
            // Returning before the assignments leaves from and to exactly as the caller passed
            // them.
            if (result == DialogResult.Cancel) return result;
            from = fromUtc.ToLocalTime();
            to = toUtc.ToLocalTime();
            return result;
        }
    }
}
