/*
 * Edits a weekly on/off schedule of 7 day rows by 96 quarter-hour cells, plus a name and a
 * validity range, and writes them into the given WeekTimeTable only when OK is clicked. Dragging
 * on the panel with the left button switches a rectangle of cells on, and with the right button
 * switches it off. The mouse handlers build that change in editPlan from a copy of plan and commit
 * it on release. PlanPaint redraws only cells whose value differs from paintedPlan. The pickers
 * keep the start no later than the end, and the name box blocks OK for empty or already used
 * names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_WeekTimeTable : Form
    {
        readonly WeekTimeTable weekTimeTable;
        /// <summary>
        /// Layout is in pixels: day row d spans y 33+40d to 63+40d, and cell t starts at x 78+6t.
        /// Four cells make an hour, so 96 cells cover 24 hours in 576 px.
        /// </summary>
        const int LEFT = 78;
        const int TOP = 33;
        const int WIDTH = 6;
        const int HEIGHT = 30;
        const int MARGIN = 10;
        Point mouseDown = Point.Empty;

        /// <summary>
        /// paintedPlan records what is currently on screen, plan is the committed schedule, and
        /// editPlan is the schedule including the drag in progress. Each is indexed [day 0–6, cell
        /// 0–95].
        /// </summary>
        readonly Global.Tribool[,] paintedPlan = new Global.Tribool[7, 96];
        bool[,] plan = new bool[7, 96];
        bool[,] editPlan = new bool[7, 96];
        readonly System.Collections.Generic.List<string> usedNames;

        public Form_WeekTimeTable(WeekTimeTable Wochenzeitplan, List<string> UsedNames, bool Edit)
        {
            InitializeComponent();
            weekTimeTable = Wochenzeitplan;
            // plan is never changed in place, only replaced by clones, so the array read here is
            // not altered before OK assigns plan back.
            plan = Wochenzeitplan.Plan;
            this.usedNames = UsedNames;
            textBox_Bezeichnung.Text = Wochenzeitplan.Bezeichnung;
            FromDate = Wochenzeitplan.validFrom.ToLocalTime();
            ToDate = Wochenzeitplan.validTo.ToLocalTime();
            button_Delete.Visible = Edit;
        }

        private void Panel_Week_Paint(object sender, PaintEventArgs e)
        {
            // Hour labels appear every two hours above the grid, and again at y 303, the bottom of
            // the last row (33 + 6×40 + 30). Hour h is centred at x 78 + 24h.
            for (int i = 0; i <= 24; i += 2)
            {
                SizeF sz = e.Graphics.MeasureString(i.ToString(), SystemFonts.DefaultFont);
                e.Graphics.DrawString(i.ToString(), SystemFonts.DefaultFont,
                    Brushes.Black,
                    LEFT + i * 4 * WIDTH - sz.Width / 2,
                    TOP - sz.Height);
                e.Graphics.DrawString(i.ToString(), SystemFonts.DefaultFont,
                    Brushes.Black,
                    LEFT + i * 4 * WIDTH - sz.Width / 2,
                    303);
            }
            // The system erased the panel, so every cell has to be drawn again.
            Array.Clear(paintedPlan, 0, paintedPlan.Length);
            PlanPaint(e.Graphics, plan);
        }

        private void PlanPaint(Graphics graphics, bool[,] Plan)
        {
            for (int day = 0; day < 7; day++)
            {
                graphics.DrawRectangle(Pens.Gray, LEFT, TOP + day * (HEIGHT + MARGIN), 96 * WIDTH, HEIGHT);
                for (int time = 0; time < 96; time++)
                {
                    if (paintedPlan[day, time] != Plan[day, time])
                    {
                        graphics.FillRectangle(Plan[day, time] ? Brushes.Blue : Brushes.Beige, LEFT + time * WIDTH, TOP + day * (HEIGHT + MARGIN) + 1, 6, HEIGHT - 1);
                        // The tick rises from the row bottom: full height on whole hours, 15 px on
                        // half hours, and 7 px on the other quarters.
                        graphics.DrawLine(Pens.Gray, LEFT + time * WIDTH, TOP + day * (HEIGHT + MARGIN) + HEIGHT, LEFT + time * WIDTH, TOP + day * (HEIGHT + MARGIN) + HEIGHT - (time % 4 == 0 ? HEIGHT : (time % 2 == 0 ? 15 : 7)));
                        paintedPlan[day, time] = Plan[day, time];
                    }
                }
            }
        }

        private void Panel_Week_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = e.Location;
            // If the button is released without a move, MouseUp commits this unchanged copy.
            editPlan = (bool[,])this.plan.Clone();
        }

        private void Panel_Week_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = Point.Empty;
            this.plan = (bool[,])this.editPlan.Clone();
        }

        private void Panel_Week_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown == Point.Empty)
            {
                return;
            }
            // Rebuilding editPlan on every move makes it reflect only the rectangle from the press
            // point to the current pointer, not the path taken. With neither left nor right held,
            // the plain copy stays.
            editPlan = (bool[,])this.plan.Clone();
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
            {
                return;
            }
            for (int day = 0; day < 7; day++)
            {
                // A row or cell counts when the press is not past its far edge and the pointer has
                // reached its near edge, so the selection grows only down and right. Example:
                // press (80,40), pointer (100,80). Rows 0 and 1 qualify, and row 2 starts at y
                // 113. Cells with 78+6t ≤ 100 are t = 0 to 3.
                if (mouseDown.Y <= TOP + day * (HEIGHT + MARGIN) + HEIGHT)
                {
                    if (e.Location.Y >= TOP + day * (HEIGHT + MARGIN))
                    {
                        for (int time = 0; time < 96; time++)
                        {
                            if (mouseDown.X < LEFT + time * WIDTH + WIDTH)
                            {
                                if (e.Location.X >= LEFT + time * WIDTH)
                                {
                                    editPlan[day, time] = e.Button == MouseButtons.Left ? true : false;
                                }
                            }
                        }
                    }
                }
            }
            PlanPaint(panel_Week.CreateGraphics(), editPlan);
        }

        /// <summary>
        /// The setters detach the four handlers while writing the pickers, so those writes do not
        /// re-enter the Von/Bis handlers, then reattach them so each stays attached once.
        /// </summary>
        private void DatetimePicker_ValueChanged(bool value)
        {
            if (value)
            {
                dateTimePicker_VonDate.ValueChanged += new EventHandler(DateTimePicker_Von_ValueChanged);
                dateTimePicker_VonTime.ValueChanged += new EventHandler(DateTimePicker_Von_ValueChanged);
                dateTimePicker_BisDate.ValueChanged += new EventHandler(DateTimePicker_Bis_ValueChanged);
                dateTimePicker_BisTime.ValueChanged += new EventHandler(DateTimePicker_Bis_ValueChanged);
            }
            else
            {
                dateTimePicker_VonDate.ValueChanged -= new EventHandler(DateTimePicker_Von_ValueChanged);
                dateTimePicker_VonTime.ValueChanged -= new EventHandler(DateTimePicker_Von_ValueChanged);
                dateTimePicker_BisDate.ValueChanged -= new EventHandler(DateTimePicker_Bis_ValueChanged);
                dateTimePicker_BisTime.ValueChanged -= new EventHandler(DateTimePicker_Bis_ValueChanged);
            }
        }

        /// <summary>
        /// Moving the start past the end drags the end along; the Bis handler instead pulls the
        /// start back.
        /// </summary>
        private void DateTimePicker_Von_ValueChanged(object sender, EventArgs e)
        {
            if (FromDate > ToDate)
            {
                ToDate = FromDate;
            }
        }

        private void DateTimePicker_Bis_ValueChanged(object sender, EventArgs e)
        {
            if (FromDate > ToDate)
            {
                FromDate = ToDate;
            }
        }
        /// <summary>
        /// The date comes from one picker and the time of day from the other.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return dateTimePicker_VonDate.Value.Date + dateTimePicker_VonTime.Value.TimeOfDay;
            }
            set
            {
                DatetimePicker_ValueChanged(false);
                dateTimePicker_VonDate.Value = value.Date;
                dateTimePicker_VonTime.Value = value;
                DatetimePicker_ValueChanged(true);
            }
        }

        public DateTime ToDate
        {
            get
            {
                return dateTimePicker_BisDate.Value.Date + dateTimePicker_BisTime.Value.TimeOfDay;
            }
            set
            {
                DatetimePicker_ValueChanged(false);
                dateTimePicker_BisDate.Value = value.Date;
                dateTimePicker_BisTime.Value = value;
                DatetimePicker_ValueChanged(true);
            }
        }

        /// <summary>
        /// The form works in local time while the WeekTimeTable holds UTC, matching the ToLocalTime
        /// calls in the constructor.
        /// </summary>
        private void Button_Ok_Click(object sender, EventArgs e)
        {
            weekTimeTable.Bezeichnung = textBox_Bezeichnung.Text;
            weekTimeTable.validFrom = FromDate.ToUniversalTime();
            weekTimeTable.validTo = ToDate.ToUniversalTime();
            weekTimeTable.Plan = plan;
        }

        private void Button_Cancel_Click(object sender, EventArgs e)
        {
        }

        private void TextBox_Bezeichnung_TextChanged(object sender, EventArgs e)
        {
            if (usedNames == null)
                return;

            // A null usedNames skips this check and leaves OK as it was.
            button_Ok.Enabled = !usedNames.Contains(textBox_Bezeichnung.Text) && textBox_Bezeichnung.Text != string.Empty;
            textBox_Bezeichnung.BackColor = button_Ok.Enabled ? SystemColors.Window : Color.Red;
        }
    }
}
