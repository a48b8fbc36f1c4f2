/*
 * Shows a read-only tree of master data. Each module gets a node, with one node per channel under
 * it, and each channel holds its limit values per standard alarm type and its graph-axis settings.
 * Module and channel ID strings serve as node keys, so Nodes[key] finds the node just added and
 * the code can descend into it. The tree is filled once in the constructor and then fully
 * expanded; the static ShowDialog builds the form and shows it modally.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Form_Stammdatendialog : Form
    {
        private System.ComponentModel.IContainer components;
        private TreeView treeView_Stammdaten;

        private Button button_cancel;

        public Form_Stammdatendialog(List<Class_Modul> Stammdatenmodule)
        {
            InitializeComponent();
            foreach (Class_Modul m in Stammdatenmodule)
            {
                treeView_Stammdaten.Nodes.Add(m.ID.ToString(), m.Bezeichnung);
                foreach (Class_Messkanal k in m.Nodes)
                {
                    treeView_Stammdaten.Nodes[m.ID.ToString()].Nodes.Add(k.ID.ToString(), k.Bezeichnung);
                    TreeNodeCollection tnc = treeView_Stammdaten.Nodes[m.ID.ToString()].Nodes[k.ID.ToString()].Nodes;

                    foreach(AlarmTyp at in AlarmList.StandartAlarmTypeList)
                    {
                        Alarm a = k.alarmList[at];
                        // Fetched again for each alarm type, because tnc was moved down to the
                        // previous type's schedule node.
                        tnc = treeView_Stammdaten.Nodes[m.ID.ToString()].Nodes[k.ID.ToString()].Nodes;
                        // Each alarm type gets its own key, so the tnc[...] lookup below finds
                        // this node and not another type's.
                        tnc.Add("Grenzwerte" + at.ToString(), language.Grenzwerte + " (" + at.ToString() + ")");
                        tnc = tnc["Grenzwerte" + at.ToString()].Nodes;
                        // A NaN limit is shown as not defined instead of as NaN.
                        tnc.Add("Max: " + (double.IsNaN(a.MaxGrenzwert) ? language.Nicht_definiert : a.MaxGrenzwert.ToString()));
                        tnc.Add("Min: " + (double.IsNaN(a.MinGrenzwert) ? language.Nicht_definiert : a.MinGrenzwert.ToString()));
                        tnc.Add(language.Alarmverzoegerung + ": " + a.Verzögerung.ToString() + " " + language.Sekunden);
                        tnc.Add("Alarmzeitplan", language.Alarmzeitplan);
                        tnc = tnc["Alarmzeitplan"].Nodes;
                        // Adds one child node for each line the schedule returns.
                        foreach(string s in a.TimePlan.ToLineString())
                        {
                            tnc.Add(s);
                        };
                    }

                    if (k.Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL && ((Class_Sensoraktormodul)k.Modul).IsAlarmMelder)
                    {
                        tnc.Add(language.Alarmmelder);
                    }

                    // The graph-scale form is built only to read the labels and values it holds
                    // for this channel; it is never displayed.
                    Form_GraphScale f = new Form_GraphScale(k);
                    tnc = treeView_Stammdaten.Nodes[m.ID.ToString()].Nodes[k.ID.ToString()].Nodes;
                    tnc.Add("Ordinatenachse", f.groupBox_GraphScale_Text);
                    tnc = tnc["Ordinatenachse"].Nodes;
                    // Status channels show their off and on texts, while all other units show min,
                    // max and baseline.
                    if (k.Einheit == Class_Messkanal.EINHEIT.Status)
                    {
                        tnc.Add(f.label_TextOff.Text + ": " + f.textBox_TextOff.Text);
                        tnc.Add(f.label_TextOn.Text + ": " + f.textBox_TextOn.Text);
                    }
                    else
                    {
                        tnc.Add(f.label_Min.Text + ": " + f.textBox_Min.Text);
                        tnc.Add(f.label_Max.Text + ": " + f.textBox_Max.Text);
                        tnc.Add(f.checkBox_Baseline.Text + ": " + f.textBox_Baseline.Text);
                    }
                }
            }
            treeView_Stammdaten.ExpandAll();
        }

        public static DialogResult ShowDialog(List<Class_Modul> Stammdatenmodule)
        {
            Form_Stammdatendialog _this = new Form_Stammdatendialog(Stammdatenmodule);
            DialogResult res = _this.ShowDialog();
            return res;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Stammdatendialog));
            this.treeView_Stammdaten = new TreeView();
            this.button_cancel = new Button();
            this.SuspendLayout();
            // 
            // treeView_Stammdaten
            // 
            resources.ApplyResources(this.treeView_Stammdaten, "treeView_Stammdaten");
            this.treeView_Stammdaten.Name = "treeView_Stammdaten";
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // Form_Stammdatendialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.treeView_Stammdaten);
            this.Name = "Form_Stammdatendialog";
            this.ResumeLayout(false);
        }
    }
}
