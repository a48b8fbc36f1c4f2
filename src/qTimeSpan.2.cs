using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Holds one CSV text block together with the file date and the poll object it belongs to.
    /// </summary>
    public class csvInsertData
    {
        public string csvData = "";
        public DateTime fileDate;
        public LvrObj pollobj;

        public csvInsertData(string csvData, DateTime fileDate, LvrObj pollobj)
        {
            this.csvData = csvData;
            this.fileDate = fileDate;
            this.pollobj = pollobj;
        }
    }

    /// <summary>
    /// Picker for an interval counted in quarter hours. Its value is the count of 15-minute steps,
    /// e.g. 5 means 01:15. Only values in validIntervall are accepted; any other value is moved to
    /// a neighbouring valid one.
    /// </summary>
    public class qTimeSpan
    {
        public event EventHandler ValueChanged;
        public event EventHandler CheckedChanged;

        CheckBox checkBox_qTime = new CheckBox();
        TextBox textBox_qTime = new TextBox();
        NumericUpDown numericUpDown_qTime = new NumericUpDown();
        /// <summary>
        /// Default list allows counts 0 to 95. The spinner maximum is 96, so 96 is accepted only
        /// after ValidIntervalList supplies it.
        /// </summary>
        List<int> validIntervall = new List<int>(Enumerable.Range(0, 96));  //0 bis 24 Stunden

        /// <summary>
        /// Index in validIntervall of the last accepted value. Snapping moves from this index, not
        /// from the rejected value.
        /// </summary>
        int lastValidIntervallIndex;

        public qTimeSpan(Control Parent, int X, int Y, string Name, bool ShowCheckBox = true)
        {

            #region Control erstellen und anzeigen...
            checkBox_qTime.Name = "checkBox_qTime_" + Name;
            checkBox_qTime.UseVisualStyleBackColor = true;
            checkBox_qTime.AutoSize = true;
            checkBox_qTime.Left = X;
            checkBox_qTime.Top = Y + 3;
            checkBox_qTime.Visible = ShowCheckBox;
            Parent.Controls.Add(checkBox_qTime);
            checkBox_qTime.CheckedChanged += checkBox_qTime_CheckedChanged;
            // With the check box hidden, the other controls move left by 15 so the text box starts
            // at X.
            if (!ShowCheckBox)
                X -= 15;

            textBox_qTime.Name = "textBox_qTime_" + Name;
            textBox_qTime.ReadOnly = true;
            // Matches the spinner start value 1 (one quarter hour). The spinner is set before its
            // handler is attached, so nothing reformats this text at startup.
            textBox_qTime.Text = "00:15";
            textBox_qTime.Left = X + 15;
            textBox_qTime.Top = Y;
            textBox_qTime.Width = 38;
            textBox_qTime.Height = 20;
            Parent.Controls.Add(textBox_qTime);

            numericUpDown_qTime.Maximum = 96;
            numericUpDown_qTime.Minimum = 0;
            numericUpDown_qTime.Name = "numericUpDown_qTime_" + Name;
            numericUpDown_qTime.Value = 1;
            numericUpDown_qTime.Left = X + 52;
            numericUpDown_qTime.Top = Y;
            numericUpDown_qTime.Width = 18;
            numericUpDown_qTime.Height = 20;
            Parent.Controls.Add(numericUpDown_qTime);
            numericUpDown_qTime.ValueChanged += numericUpDown_qTime_ValueChanged;
            #endregion
        }

        private void checkBox_qTime_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(sender, e);
        }

        /// <summary>
        /// Setting numericUpDown_qTime.Value inside this handler raises ValueChanged again. The
        /// text, the index and the outer event are updated only on that second, valid pass.
        /// </summary>
        private void numericUpDown_qTime_ValueChanged(object sender, EventArgs e)
        {
            //Give the value to the next valid intervall...
            if (!validIntervall.Contains((int)numericUpDown_qTime.Value))
            {
                // Steps one entry up or down from the last valid index, not to the nearest value.
                // With list {1,2,4,8} and 4 accepted, a step to 5 gives 8 and a step to 3 gives 2.
                if ((int)numericUpDown_qTime.Value > validIntervall[lastValidIntervallIndex])
                {
                    // At the end of the list the value stays on the last valid entry.
                    if (validIntervall.Count > lastValidIntervallIndex + 1)
                        numericUpDown_qTime.Value = validIntervall[lastValidIntervallIndex + 1];
                    else
                        numericUpDown_qTime.Value = validIntervall[lastValidIntervallIndex];
                }
                else
                {
                    if (lastValidIntervallIndex > 0)
                        numericUpDown_qTime.Value = validIntervall[lastValidIntervallIndex - 1];
                    else
                        numericUpDown_qTime.Value = validIntervall[0];
                }
                // Returning here keeps a rejected value out of the text box and out of
                // lastValidIntervallIndex.
                return;
            }

            // Hours are count/4 and minutes are (count%4)*15, e.g. 7 gives 01:45 and 96 gives
            // 24:00.
            textBox_qTime.Text = String.Format("{0:00}:{1:00}", (int)(numericUpDown_qTime.Value / 4), (int)(numericUpDown_qTime.Value % 4) * 15);

            //Nur die im Qtime eingestelltem Zeiten sind gültig, z.B. bei 20 Min pro Qtime kann 0, 5, 10, 15preview, 15next, 20 eingestellt werden.
            lastValidIntervallIndex = validIntervall.IndexOf((int)numericUpDown_qTime.Value);
            if (ValueChanged != null)   //Wenn der übergeordneten Form das Änderungsevent will, dann feuern
                ValueChanged(sender, e);
        }

        public bool Checked
        {
            get { return checkBox_qTime.Checked; }
            set { checkBox_qTime.Checked = value; }
        }


        public TimeSpan TimeSpanIntervall
        {
            get { return new TimeSpan(0, qTimeIntervall * 15, 0); ; }
            // Truncates to whole quarter hours, e.g. 50 minutes gives 3 (00:45). Whatever remains
            // is still checked against the valid list by the setter.
            set { qTimeIntervall = ((int)value.TotalMinutes) / 15; }
        }

        public int qTimeIntervall
        {
            get
            {
                //1 -> 15 Min,  2-> 30 Min, 3-> 45 Min, 4 -> 60 Min, 5-> 75 Min,...
                return (int)numericUpDown_qTime.Value;
            }
            set
            {
                // Values outside 0..96 are ignored without an error, and the old value stays.
                if (value < 0 || value > 96)
                    return;

                // A value missing from the list is set to the nearest allowed step.
                int requested = value;
                if (!validIntervall.Contains(requested))
                    value = validIntervall.OrderBy(v => Math.Abs(v - requested)).First();

                numericUpDown_qTime.Value = value;

                //Mit dem Wert muß man aufpassen. Es sind nicht alle Sägezahne, sondern nur zB min 15 Minuten zugelässig.
                //z.B bei Dämmen wird es in 3 Stunden einteilug benötigt.
            }
        }

        /// <summary>
        /// Sets the list of valid q-Time intervalls in count of 15 Minutes. Maximum Value is 24 Hour = 96.
        /// </summary>
        public List<int> ValidIntervalList
        {
            set
            {
                // An empty list is ignored so the indexing below always has an element.
                if (value.Count == 0)
                    return;

                // The list is copied and sorted because the neighbour-stepping logic needs
                // ascending order. The caller's list is left as it was.
                validIntervall = new List<int>(value);
                validIntervall.Sort();
                // Reset before setting Value so that any snapping already works on the new list.
                lastValidIntervallIndex = 0;
                // NumericUpDown raises ValueChanged only when the value actually changes. If the
                // spinner already shows this value, the text and the event are not refreshed.
                numericUpDown_qTime.Value = validIntervall[0];
            }
        }

        /// <summary>
        /// Sets the valid intervall list to a list of all possible splitting values.
        /// So all values (in counts of 15 minutes) that divide 24 hours without remainder,
        /// except 0:45 and 1:30.
        /// </summary>
        public void SetValidReduktionList()
        {
            List<int> intervallList = new List<int>(Enumerable.Range(1, 96));
            // Keeps the divisors of 96: 1,2,3,4,6,8,12,16,24,32,48,96.
            intervallList.RemoveAll(x => 96 % x != 0);      //We only want reduktion values with reminder = 0
            intervallList.Remove(3);    //0:45
            intervallList.Remove(6);    //1:30

            // Result is 1,2,4,8,12,16,24,32,48,96, that is 15 min up to 24 h.
            ValidIntervalList = intervallList;
        }

    }
}
