/*
 * Lets the user pick which measurement channels to display, with one check box for each entry of
 * the name-to-unit dictionary passed to the constructor. It can also ask for a time window and a
 * master channel. Once the checked channels span four distinct units, every unchecked box is
 * disabled. A channel box can be paired with a radio button, which is enabled only while its box
 * is checked. After the dialog closes, the caller reads Selected (filled on OK, emptied on
 * Cancel), Zeitfenster and MasterChannel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Seldarel.AlnoNex.Class_Messkanal;
namespace Seldarel.AlnoNex
{
    public class Form_SelectDisplayChannel : Form
    {
        private IContainer components;
        private Button button_OK;
        private Button button_Cancel;
        private Label label_Zeitfenster;
        private ComboBox comboBox_Zeitfenster;
        private Label label_ZeitfensterEinheit;
        private Label label_MasterChannel;
        private Panel panel;
        /// <summary>
        /// Channel names in panel order; filled by OK, cleared by Cancel, and empty until one of
        /// them is clicked.
        /// </summary>
        public List<string> Selected = new List<string>();
        /// <summary>
        /// Starts at 0 and changes only when a combo box index is selected.
        /// </summary>
        public int Zeitfenster;

        /// <summary>
        /// Pairs each channel box with its master radio button; stays empty when master selection
        /// is not shown, which makes MasterChannel return an empty string.
        /// </summary>
        private readonly Dictionary<CheckBox, RadioButton> MasterChannelDictionary = new Dictionary<CheckBox, RadioButton>();
        public Form_SelectDisplayChannel(Dictionary<string, EINHEIT> kanaltypen, bool showZeitfenster = false, bool showSelectMasterChannel = false)
        {
            InitializeComponent();

            if (showZeitfenster)
            {
                label_Zeitfenster.Visible = label_ZeitfensterEinheit.Visible = comboBox_Zeitfenster.Visible = true;
                // The change handler is already wired in InitializeComponent, so selecting index 1
                // sets Zeitfenster to 5 right away.
                comboBox_Zeitfenster.SelectedIndex = 1;
            }
            label_MasterChannel.Visible = showSelectMasterChannel;
            if (!showZeitfenster && !showSelectMasterChannel)
            {
                // With neither option row visible, the panel takes over the 50 pixels those rows
                // would use.
                panel.Top -= 50;
                panel.Height += 50;
            }

            int i = 0;
            foreach (KeyValuePair<string, EINHEIT> DigiItem in kanaltypen)
            {
                // Rows are 25 pixels apart; the unit is kept in Tag for the four-unit limit in
                // CheckBox_Kanal_CheckedChanged.
                CheckBox ch = new CheckBox() { Text = DigiItem.Key, Tag = DigiItem.Value, Left = 0, Top = i * 25, AutoSize = false, Width = 230, Height = 19 };
                ch.CheckedChanged += CheckBox_Kanal_CheckedChanged;
                panel.Controls.Add(ch);
                if (showSelectMasterChannel)
                {
                    // Starts disabled until its channel is checked. Tag records whether a click
                    // already selected it, so a second click can deselect it. All radios share the
                    // panel, so checking one unchecks the others.
                    RadioButton rb = new RadioButton() { Left = 235, Top = i * 25, AutoSize = false, Width = 15, Height = 19, Enabled = false, Tag = false };
                    rb.Click += RadioButton_MasterChannel_Click;
                    rb.CheckedChanged += RadioButton_MasterChannel_CheckedChanged;
                    panel.Controls.Add(rb);
                    MasterChannelDictionary.Add(ch, rb);
                }
                i++;
                // Height grows by 25 for each of the first 19 rows only. For example, 3 rows
                // without options give 120 + 75 = 195. From the 20th row on, the height stays at
                // the 19-row value, 595 or 645.
                if (i < 20)
                {
                    Height = (showZeitfenster || showSelectMasterChannel ? 170 : 120) + (i) * 25;
                }
            }
        }

        /// <summary>
        /// Text of the first channel whose radio button is checked, or an empty string when none
        /// is.
        /// </summary>
        public string MasterChannel
        {
            get
            {
                foreach (CheckBox ch in MasterChannelDictionary.Keys)
                {
                    if (MasterChannelDictionary[ch].Checked)
                    {
                        return ch.Text;
                    }
                }
                return "";
            }
        }

        private void RadioButton_MasterChannel_CheckedChanged(object sender, EventArgs e)
        {
            // Any uncheck resets the toggle flag, whether it comes from a click, from another
            // radio being selected or from the channel box being cleared.
            if (!((RadioButton)sender).Checked)
            {
                ((RadioButton)sender).Tag = false;
            }
        }

        private void RadioButton_MasterChannel_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Only a radio already selected by an earlier click (Tag true) is deselected.
            // Otherwise the click selects it and sets the flag, so repeated clicks toggle it.
            if (rb.Checked && (bool)rb.Tag)
            {
                rb.Checked = false;
            }
            else
            {
                rb.Checked = true;
                rb.Tag = true;
            }
        }

        private void CheckBox_Kanal_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Holding only Control while toggling a box copies its new state to every channel box.
            if (ModifierKeys == Keys.Control)
            {
                foreach (Control c in panel.Controls)
                {
                    if (c.GetType() == typeof(CheckBox))
                    {
                        ((CheckBox)c).Checked = cb.Checked;
                    }
                }
            }

            if (MasterChannelDictionary.ContainsKey(cb))
            {
                RadioButton masterRB = MasterChannelDictionary[cb];
                if (!cb.Checked)
                {
                    // Clearing a channel also clears and disables its master radio, so
                    // MasterChannel can only name a checked channel.
                    masterRB.Checked = false;
                }
                masterRB.Enabled = cb.Checked;
            }

            // Collects the distinct units of all checked channels.
            List<EINHEIT> list = new List<EINHEIT>();
            foreach (Control c in panel.Controls)
            {
                if (c.GetType() == typeof(CheckBox))
                {
                    CheckBox ch = (CheckBox)c;
                    // All boxes are re-enabled first, so the lock below is recomputed on every
                    // change.
                    ch.Enabled = true;
                    if (ch.Checked && !list.Contains((EINHEIT)ch.Tag))
                    {
                        list.Add((EINHEIT)ch.Tag);
                    }
                }
            }

            // With exactly four distinct units checked, every unchecked box is disabled, even one
            // whose unit is already among the four. Unchecking any box re-enables them all on the
            // next pass.
            if (list.Count == 4)
            {
                foreach (Control c in panel.Controls)
                {
                    if (c.GetType() == typeof(CheckBox))
                    {
                        CheckBox ch = (CheckBox)c;
                        if (!ch.Checked)
                        {
                            ch.Enabled = false;
                        }
                    }
                }
            }
        }

        private void Button_OK_Click(object sender, EventArgs e)
        {
            Selected.Clear();
            foreach (Control c in panel.Controls)
            {
                if (c.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = (CheckBox)c;
                    if (cb.Checked)
                    {
                        Selected.Add(cb.Text);
                    }
                }
            }
        }

        private void Button_Cancel_Click(object sender, EventArgs e)
        {
            Selected.Clear();
        }

        private void ComboBox_Zeitfenster_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Combo box indexes 0 to 4 map to 0, 5, 15, 30 and 60; any other index throws.
            int[] f = new int[] { 0, 5, 15, 30, 60 };
            Zeitfenster = f[comboBox_Zeitfenster.SelectedIndex];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_SelectDisplayChannel));
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.label_Zeitfenster = new Label();
            this.comboBox_Zeitfenster = new ComboBox();
            this.label_ZeitfensterEinheit = new Label();
            this.label_MasterChannel = new Label();
            this.panel = new Panel();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.Button_OK_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.Button_Cancel_Click);
            // 
            // label_Zeitfenster
            // 
            resources.ApplyResources(this.label_Zeitfenster, "label_Zeitfenster");
            this.label_Zeitfenster.Name = "label_Zeitfenster";
            // 
            // comboBox_Zeitfenster
            // 
            resources.ApplyResources(this.comboBox_Zeitfenster, "comboBox_Zeitfenster");
            this.comboBox_Zeitfenster.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Zeitfenster.FormattingEnabled = true;
            this.comboBox_Zeitfenster.Items.AddRange(new object[] {
                resources.GetString("comboBox_Zeitfenster.Items"),
                resources.GetString("comboBox_Zeitfenster.Items1"),
                resources.GetString("comboBox_Zeitfenster.Items2"),
                resources.GetString("comboBox_Zeitfenster.Items3"),
                resources.GetString("comboBox_Zeitfenster.Items4")});
            this.comboBox_Zeitfenster.Name = "comboBox_Zeitfenster";
            this.comboBox_Zeitfenster.SelectedIndexChanged += new EventHandler(this.ComboBox_Zeitfenster_SelectedIndexChanged);
            // 
            // label_ZeitfensterEinheit
            // 
            resources.ApplyResources(this.label_ZeitfensterEinheit, "label_ZeitfensterEinheit");
            this.label_ZeitfensterEinheit.Name = "label_ZeitfensterEinheit";
            // 
            // label_MasterChannel
            // 
            resources.ApplyResources(this.label_MasterChannel, "label_MasterChannel");
            this.label_MasterChannel.Name = "label_MasterChannel";
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";
            // 
            // Form_SelectDisplayChannel
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.label_MasterChannel);
            this.Controls.Add(this.label_ZeitfensterEinheit);
            this.Controls.Add(this.comboBox_Zeitfenster);
            this.Controls.Add(this.label_Zeitfenster);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_SelectDisplayChannel";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
