/*
 * Builds a compound control for choosing a duration in quarter hours. It places an optional check
 * box, a read-only text box showing hh:mm, and a spinner holding the number of 15-minute steps
 * from 0 to 96. The spinner's change handler keeps the value on a list of allowed steps and snaps
 * a rejected value next to the last accepted one. Only accepted values update the text and raise
 * ValueChanged. Callers set the duration as a step count or a TimeSpan, and they can replace the
 * allowed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{

    public class QTimeSpan
    {

        private readonly CheckBox checkBox_qTime = new CheckBox();
        private readonly TextBox textBox_qTime = new TextBox();
        private readonly NumericUpDown numericUpDown_qTime = new NumericUpDown();
        /// <summary>
        /// Allowed step counts in ascending order. lastValidIntervallIndex marks the entry last
        /// accepted and is the base for snapping.
        /// </summary>
        private List<int> validIntervall = new List<int>(Enumerable.Range(0, 96));
        private int lastValidIntervallIndex;

        public QTimeSpan(Control Parent, int X, int Y, string Name, bool ShowCheckBox = true)
        {

            // checkbox
            this.checkBox_qTime.Name = "checkBox_qTime_" + Name;
            this.checkBox_qTime.UseVisualStyleBackColor = true;
            this.checkBox_qTime.AutoSize = true;
            this.checkBox_qTime.Left = X;
            this.checkBox_qTime.Top = Y + 3;
            this.checkBox_qTime.Visible = ShowCheckBox;
            Parent.Controls.Add(this.checkBox_qTime);
            this.checkBox_qTime.CheckedChanged += CheckBox_qTime_CheckedChanged;

            // Without the check box the other controls move left by its 15-pixel slot, so the text
            // box starts at X.
            if (!ShowCheckBox)
                X -= 15;

            // textbox
            this.textBox_qTime.Name = "textBox_qTime_" + Name;
            this.textBox_qTime.ReadOnly = true;
            this.textBox_qTime.Text = "00:15";
            this.textBox_qTime.Left = X + 15;
            this.textBox_qTime.Top = Y;
            this.textBox_qTime.Width = 38;
            this.textBox_qTime.Height = 20;
            Parent.Controls.Add(this.textBox_qTime);

            // numericupdown
            this.numericUpDown_qTime.Maximum = 96;
            this.numericUpDown_qTime.Minimum = 0;
            this.numericUpDown_qTime.Name = "numericUpDown_qTime_" + Name;
            this.numericUpDown_qTime.Value = 1;
            this.numericUpDown_qTime.Left = X + 52;
            this.numericUpDown_qTime.Top = Y;
            this.numericUpDown_qTime.Width = 18;
            this.numericUpDown_qTime.Height = 20;
            Parent.Controls.Add(this.numericUpDown_qTime);
            this.numericUpDown_qTime.ValueChanged += NumericUpDown_qTime_ValueChanged;

        }

        public event EventHandler ValueChanged;
        public event EventHandler CheckedChanged;

        private void CheckBox_qTime_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Assigning Value inside this handler raises it again, so a rejected value is first
        /// snapped and then accepted by the else branch. For example, with allowed steps 1, 2 and 4
        /// and 2 last accepted, stepping up to 3 moves to 4, which shows 01:00. Stepping down from
        /// 4 to 3 moves to 2.
        /// </summary>
        private void NumericUpDown_qTime_ValueChanged(object sender, EventArgs e)
        {

            if (!this.validIntervall.Contains((int)this.numericUpDown_qTime.Value))
            {
                if ((int)this.numericUpDown_qTime.Value > this.validIntervall[this.lastValidIntervallIndex])
                {
                    if (this.validIntervall.Count > this.lastValidIntervallIndex + 1)
                        this.numericUpDown_qTime.Value = this.validIntervall[this.lastValidIntervallIndex + 1];
                    else
                        this.numericUpDown_qTime.Value = this.validIntervall[this.lastValidIntervallIndex];
                }
                else
                {
                    if (this.lastValidIntervallIndex > 0)
                        this.numericUpDown_qTime.Value = this.validIntervall[this.lastValidIntervallIndex - 1];
                    else
                        this.numericUpDown_qTime.Value = this.validIntervall[0];
                }
            }
            else
            {
                // Divides the steps by 4 to get hours, and multiplies the remainder by 15 to get
                // minutes, so 5 shows 01:15 and 96 shows 24:00.
                this.textBox_qTime.Text = string.Format("{0:00}:{1:00}", (int)this.numericUpDown_qTime.Value / 4, ((int)this.numericUpDown_qTime.Value % 4) * 15);
                this.lastValidIntervallIndex = this.validIntervall.IndexOf((int)this.numericUpDown_qTime.Value);
                ValueChanged?.Invoke(sender, e);
            }
        }

        public bool Checked
        {
            get { return this.checkBox_qTime.Checked; }
            set { this.checkBox_qTime.Checked = value; }
        }
        public TimeSpan TimeSpanIntervall
        {
            get { return new TimeSpan(0, this.QTimeIntervall * 15, 0); }
            // Whole minutes are divided by 15 and truncated, so 50 minutes becomes 3 steps, which
            // is 45 minutes. The step setter then applies its range and list checks.
            set { this.QTimeIntervall = (int)value.TotalMinutes / 15; }
        }
        public int QTimeIntervall
        {
            get { return (int)this.numericUpDown_qTime.Value; }
            set
            {
                if (value < 0 || value > 96)
                    return;

                // A value off the allowed list is set to the nearest allowed step.
                int requested = value;
                if (!this.validIntervall.Contains(requested))
                    value = this.validIntervall.OrderBy(v => Math.Abs(v - requested)).First();

                this.numericUpDown_qTime.Value = value;
            }
        }

        public List<int> ValidIntervalList
        {
            set
            {
                // An empty list is ignored and the previous list stays in force. Entries outside
                // the spinner's range of 0 to 96 make the assignment to Value throw once they are
                // reached.
                if (value.Count == 0)
                    return;

                this.validIntervall = new List<int>(value);
                this.validIntervall.Sort();
                this.lastValidIntervallIndex = 0;
                this.numericUpDown_qTime.Value = this.validIntervall[0];
            }
        }
        public void SetValidReduktionList()
        {
            List<int> reductionList = new List<int>(Enumerable.Range(1, 96));
            // Keeps the divisors of 96 so that each step divides a day evenly. Removing 3 and 6
            // leaves 1, 2, 4, 8, 12, 16, 24, 32, 48 and 96 steps, which is 15 minutes up to 24
            // hours.
            reductionList.RemoveAll(delegate (int x) { return 96 % x != 0; });
            reductionList.Remove(3);
            reductionList.Remove(6);

            this.ValidIntervalList = reductionList;
        }
    }
}
