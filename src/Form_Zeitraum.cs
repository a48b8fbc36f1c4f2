/*
 * Modal dialog for choosing a time range. Callers use the static ShowDialog, which takes and
 * returns UTC values while the pickers show local time, with each end split into a date picker and
 * a time picker. A shared ValueChanged handler keeps the start before the end.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_Zeitraum : Form
    {
        /// <summary>
        /// Set while the handler moves the opposite pickers, so the events those assignments raise
        /// return at once.
        /// </summary>
        private bool prevent_DateTimePicker_ValueChanged;

        private Form_Zeitraum(string Header, DateTime From, DateTime To, bool ActiveFrom, bool ActiveTo)
        {
            InitializeComponent();

            label_Header.Text = Header;
            // Both pickers of a pair get the whole value: the date picker shows its date part and
            // the time picker its time.
            dateTimePicker_VonDate.Value = dateTimePicker_VonTime.Value = From;
            dateTimePicker_BisDate.Value = dateTimePicker_BisTime.Value = To;

            if (!ActiveFrom) label_Von.Enabled = dateTimePicker_VonDate.Enabled = dateTimePicker_VonTime.Enabled = false;
            if (!ActiveTo) label_Bis.Enabled = dateTimePicker_BisDate.Enabled = dateTimePicker_BisTime.Enabled = false;
        }

        public static DialogResult ShowDialog(IWin32Window owner, string Header, ref DateTime FromUtc, ref DateTime ToUtc, bool ActiveFrom = true, bool ActiveTo = true)
        {
            // Unset limits are replaced before display: MinValue becomes 1 Jan 2000 at local
            // midnight, MaxValue the last second of today. These replacements reach the ref
            // arguments even if the dialog is cancelled.
            if (FromUtc == DateTime.MinValue) FromUtc = new DateTime(2000, 1, 1).ToUniversalTime();
            if (ToUtc == DateTime.MaxValue) ToUtc = DateTime.Now.AddDays(1).Date.AddSeconds(-1).ToUniversalTime();

            Form_Zeitraum form_Zeitraum = new Form_Zeitraum(Header, FromUtc.ToLocalTime(), ToUtc.ToLocalTime(), ActiveFrom, ActiveTo);
            DialogResult dialogResult = form_Zeitraum.ShowDialog(owner);
            if (dialogResult == DialogResult.Cancel) return dialogResult;

            // Each end is the date picker's date plus the time picker's time of day, converted
            // back to UTC; disabled ends are read back too.
            FromUtc = form_Zeitraum.dateTimePicker_VonDate.Value.Date.Add(form_Zeitraum.dateTimePicker_VonTime.Value.TimeOfDay).ToUniversalTime();
            ToUtc = form_Zeitraum.dateTimePicker_BisDate.Value.Date.Add(form_Zeitraum.dateTimePicker_BisTime.Value.TimeOfDay).ToUniversalTime();

            return dialogResult;
        }

        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (prevent_DateTimePicker_ValueChanged) return;

            DateTime von = dateTimePicker_VonDate.Value.Date, bis;
            // When the start is not before the end, the side the user did not change is moved by
            // one minute. For example, with the end at 10:00, setting the start to 10:05 moves the
            // end to 10:06.
            if (von.Add(dateTimePicker_VonTime.Value.TimeOfDay) >= (bis = dateTimePicker_BisDate.Value.Date).Add(dateTimePicker_BisTime.Value.TimeOfDay))
            {
                prevent_DateTimePicker_ValueChanged = true;

                if (((DateTimePicker)sender).Name.Contains("Von")) dateTimePicker_BisDate.Value = dateTimePicker_BisTime.Value = (bis = dateTimePicker_VonDate.Value.Date.Add(dateTimePicker_VonTime.Value.TimeOfDay).AddMinutes(1));
                else dateTimePicker_VonDate.Value = dateTimePicker_VonTime.Value = (von = dateTimePicker_BisDate.Value.Date.Add(dateTimePicker_BisTime.Value.TimeOfDay).AddMinutes(-1));

                prevent_DateTimePicker_ValueChanged = false;
            }
        }
    }
}
