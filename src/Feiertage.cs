/*
 * Holiday editor dialog: the constructor loads dates from Feiertage.csv in the given folder, and
 * the calendar shows them bolded. Clicking a day toggles it, OK rewrites the file and Cancel
 * reloads it. IsFeiertag and IsWerktag read the in-memory list, so they see unsaved toggles.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Feiertage : Form
    {
        /// <summary>
        /// Stays null until a date is read or toggled, and the calendar only ever gets a copy of
        /// it.
        /// </summary>
        private System.DateTime[] Feiertagsliste = null;
        private readonly string FeiertagsFileName = "";
        public Feiertage(string FeiertagsFilePath)
        {
            InitializeComponent();
            FeiertagsFileName = FeiertagsFilePath + "\\Feiertage.csv";
            LoadFeiertagsListe();
        }

        private void LoadFeiertagsListe()
        {
            if (System.IO.File.Exists(FeiertagsFileName))
            {
                System.IO.StreamReader Writer;
                try
                {
                    Writer = new StreamReader(FeiertagsFileName);
                }
                catch (Exception ex)
                {
                    Global.Debug("Feiertage::Feiertage: " + ex.Message, Global.DebugRegion.None);
                    return;
                }
                // Splitting on both CR and LF and dropping empty entries handles either line
                // ending and skips blank lines.
                string[] Lines = Writer.ReadToEnd().Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                Writer.Close();
                Feiertagsliste = null;
                foreach (var line in Lines)
                {
                    // A slot is added first and parsed into; if the first semicolon field, with
                    // quotes trimmed, is not a date, the slot is removed again, so bad lines are
                    // skipped.
                    if (Feiertagsliste == null)
                        Feiertagsliste = new DateTime[1];
                    else
                        Array.Resize(ref Feiertagsliste, Feiertagsliste.Length + 1);
                    string[] splittet = line.Trim('"').Split(new char[] { ';' });
                    if (splittet.Length >= 1 && !DateTime.TryParse(splittet[0], out Feiertagsliste[Feiertagsliste.Length - 1]))
                        Array.Resize(ref Feiertagsliste, Feiertagsliste.Length - 1);
                }

                // A clone keeps the calendar's array apart from the list that later toggles
                // resize.
                monthCalendar_Feiertage.BoldedDates = Feiertagsliste != null ? (DateTime[])Feiertagsliste.Clone() : new DateTime[0];
            }
            else
            {
                Feiertagsliste = null;
                monthCalendar_Feiertage.BoldedDates = new DateTime[0];
            }
        }

        /// <summary>
        /// A bolded day is removed by shifting later entries left, e.g. [1 Jan, 6 Jan, 25 Dec] with
        /// 6 Jan at i=1 copies 25 Dec into slot 1 and trims to [1 Jan, 25 Dec]; any other day is
        /// appended.
        /// </summary>
        private void MonthCalendar_Feiertage_DateSelected(object sender, DateRangeEventArgs e)
        {
            for (int i = 0; i < monthCalendar_Feiertage.BoldedDates.Length; i++)
            {
                if (monthCalendar_Feiertage.BoldedDates[i] == monthCalendar_Feiertage.SelectionStart)
                {
                    Array.Copy(monthCalendar_Feiertage.BoldedDates, i + 1, Feiertagsliste, i, monthCalendar_Feiertage.BoldedDates.Length - i - 1);
                    Array.Resize(ref Feiertagsliste, Feiertagsliste.Length - 1);

                    monthCalendar_Feiertage.BoldedDates = (DateTime[])Feiertagsliste.Clone();
                    return;
                }
            }

            if (Feiertagsliste == null)
                Feiertagsliste = new DateTime[1];
            else
                Array.Resize(ref Feiertagsliste, Feiertagsliste.Length + 1);
            // BoldedDates still has the old count, which is the index of the slot just added.
            Feiertagsliste[monthCalendar_Feiertage.BoldedDates.Length] = monthCalendar_Feiertage.SelectionStart;
            monthCalendar_Feiertage.BoldedDates = (DateTime[])Feiertagsliste.Clone();
        }

        private void Button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // false overwrites the file; dates are written in the current culture's format,
                // which the loader parses back.
                StreamWriter SW = new StreamWriter(FeiertagsFileName, false);
                foreach (var item in Feiertagsliste)
                {
                    SW.WriteLine(item.ToString());
                }
                SW.Close();
            }
            catch (Exception ex)
            {
                Global.Debug("Feiertage::button_OK_Click: " + ex.Message, Global.DebugRegion.None);
            }
        }

        internal bool IsFeiertag(DateTime zeitstempel)
        {
            if (Feiertagsliste == null) return false;
            foreach (var item in Feiertagsliste)
            {
                // Only the date part is compared, so any time on a listed day matches.
                if (item == zeitstempel.Date) return true;
            }
            return false;
        }
        internal bool IsWerktag(DateTime zeitstempel)
        {
            // Saturday counts as a working day.
            if (zeitstempel.DayOfWeek == DayOfWeek.Sunday) return false;
            return !IsFeiertag(zeitstempel);
        }

        private void Button_cancel_Click(object sender, EventArgs e)
        {
            // Reloading drops toggles made since the last load or save.
            LoadFeiertagsListe();
        }

        private void Feiertage_Load(object sender, EventArgs e)
        {
            // Leaves 57 pixels on each side of the calendar.
            this.Width = monthCalendar_Feiertage.Width + 2 * 57;
        }
    }
}
