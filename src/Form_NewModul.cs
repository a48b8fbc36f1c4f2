/*
 * Code behind for the dialog that creates or reconfigures a module: the user enters a name and
 * serial number, picks or saves a channel template (ModulPattern) and, for mixed-signal and
 * sensor/actor modules, chooses channel functions, archiving and archive send times. The two
 * ShowAddNew overloads and ShowConfig each prepare the shared mModulPattern and the controls, call
 * SetGUI, run ShowDialog and then read the results back. Control changes go through
 * BerechneAnwendungskonfiguration, which rebuilds the configuration words from the controls, may
 * rebuild the channel set, re-selects the matching template and ends in CheckOK. CheckOK validates
 * name, ID and grid values and enables OK. The actualize flag is set while code fills controls, so
 * the change events this raises do not write back into the pattern. Temperature units are shown in
 * Fahrenheit when Global.Fahrenheit is set and are switched back to Celsius before a pattern is
 * handed to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Über diesen Dialog wird der Nutzer zur Konfiguration eines Moduls aufgefordert.
    /// </summary>
    public partial class Form_NewModul : Form
    {
        /// <summary>
        /// Registry key for the dialog width; written on every resize and read back in the
        /// constructor.
        /// </summary>
        private const string LAST_SELECTED_FORM_NEWMODUL_WIDTH = "LAST_SELECTED_FORM_NEWMODUL_WIDTH";
        /// <summary>
        /// Registry key for the auto-shift check box state, stored as "True"/"False" text and
        /// parsed with bool.TryParse.
        /// </summary>
        private const string LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFT = "LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFT";
        /// <summary>
        /// Registry key for the auto-shift minutes, stored as decimal text and parsed with
        /// int.TryParse in the constructor.
        /// </summary>
        private const string LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFTVALUE = "LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFTVALUE";
        /// <summary>
        /// Project/site path given to ShowAddNew; used for the Zusatzinfo preview and checked for
        /// the "-Inbetriebnahme-" marker.
        /// </summary>
        private string modulPath = "";
        private string zusatzInfo = "";
        /// <summary>
        /// True while code fills controls from mModulPattern. Change handlers and
        /// BerechneAnwendungskonfiguration return early while it is set, so programmatic updates
        /// are not treated as user edits and BerechneAnwendungskonfiguration cannot re-enter itself
        /// through SetGUI.
        /// </summary>
        private bool actualize = false;
        /// <summary>
        /// Hardware configuration word handed in by the hardware ShowAddNew overload; it stays
        /// 65535 otherwise and is used when the serial-number handler builds a new pattern.
        /// </summary>
        private ushort HardwareKonfiguration = 65535;
        /// <summary>
        /// Set when the module type is ZÄHLERMODUL or bit 15 (32768) of the hardware configuration
        /// is set; it enables the archiving controls and the info transfer check boxes in SetGUI.
        /// </summary>
        private bool isLogger = false;

        /// <summary>
        /// Template store for the site's project; the dialog calls Get, Add, Remove and
        /// PatternNameList on it.
        /// </summary>
        private readonly ModulPatternList mModulPatternList;
        /// <summary>
        /// The pattern being edited. Grid, check box and picker handlers write into it, and the
        /// ShowAddNew methods return it. It is replaced when a template is picked, when the serial
        /// number changes module type, and by each entry point.
        /// </summary>
        private ModulPattern mModulPattern;

        /// <summary>
        /// Site the module belongs to; used for the name clash check, name suggestions and
        /// automatic send times.
        /// </summary>
        private readonly Class_Standort Standort;
        /// <summary>
        /// Module being configured; set only by ShowConfig. It is skipped in the name clash check,
        /// and while it is set AutoSetSendezeiten does nothing.
        /// </summary>
        private Class_Modul Modul;
        /// <summary>
        /// When true, function check boxes and DE radio buttons are disabled and
        /// BerechneAnwendungskonfiguration does not rebuild the channel set. It is set for
        /// SENSORAKTORMODUL and always by ShowConfig.
        /// </summary>
        private bool Locked = false;
        /// <summary>
        /// One-shot flag: the next ComboBox_Vorlage_SelectedIndexChanged clears it and returns, so
        /// a template selected from code to match the current settings is not loaded again over the
        /// user's edits.
        /// </summary>
        private bool prevent_comboBox_Vorlage_SelectedIndexChanged;
        /// <summary>
        /// One-shot flag: the next MaskedtextBox_Seriennummer_TextChanged clears it and returns
        /// without validating or rebuilding the pattern.
        /// </summary>
        private bool reject_maskedtextBox_Seriennummer_TextChanged_event = false;

        /// <summary>
        /// Static, so it outlives a single dialog. It holds the last typed name without trailing
        /// spaces and is the base for NextSuggestedModuleName in the next dialog.
        /// </summary>
        private static string lastModuleName = "";

        /// <summary>
        /// Erstellt eine neuen Dialog.
        /// </summary>
        /// <param name="Standort">Der Standort, innerhalb dessen das Modul eingebunden werden soll.</param>
        public Form_NewModul(Class_Standort Standort)
        {
            // Must come first, because the lines below fill grid columns that InitializeComponent
            // creates.
            InitializeComponent();

            this.Standort = Standort;

            // Templates are loaded per project, not per site.
            mModulPatternList = new ModulPatternList(Standort.Projekt);

            // Module names are limited to 50 characters.
            textBox_Bezeichnung.MaxLength = 50;

            // The unit column lists every EINHEIT except NichtVorhanden as display text.
            // MShowPattern sets cell values with the same Einheit_ToString, so the cell value and
            // the item text match.
            foreach (Class_Messkanal.EINHEIT einheit in Enum.GetValues(typeof(Class_Messkanal.EINHEIT)))
            {
                if (einheit != Class_Messkanal.EINHEIT.NichtVorhanden)
                    ((DataGridViewComboBoxColumn)dataGridView_Template.Columns["Column_Template_Einheit"]).Items.Add(Class_Messkanal.Einheit_ToString(einheit));
            }
            // Analog mode items use Analogmodi2String, the same conversion MShowPattern uses for
            // cell values.
            foreach (Class_Analogmodul.ANALOGMODI analogmodi in Enum.GetValues(typeof(Class_Analogmodul.ANALOGMODI)))
            {
                ((DataGridViewComboBoxColumn)dataGridView_Template.Columns["Column_Template_Analogmodus"]).Items.Add(Class_Analogmodul.Analogmodi2String(analogmodi));
            }

            // Restores the width saved by Form_NewModul_Resize; a missing or non-numeric option
            // keeps the designer width.
            if (int.TryParse(Global.RegistryGetOption(LAST_SELECTED_FORM_NEWMODUL_WIDTH), out int width))
            {
                this.Width = width;
            }

            // If this changes the check state, CheckBox_ArchivSendenAutoShift_CheckedChanged runs.
            // It stores the state again and, when checked, calls AutoSetSendezeiten, which works
            // here because Standort is already set and Modul is still null.
            if (bool.TryParse(Global.RegistryGetOption(LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFT), out bool autoShift))
            {
                checkBox_ArchivSendenAutoShift.Checked = autoShift;
            }

            // The stored value came from this control, so it normally lies in its designer range 2
            // to 60. A value outside that range would make the NumericUpDown Value setter throw.
            if (int.TryParse(Global.RegistryGetOption(LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFTVALUE), out int autoShiftValue))
            {
                numericUpDown_ArchivSendenAutoShift.Value = autoShiftValue;
            }
        }

        /// <summary>
        /// Check für "Zusatzinfo übertragen" wurde geändert.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void CheckBox_Zusatzinfo_CheckedChanged(object sender, EventArgs e)
        {
            // ShowZusatzinfo does nothing when the box is unchecked, so unchecking leaves the last
            // preview text in place.
            ShowZusatzinfo();
        }

        /// <summary>
        /// Check für "Benutzerinfo übertragen" wurde geändert.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void CheckBox_Benutzerinfo_CheckedChanged(object sender, EventArgs e)
        {
            // User text can be edited only while its transfer box is checked.
            textBox_Benutzerinfo.Enabled = checkBox_Benutzerinfo.Checked;
        }

        /// <summary>
        /// Der Benutzer hat die Eingaben bestätigt.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void Button_OK_Click(object sender, EventArgs e)
        {
            // The designer gives button_OK DialogResult.OK, so ShowDialog returns OK after this
            // Close.
            Close();
        }

        /// <summary>
        /// Die Baseline ist geändert worden.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void TextBox_Baseline_TextChanged(object sender, EventArgs e)
        {
            // Validation runs before the actualize test, so it also happens during programmatic
            // filling; only enabling the save button is skipped then.
            CheckOK();
            if (actualize) return;
            button_VorlageSpeichern.Enabled = true;
        }

        /// <summary>
        /// Der Max-Wert ist geändert worden.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void TextBox_Max_TextChanged(object sender, EventArgs e)
        {
            // Same pattern as the baseline handler: always validate, and mark the template as
            // changed only for user edits.
            CheckOK();
            if (actualize) return;
            button_VorlageSpeichern.Enabled = true;
        }

        /// <summary>
        /// Der Text für aus ist geändert worden.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void TextBox_TextOff_TextChanged(object sender, EventArgs e)
        {
            // On/off texts need no validation; only user edits enable template saving.
            if (actualize) return;
            button_VorlageSpeichern.Enabled = true;
        }

        /// <summary>
        /// Der Min-Wert ist geändert worden.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void TextBox_Min_TextChanged(object sender, EventArgs e)
        {
            // Same pattern as the baseline and max handlers.
            CheckOK();
            if (actualize) return;
            button_VorlageSpeichern.Enabled = true;
        }

        /// <summary>
        /// Der Text für an ist geändert worden.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void TextBox_TextOn_TextChanged(object sender, EventArgs e)
        {
            // Same as the off-text handler.
            if (actualize) return;
            button_VorlageSpeichern.Enabled = true;
        }

        /// <summary>
        /// Benutzer hat eine andere Vorlage ausgewählt.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void ComboBox_Vorlage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Consume the suppression set by BerechneAnwendungskonfiguration, which selects the
            // template matching the current settings and must not reload it.
            if (prevent_comboBox_Vorlage_SelectedIndexChanged)
            {
                prevent_comboBox_Vorlage_SelectedIndexChanged = false;
                return;
            }

            // When nothing or an unknown name is selected, Get's result is null. mModulPattern
            // then stays unchanged, but the GUI is still redrawn.
            ModulPattern modulPattern = mModulPatternList.Get(comboBox_Vorlage.Text);
            if (modulPattern != null)
            {
                // Name and serial are read from the current pattern before the clone replaces it.
                // Picking a template therefore changes the channel settings but keeps the module's
                // own name and serial number.
                string bezeichnung = mModulPattern.Bezeichnung;
                uint seriennummer = mModulPattern.Seriennummer;
                mModulPattern = modulPattern.Clone();
                mModulPattern.Bezeichnung = bezeichnung;
                // The clone's template module is attached to this dialog's site.
                mModulPattern.VorlageModul.Standort = Standort;
                mModulPattern.Seriennummer = seriennummer;
                // Remembers the choice per hardware configuration under "Selected Templates";
                // SetLastSelectedTemplate reads it back.
                Global.RegistrySetOption(new string[] { "Selected Templates", mModulPattern.Hardwarekonfiguration.ToString() }, comboBox_Vorlage.Text);
            }

            SetGUI();

            // Deleting needs a loaded template; saving is offered only when no template was
            // loaded.
            button_Vorlage_Loeschen.Enabled = modulPattern != null;
            button_VorlageSpeichern.Enabled = !button_Vorlage_Loeschen.Enabled;
        }

        /// <summary>
        /// Zeigt das aktuelle Pattern an.
        /// </summary>
        private void MShowPattern()
        {
            // Keeps CellValueChanged and the spontaneous-report handlers from writing back while
            // the grid and controls are filled from mModulPattern.
            actualize = true;

            // Rows are rebuilt each time, so edited values live in mModulPattern, not in the grid.
            dataGridView_Template.Rows.Clear();

            foreach (Class_Messkanal mk in mModulPattern.Messkanäle)
            {
                // One row per channel, in Messkanäle order. The values fill the first nine columns
                // by position: name, min, baseline, max, off/on texts, the "Edit" button, scale
                // factor and offset. Limits are shown through SkalierterWert, while
                // CellValueChanged stores typed limits through ConvertToCelsiusIfTemperature.
                dataGridView_Template.Rows.Add(mk.Bezeichnung, mk.SkalierterWert(mk.graphScale.MinYValue), mk.SkalierterWert(mk.graphScale.BaseYLine), mk.SkalierterWert(mk.graphScale.MaxYValue), mk.graphScale.TextOff, mk.graphScale.TextOn, "Edit", mk.Skalierung, mk.Offset);

                // On/off texts can be edited only for the two status channels and the digital
                // output, matched by localized name. Other channels get grey, read-only text
                // cells. ReadOnly is derived from the colour, so the two always agree.
                DataGridViewCellStyle readOnlyCellStyle = new DataGridViewCellStyle(dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_TextOff"].Style);
                readOnlyCellStyle.ForeColor = (mk.Bezeichnung == language.Class_TTLNode_Status_1 || mk.Bezeichnung == language.Class_TTLNode_Status_2 || mk.Bezeichnung == language.Class_TTLNode_Digitalausgang) ? SystemColors.WindowText : SystemColors.GrayText;
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_TextOff"].Style = readOnlyCellStyle;
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_TextOn"].Style = readOnlyCellStyle;
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_TextOff"].ReadOnly = readOnlyCellStyle.ForeColor != SystemColors.WindowText;
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_TextOn"].ReadOnly = readOnlyCellStyle.ForeColor != SystemColors.WindowText;
                // Unit and analog mode are set by column name, using the same strings the
                // constructor put into the column items.
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_Einheit"].Value = Class_Messkanal.Einheit_ToString(mk.Einheit);
                // Every row shows the pattern-wide analog mode, not a per-channel value.
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_Analogmodus"].Value = Class_Analogmodul.Analogmodi2String(mModulPattern.Analogmodus);
                // The Edit button tooltip lists the channel's current alarm settings.
                dataGridView_Template.Rows[dataGridView_Template.RowCount - 1].Cells["Column_Template_Gw"].ToolTipText = mk.alarmList.ToString();

            }
            // The analog mode columns in both grids are shown only when bits 1–3 of the hardware
            // configuration (mask 14) equal 4. For example 0x0005 gives 4 and shows them, while
            // 0x0006 gives 6 and hides them.
            dataGridView_Template.Columns["Column_Template_Analogmodus"].Visible = (mModulPattern.Hardwarekonfiguration & 14) == 4;
            dataGridView_TemplateHeader.Columns["Column_TemplateHeader_Analogmodus"].Visible = dataGridView_Template.Columns["Column_Template_Analogmodus"].Visible;

            // Fits the header, all rows and 2 pixels of border, capped at 156 so longer lists
            // scroll vertically. With a 40-pixel header and 22-pixel rows, 5 rows need 152; 6 rows
            // need 174 and are capped at 156.
            int height = 2 + dataGridView_Template.ColumnHeadersHeight + dataGridView_Template.Rows.Count * dataGridView_Template.RowTemplate.Height;
            dataGridView_Template.Height = Math.Min(156, height);

            // The high byte of Sendeintervall is the spontaneous-report value; for example 0x0512
            // gives 5 and checks the box. Zero unchecks it and resets the counter to 1, its
            // minimum.
            if ((mModulPattern.Sendeintervall >> 8) > 0)
            {
                checkBox_DE_spontan.Checked = true;
                numericUpDown_Spontanmeldung.Value = mModulPattern.Sendeintervall >> 8;
            }
            else
            {
                checkBox_DE_spontan.Checked = false;
                numericUpDown_Spontanmeldung.Value = 1;
            }

            checkBox_ArchivSenden.Checked = mModulPattern.ArchivSendenAktiv;
            // A new module with auto-shift on gets send times derived from the site's loggers;
            // otherwise the pattern's stored times are shown.
            if (checkBox_ArchivSendenAutoShift.Checked && Modul == null)
            {
                AutoSetSendezeiten();
            }
            else
            {
                // Stored offsets are added to Global.UtcDateInDaylightSavingTime and shown in
                // local time; the pickers display only the time.
                dateTimePicker_ArchivSenden1.Value = Global.UtcDateInDaylightSavingTime.Add(mModulPattern.ArchivSendTimeSpan[0]).ToLocalTime();
                dateTimePicker_ArchivSenden2.Value = Global.UtcDateInDaylightSavingTime.Add(mModulPattern.ArchivSendTimeSpan[1]).ToLocalTime();
            }

            // The interval handler does not check actualize, so its label still updates.
            // BerechneAnwendungskonfiguration, which it calls, returns early here.
            numericUpDown_Archivierungsintervall.Value = mModulPattern.Archivierungsintervallcode;

            actualize = false;
        }

        /// <summary>
        /// User moechte die Gw für den Messkanal einstellen.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">Relevante Daten.</param>
        private void Alarm_Click(object sender, DataGridViewCellEventArgs e)
        {
            // The channel is found by the name in the row's first column; if none matches, nothing
            // happens.
            Class_Messkanal messkanal = mModulPattern.GetMesskanal(dataGridView_Template.Rows[e.RowIndex].Cells["Column_Template_Messkanal"].Value.ToString());
            if (messkanal == null)
                return;
            Form_Grenzwerteingabe ggw = new Form_Grenzwerteingabe();
            // The channel's module is attached to this site before the limit dialog opens.
            messkanal.Modul.Standort = Standort;
            // Form_Grenzwerteingabe edits the channel's alarm list directly. On Cancel the tooltip
            // and validation are left unchanged.
            if (ggw.ShowDialog(messkanal) == DialogResult.Cancel)
                return;

            // Shows the new alarm settings in the tooltip and revalidates.
            dataGridView_Template.Rows[e.RowIndex].Cells["Column_Template_Gw"].ToolTipText = messkanal.alarmList.ToString();
            CheckOK();
        }

        /// <summary>
        /// Die Modulbezeichnung ist geändert worden.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void TextBox_Bezeichnung_TextChanged(object sender, EventArgs e)
        {
            // Global.ClearName is applied to the box before the name is validated and previewed.
            Global.ClearName(textBox_Bezeichnung, null);
            CheckOK();
            ShowZusatzinfo();
            // Stored for the next dialog's suggestion; for example "Sensor 3" leads to "Sensor 4"
            // being proposed.
            lastModuleName = textBox_Bezeichnung.Text.TrimEnd(' ');
        }

        /// <summary>
        /// Zeigt die Zusatzinfos in einem Textfeld an.
        /// </summary>
        private void ShowZusatzinfo()
        {
            if (!checkBox_Zusatzinfo.Checked)
                return;

            // For commissioning paths the marker is replaced by localized site and data point
            // placeholders, and the module name is not appended.
            if (modulPath.Contains("-Inbetriebnahme-"))
            {
                textBox_Zusatzinfo.Text = modulPath.Replace("-Inbetriebnahme-", "<" + language.Standort + ">/<" + language.Datenpunktkennung + ">");
                return;
            }

            // Otherwise path, slash and trimmed name; for example "Project/Site" and "Pump 1 "
            // give "Project/Site/Pump 1".
            textBox_Zusatzinfo.Text = modulPath + "/" + textBox_Bezeichnung.Text.TrimEnd(' ');
        }

        /// <summary>Something illegal was typed in modulID.</summary>
        /// <param name="sender">The masked textbox "Seriennummer".</param>
        /// <param name="e">Which character was 'illegal'?</param>
        private void MaskedtextBox_Seriennummer_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            // Picks one of four tooltips for the rejected key, each shown for 5000 ms at the box's
            // location.
            MaskedTextBox mtxtbox_Seriennummer = (MaskedTextBox)sender;

            // Mask full: a character was typed when no position was left.
            if (mtxtbox_Seriennummer.MaskFull)
            {
                toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Titel_Zeichen;
                toolTip_modulID.Show(language.Class_NewModulDialog_Zeichen, mtxtbox_Seriennummer, mtxtbox_Seriennummer.Location.X, mtxtbox_Seriennummer.Location.Y, 5000);
            }
            else if (e.Position == mtxtbox_Seriennummer.Mask.Length)
            {
                // A position equal to the mask length means input after the last mask position.
                toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Titel_Ende;
                toolTip_modulID.Show(language.Class_NewModulDialog_Zeichen, mtxtbox_Seriennummer, mtxtbox_Seriennummer.Location.X, mtxtbox_Seriennummer.Location.Y, 5000);
            }
            else if (e.RejectionHint == MaskedTextResultHint.SideEffect)
            {
                // SideEffect rejection: the "<Modultyp>" placeholder in the message is replaced by
                // the first character once one has been entered.
                string message = language.Class_NewModulDialog_MaxID;
                if (maskedtextBox_Seriennummer.Text[0] != ' ')
                    message = message.Replace("<Modultyp>", maskedtextBox_Seriennummer.Text.Substring(0, 1));
                toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Title_MaxID;
                toolTip_modulID.Show(message, mtxtbox_Seriennummer, mtxtbox_Seriennummer.Location.X, mtxtbox_Seriennummer.Location.Y, 5000);
            }
            else
            {
                // Any other rejection is reported as a character of the wrong type.
                toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Titel_Typ;
                toolTip_modulID.Show(language.Class_NewModulDialog_Typ, mtxtbox_Seriennummer, mtxtbox_Seriennummer.Location.X, mtxtbox_Seriennummer.Location.Y, 5000);
            }
        }

        /// <summary>The textbox "Seriennummer" was changed.</summary>
        /// <param name="sender">The masked textbox "Seriennummer".</param>
        /// <param name="e">Null.</param>
        private void MaskedtextBox_Seriennummer_TextChanged(object sender, EventArgs e)
        {
            // A disabled box holds a serial set from code (hardware ShowAddNew, ShowConfig), so
            // text changes are ignored there.
            if (!maskedtextBox_Seriennummer.Enabled)
                return;

            if (reject_maskedtextBox_Seriennummer_TextChanged_event)
            {
                reject_maskedtextBox_Seriennummer_TextChanged_event = false;
                return;
            }

            // Validation runs on every accepted change, even when the module type stays the same.
            CheckOK();

            // Incomplete input is padded with zeros by FormatSeriennummer before the type is
            // derived.
            Class_Modul.MODULTYP mt = Class_Modul.GetModulTyp(Class_Modul.StringToSeriennummer(FormatSeriennummer(maskedtextBox_Seriennummer.Text)));
            // Repeaters show no channels; the grid is cleared and the current pattern is kept.
            if (mt == Class_Modul.MODULTYP.REPEATER)
            {
                dataGridView_Template.Rows.Clear();
                return;
            }

            // Same type as before: keep the pattern and the user's edits.
            if (mModulPattern.Modultyp == mt)
                return;

            // A new type gets a fresh pattern built from the current send interval, the stored
            // hardware configuration and the configuration word derived from the check boxes.
            mModulPattern = new ModulPattern(Standort, mt, GetGuiSendeintervall, HardwareKonfiguration, GetGUIMixedSignalModulKonfiguration, 0, "");
            Locked = mt == Class_Modul.MODULTYP.SENSORAKTORMODUL;

            // The template list is reloaded for the new hardware configuration. If entries exist,
            // SetLastSelectedTemplate selects one, and the resulting SelectedIndexChanged loads it
            // and calls SetGUI. SetGUI is called directly only when the list is empty.
            comboBox_Vorlage.Items.Clear();
            comboBox_Vorlage.Items.AddRange(mModulPatternList.PatternNameList(mModulPattern.Hardwarekonfiguration));
            if (comboBox_Vorlage.Items.Count > 0)
            {
                SetLastSelectedTemplate();
                return;
            }
            SetGUI();
        }

        private void SetLastSelectedTemplate()
        {
            // Reads the template name remembered for this hardware configuration by
            // ComboBox_Vorlage_SelectedIndexChanged.
            var lastSelectedTemplate = Global.RegistryGetOption(new string[] { "Selected Templates", mModulPattern.Hardwarekonfiguration.ToString() });

            // A remembered name is selected only if it is still in the list; otherwise the
            // selection is cleared. Either change raises SelectedIndexChanged when the index
            // actually changes.
            if (comboBox_Vorlage.Items.Contains(lastSelectedTemplate))
            {
                comboBox_Vorlage.SelectedItem = lastSelectedTemplate;
                return;
            }

            comboBox_Vorlage.SelectedIndex = -1;
        }

        /// <summary>
        /// Aktualisiert den Status der GUI.
        /// </summary>
        private void CheckOK()
        {
            // Seriennummer
            uint Seriennummer = Class_Modul.StringToSeriennummer(FormatSeriennummer(maskedtextBox_Seriennummer.Text));
            // The padded serial is parsed and shown back in canonical form in label_validID. It
            // counts as valid only if the canonical text equals the padded input, so any input the
            // round trip changes is rejected.
            try
            {
                Class_Modul.MODULTYP modultyp = Class_Modul.GetModulTyp(Seriennummer);
                label_validID.Text = Class_Modul.SeriennummerToString(Seriennummer, true);

                // STATUSMODUL and ZÄHLERMODUL IDs are accepted only when the process command line
                // contains SUPPORTDIGCNT, in any letter case.
                if (FormatSeriennummer(maskedtextBox_Seriennummer.Text) != label_validID.Text || ((modultyp == Class_Modul.MODULTYP.STATUSMODUL || modultyp == Class_Modul.MODULTYP.ZÄHLERMODUL) && !Environment.CommandLine.ToUpper().Contains("SUPPORTDIGCNT")))
                    label_validID.Text = language.Form_NewModul_IDnotValid;
            }
            catch
            {
                // Any exception from parsing or type lookup marks the ID invalid instead of
                // leaving this method.
                label_validID.Text = language.Form_NewModul_IDnotValid;
            }

            // The name label turns red when the name is empty or used by another module at the
            // site. The ID label turns red when label_validID shows the invalid text. OK is later
            // disabled based on these colours.
            label_ModulName.ForeColor = textBox_Bezeichnung.Text == "" || ModulbezeichnungBesetzt() ? Color.Red : SystemColors.ControlText;
            label_ModulID.ForeColor = label_validID.Text == language.Form_NewModul_IDnotValid ? Color.Red : SystemColors.ControlText;

            // OK starts enabled; each red cell or red label below disables it.
            button_OK.Enabled = true;

            // TryParse sets its out value to 0 on failure. When a cell is null, TryParse is
            // skipped and the variable keeps its value from the previous row.
            double min = double.MinValue;
            double max = double.MaxValue;
            double bl = 0;
            foreach (DataGridViewRow dgvr in dataGridView_Template.Rows)
            {
                // Each limit cell turns red when it is empty or not a number.
                dgvr.Cells["Column_Template_MinYValue"].Style.ForeColor = dgvr.Cells["Column_Template_MinYValue"].Value != null && double.TryParse(dgvr.Cells["Column_Template_MinYValue"].Value.ToString(), out min) ? SystemColors.ControlText : Color.Red;
                dgvr.Cells["Column_Template_MaxYValue"].Style.ForeColor = dgvr.Cells["Column_Template_MaxYValue"].Value != null && double.TryParse(dgvr.Cells["Column_Template_MaxYValue"].Value.ToString(), out max) ? SystemColors.ControlText : Color.Red;
                dgvr.Cells["Column_Template_BaseYLine"].Style.ForeColor = dgvr.Cells["Column_Template_BaseYLine"].Value != null && double.TryParse(dgvr.Cells["Column_Template_BaseYLine"].Value.ToString(), out bl) ? SystemColors.ControlText : Color.Red;
                // Min must be strictly below max; min 10 and max 10 turn both cells red.
                if (min >= max)
                {
                    dgvr.Cells["Column_Template_MinYValue"].Style.ForeColor = Color.Red;
                    dgvr.Cells["Column_Template_MaxYValue"].Style.ForeColor = Color.Red;
                }
                // The baseline must lie inside [min, max], bounds included. With min 0 and max
                // 100, baseline 100 passes and 101 turns red.
                if (min > bl || bl > max)
                    dgvr.Cells["Column_Template_BaseYLine"].Style.ForeColor = Color.Red;

                // Scale factor and offset reuse min and max only as TryParse targets, after the
                // range checks are done.
                dgvr.Cells["Column_Template_ScaleFactor"].Style.ForeColor = dgvr.Cells["Column_Template_ScaleFactor"].Value == null ? Color.Red : double.TryParse(dgvr.Cells["Column_Template_ScaleFactor"].Value.ToString(), out min) ? SystemColors.ControlText : Color.Red;
                dgvr.Cells["Column_Template_ScaleOffset"].Style.ForeColor = dgvr.Cells["Column_Template_ScaleOffset"].Value == null ? Color.Red : double.TryParse(dgvr.Cells["Column_Template_ScaleOffset"].Value.ToString(), out max) ? SystemColors.ControlText : Color.Red;

                // Any red cell in the row disables OK. Greyed text cells use GrayText and do not
                // count.
                foreach (DataGridViewCell dgvc in dgvr.Cells)
                {
                    if (dgvc.Style.ForeColor == Color.Red)
                    {
                        button_OK.Enabled = false;
                    }
                }
            }

            // Saving a template depends only on the grid values, checked before the name and ID,
            // so a template can be saved while the name or ID is still invalid.
            button_VorlageSpeichern.Enabled = button_OK.Enabled;

            // Name and ID problems block OK but not template saving.
            if (label_ModulName.ForeColor == Color.Red || label_ModulID.ForeColor == Color.Red)
            {
                button_OK.Enabled = false;
            }
        }

        private bool ModulbezeichnungBesetzt()
        {
            // Compares the box text exactly (case-sensitive, trailing spaces included) with every
            // other module at the site.
            foreach (Class_Modul mod in Standort.Nodes)
            {
                if (mod == Modul) continue;   //Aktuelles Modul muss nicht geprüft werden

                if (mod.Bezeichnung == textBox_Bezeichnung.Text)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tastendruck im Modultextfeld führt dazu das der ToolTip weggenommen wird.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void MaskedtextBox_Seriennummer_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press hides the tooltip shown by MaskInputRejected.
            toolTip_modulID.Hide((MaskedTextBox)sender);
        }

        /// <summary>
        /// Benutzer möchte aktuelle Konfiguration als Vorlage speichern.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void Button_VorlageSpeichern_Click(object sender, EventArgs e)
        {
            string bezeichnung = "";
            // Asks for a template name of up to 64 characters; Cancel leaves everything unchanged.
            if (InputBox.Show(language.Class_NewModulDialog_Vorlage_anlegen, language.Class_NewModulDialog_Vorlage_bezeichnung, ref bezeichnung, 64) == DialogResult.Cancel)
            {
                return;
            }

            // The name is written into the live pattern before it is added. The combo gets a new
            // entry only if Add reports success, but the combo text is set either way.
            mModulPattern.Bezeichnung = bezeichnung;
            if (mModulPatternList.Add(mModulPattern))
            {
                // NamenList wird bei Pattern Änderung neu gesetzt
                this.comboBox_Vorlage.Items.Add(bezeichnung);
            }
            button_VorlageSpeichern.Enabled = false;
            comboBox_Vorlage.Text = bezeichnung;
        }


        private void Button_Vorlage_Loeschen_Click(object sender, EventArgs e)
        {
            // Removal is by the selected name. Only a successful removal changes the list and
            // buttons. Clearing the selection then redraws the current pattern without changing
            // it.
            if (mModulPatternList.Remove(comboBox_Vorlage.Text))
            {
                comboBox_Vorlage.Items.Remove(comboBox_Vorlage.Text);
                comboBox_Vorlage.SelectedIndex = -1;
                button_VorlageSpeichern.Enabled = true;
                button_Vorlage_Loeschen.Enabled = false;
            }
        }

        private void DataGridView_Template_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits each edit at once, so combo box choices raise CellValueChanged immediately
            // rather than when the cell is left.
            if (dataGridView_Template.IsCurrentCellDirty)
            {
                this.dataGridView_Template.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Ein Wert für einen Messkanal hat sich verändert.
        /// </summary>
        /// <param name="sender">Aufrufer.</param>
        /// <param name="e">NULL</param>
        private void DataGridView_Template_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells (row -1) are ignored.
            if (e.RowIndex < 0) return;

            // Values written by MShowPattern must not be written back into the pattern.
            if (actualize) return;

            // An empty cell is handled as the current culture's NaN text.
            string value = double.NaN.ToString();
            if (dataGridView_Template.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                value = dataGridView_Template.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

            double d;

            // The edited channel is found by the name in the row's first column.
            Class_Messkanal messkanal = mModulPattern.GetMesskanal(dataGridView_Template.Rows[e.RowIndex].Cells["Column_Template_Messkanal"].Value.ToString());
            switch (dataGridView_Template.Columns[e.ColumnIndex].Name)
            {
                // Limits are stored through ConvertToCelsiusIfTemperature, so temperature channels
                // keep Celsius values internally; text that does not parse stores NaN.
                case "Column_Template_MinYValue":
                    if (double.TryParse(value, out d))
                        messkanal.graphScale.MinYValue = messkanal.ConvertToCelsiusIfTemperature(d);
                    else
                        messkanal.graphScale.MinYValue = double.NaN;
                    break;
                case "Column_Template_MaxYValue":
                    if (double.TryParse(value, out d))
                        messkanal.graphScale.MaxYValue = messkanal.ConvertToCelsiusIfTemperature(d);
                    else
                        messkanal.graphScale.MaxYValue = double.NaN;
                    break;
                case "Column_Template_BaseYLine":
                    if (double.TryParse(value, out d))
                        messkanal.graphScale.BaseYLine = messkanal.ConvertToCelsiusIfTemperature(d);
                    else
                        messkanal.graphScale.BaseYLine = double.NaN;
                    break;
                // On/off texts are stored exactly as typed.
                case "Column_Template_TextOff":
                    messkanal.graphScale.TextOff = value;
                    break;
                case "Column_Template_TextOn":
                    messkanal.graphScale.TextOn = value;
                    break;
                // A factor that does not parse falls back to 1.0; an offset falls back to 0.0.
                case "Column_Template_ScaleFactor":
                    if (double.TryParse(value, out d))
                        messkanal.Skalierung = d;
                    else
                        messkanal.Skalierung = 1.0;
                    break;
                case "Column_Template_ScaleOffset":
                    if (double.TryParse(value, out d))
                        messkanal.Offset = d;
                    else
                        messkanal.Offset = 0.0;
                    break;
                // After a unit change the whole grid is redrawn from the pattern.
                case "Column_Template_Einheit":
                    messkanal.Einheit = Class_Messkanal.String_ToEinheit(value);
                    MShowPattern();
                    break;
                case "Column_Template_Analogmodus":
                    // Analog mode belongs to the pattern, so changing it on one row changes it for
                    // all rows.
                    mModulPattern.Analogmodus = Class_Analogmodul.String2Analogmodi(value);
                    break;
            }

            // Every stored edit ends here, which re-matches the template list and revalidates.
            BerechneAnwendungskonfiguration();
        }

        /// <summary>
        /// Die Spontanmeldungseinstellung ist verändert worden.
        /// </summary>
        /// <param name="sender">Aufruf.</param>
        /// <param name="e">NULL</param>
        private void NumericUpDown_Spontanmeldung_ValueChanged(object sender, EventArgs e)
        {
            // Ignored while MShowPattern or SetGUIIstKonfiguration fills the controls.
            if (actualize)
                return;

            button_VorlageSpeichern.Enabled = true;

            // Keeps the low byte and replaces the high byte with the counter when the box is
            // checked. For example 0x0512 with counter 7 becomes 0x0712; unchecked it becomes
            // 0x0012.
            mModulPattern.Sendeintervall &= 0xFF;
            if (checkBox_DE_spontan.Checked)
                mModulPattern.Sendeintervall += (ushort)(((ushort)numericUpDown_Spontanmeldung.Value) << 8);
        }

        private void CheckBox_DE_spontan_CheckedChanged(object sender, EventArgs e)
        {
            if (actualize)
                return;

            button_VorlageSpeichern.Enabled = true;

            // Same recalculation as the counter handler, so box, counter and pattern stay in step.
            mModulPattern.Sendeintervall &= 0xFF;
            if (checkBox_DE_spontan.Checked)
                mModulPattern.Sendeintervall += (ushort)(((ushort)numericUpDown_Spontanmeldung.Value) << 8);
        }

        /// <summary>
        /// Ein Klick auf das alarm-setup.
        /// </summary>
        /// <param name="sender">Aufruf.</param>
        /// <param name="e">NULL</param>
        private void DataGridView_Template_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the Edit button column of a data row open the limit dialog;
            // afterwards the configuration and template match are recalculated.
            if (e.RowIndex >= 0 && e.ColumnIndex == dataGridView_Template.Columns["Column_Template_Gw"].Index)
            {
                Alarm_Click(sender, e);
                BerechneAnwendungskonfiguration();
            }
        }

        /// <summary>
        /// Übergibt die logischen Einstellungen aktiven Dialog und fragt nach einem neuen Modul.
        /// </summary>
        /// <param name="Form_LogIt">Der Owner-Dialog.</param>
        /// <param name="ModulPath">Der Pfad des Modules (ProjektBezeichnung/StandortBezeichnung)</param>
        /// <param name="Seriennummer">Die Seriennummer des aktuellen Modules.</param>
        /// <param name="Bezeichnung">Variabel für die Bezeichnung, mit dem Vorschlagswert als Übergabeparameter.</param>
        /// <param name="Zusatzinfo">Die Vorgabewerte für Standort- und Datenpunktkennung, bzw. Mobilfunknummer und Anlagentext.</param>
        /// <param name="doZusatzinfo">Zusatzinfo übertragen?</param>
        /// <param name="doBenutzerinfo">Benutzerinfo (UserText) übertragen?</param>
        /// <param name="modulPattern">Die ausgefüllten Messkanaldaten für das Modul.</param>
        /// <returns>Proceed/Cancel</returns>
        public DialogResult ShowAddNew(Form_LogIt Form_LogIt, string ModulPath, uint Seriennummer, out string Bezeichnung, string[] Zusatzinfo, ref bool doZusatzinfo, ref bool doBenutzerinfo, ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort ArchivSendezeit1, ushort ArchivSendezeit2, ushort Sendeintervall, out ModulPattern modulPattern)
        {
            // All out parameters are assigned before the first possible return, including the
            // catch path.
            Bezeichnung = "";

            // The caller's flags set the first state; SetGUI later recalculates Enabled from the
            // serial number and isLogger.
            checkBox_Zusatzinfo.Enabled = doZusatzinfo;
            checkBox_Benutzerinfo.Enabled = doBenutzerinfo;

            // Kept for later pattern rebuilds when the serial number changes.
            HardwareKonfiguration = Hardwarekonfiguration;

            try
            {
                // If the second character of the formatted serial is not the culture's currency
                // group separator, "0." is prefixed before it goes into the masked box.
                string Modulseriennummer = Class_Modul.SeriennummerToString(Seriennummer);
                Global.Debug("showAddNew(" + ModulPath + ", " + Modulseriennummer + ", out string Bezeichnung," + Zusatzinfo + ", out bool doZusatzinfo,out string TextOff, out string TextOn, out Single Min, out Single Max, out Single Baseline, " + Hardwarekonfiguration + ", " + Anwendungskonfiguration + ", " + Logkonfiguration + ", " + ArchivSendezeit1 + ", " + ArchivSendezeit2 + ")");
                if (Modulseriennummer[1] != System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator[0])
                    Modulseriennummer = "0." + Modulseriennummer;
                // The box is disabled before its text is set, so
                // MaskedtextBox_Seriennummer_TextChanged returns at once and does not replace the
                // pattern built below.
                maskedtextBox_Seriennummer.Enabled = false;
                maskedtextBox_Seriennummer.Text = Modulseriennummer;
                label_validID.Visible = false;

                Class_Modul.MODULTYP modultyp = Class_Modul.GetModulTyp(Seriennummer);

                // The pattern is built from the configuration words read from the hardware, and
                // both archive send times are copied in.
                mModulPattern = new ModulPattern(Standort, modultyp, Sendeintervall, HardwareKonfiguration, Anwendungskonfiguration, Logkonfiguration, "");
                mModulPattern.Archivsendezeit[0] = ArchivSendezeit1;
                mModulPattern.Archivsendezeit[1] = ArchivSendezeit2;

                // Computed here for the first SetGUI; SetGUI recalculates it from the pattern.
                isLogger = modultyp == Class_Modul.MODULTYP.ZÄHLERMODUL || (Hardwarekonfiguration & 32768) != 0;
                Locked = (modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL);

                // Celsius channels are shown as Fahrenheit when the option is set; they are
                // switched back after the dialog.
                if (Global.Fahrenheit)
                {
                    for (int i = 0; i < mModulPattern.Messkanäle.Count; i++)
                    {
                        if (mModulPattern.Messkanäle[i].Einheit == Class_Messkanal.EINHEIT.GradCelsius)
                            mModulPattern.Messkanäle[i].Einheit = Class_Messkanal.EINHEIT.GradFahrenheit;
                    }
                }
                // The order matters. The template list is filled, SetGUI shows the hardware state,
                // and only then is the remembered template selected, which may replace the channel
                // settings through SelectedIndexChanged.
                this.comboBox_Vorlage.Items.AddRange(mModulPatternList.PatternNameList(mModulPattern.Hardwarekonfiguration));
                SetGUI();
                SetLastSelectedTemplate();

                // SetGUI already clears it; this makes sure later user edits are processed.
                actualize = false;


                modulPath = ModulPath;

                // Zusatzinfo needs at least two entries; a shorter array throws, and the catch
                // below returns Cancel.
                zusatzInfo = Zusatzinfo[0];
                label_ModulAnlegen.Text = language.Class_NewModulDialog_anlegen.Replace("<projekt>", ModulPath.Replace("/", " " + language.Form_NewModul_Standort + " "));
                textBox_Zusatzinfo.Text = Zusatzinfo[0];
                // The user text is cut to 64 characters, and the caller's array entry is changed
                // as well.
                if (Zusatzinfo[1].Length > 64)
                    Zusatzinfo[1] = Zusatzinfo[1].Remove(64);
                textBox_Benutzerinfo.Text = Zusatzinfo[1];

                // Proposes the next numbered name; without a suggestion the serial text is used.
                textBox_Bezeichnung.Text = NextSuggestedModuleName;
                if (textBox_Bezeichnung.Text == "")
                    textBox_Bezeichnung.Text = Class_Modul.SeriennummerToString(Seriennummer);

                // Assigned before ShowDialog so the Cancel return also carries a pattern.
                modulPattern = mModulPattern;

                DialogResult result = ShowDialog(Form_LogIt);
                if (result == DialogResult.Cancel)
                    return DialogResult.Cancel;

                // Results are read only after OK.
                Bezeichnung = textBox_Bezeichnung.Text.TrimEnd(' ');
                doZusatzinfo = checkBox_Zusatzinfo.Checked;
                doBenutzerinfo = checkBox_Benutzerinfo.Checked;

                // Fahrenheit is switched back so the caller always receives Celsius units.
                foreach (Class_Messkanal item in mModulPattern.Messkanäle)
                {
                    if (item.Einheit == Class_Messkanal.EINHEIT.GradFahrenheit)
                        item.Einheit = Class_Messkanal.EINHEIT.GradCelsius;
                }
                // Assigned again because picking a template during the dialog replaces
                // mModulPattern with a clone.
                modulPattern = mModulPattern;

                // If the accepted name is the serial fallback, it is not kept as the base for
                // suggestions.
                if (lastModuleName == Class_Modul.SeriennummerToString(Seriennummer))
                    lastModuleName = "";

                return result;
            }
            catch (Exception ex)
            {
                // Any exception is logged; the pattern becomes null and the call reports Cancel.
                Global.Debug(ex);
                modulPattern = null;
                return DialogResult.Cancel;
            }
        }

        private void SetGUI()
        {

            // Units are switched to Fahrenheit before MShowPattern renders the channels.
            if (mModulPattern.Messkanäle != null)
            {
                foreach (Class_Messkanal item in mModulPattern.Messkanäle)
                {
                    if (item.Einheit == Class_Messkanal.EINHEIT.GradCelsius && Global.Fahrenheit)
                        item.Einheit = Class_Messkanal.EINHEIT.GradFahrenheit;
                }
            }
            // MShowPattern sets and clears actualize itself, so the flag is set again below for
            // the check box updates.
            MShowPattern();

            // Only mixed-signal and sensor/actor modules show the function group; its
            // VisibleChanged handler resizes the form.
            groupBox_Modulfunktionalität.Visible = mModulPattern.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || mModulPattern.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL;

            actualize = true;
            isLogger = mModulPattern.Modultyp == Class_Modul.MODULTYP.ZÄHLERMODUL || (mModulPattern.Hardwarekonfiguration & 32768) != 0;

            // Availability follows the hardware bits. Bit 0 (1) enables T/IC. Bits 1–3 (14) equal
            // to 2 or 14 enable PT1000_1, and equal to 6 or 14 enable humidity. Bits 4–6 (112)
            // equal to 16 or 112 enable PT1000_2. Function boxes also need !Locked; archive boxes
            // need isLogger. For example 0x000F enables T/IC, PT1000_1 and humidity.
            checkBox_T_IC.Enabled = (mModulPattern.Hardwarekonfiguration & 1) == 1 && !Locked;
            checkBox_Archivierung_T_IC.Enabled = (mModulPattern.Hardwarekonfiguration & 1) == 1 && isLogger;
            checkBox_PT1000_1.Enabled = !Locked && ((mModulPattern.Hardwarekonfiguration & 14) == 2 || (mModulPattern.Hardwarekonfiguration & 14) == 14);
            checkBox_Archivierung_PT1000_1.Enabled = isLogger && ((mModulPattern.Hardwarekonfiguration & 14) == 2 || (mModulPattern.Hardwarekonfiguration & 14) == 14);
            checkBox_PT1000_2.Enabled = !Locked && ((mModulPattern.Hardwarekonfiguration & 112) == 16 || (mModulPattern.Hardwarekonfiguration & 112) == 112);
            checkBox_Archivierung_PT1000_2.Enabled = isLogger && ((mModulPattern.Hardwarekonfiguration & 112) == 16 || (mModulPattern.Hardwarekonfiguration & 112) == 112);
            checkBox_Feuchte.Enabled = !Locked && ((mModulPattern.Hardwarekonfiguration & 14) == 6 || (mModulPattern.Hardwarekonfiguration & 14) == 14);
            checkBox_Archivierung_Feuchte.Enabled = isLogger && ((mModulPattern.Hardwarekonfiguration & 14) == 6 || (mModulPattern.Hardwarekonfiguration & 14) == 14);

            // DE1 uses bits 7–9 (896) and DE2 bits 10–12 (7168). Any set bit enables that group,
            // and the outer DE group is enabled if either one is.
            groupBox_DE1.Enabled = (mModulPattern.Hardwarekonfiguration & 896) != 0;
            checkBox_Archivierung_DE1.Enabled = groupBox_DE1.Enabled && isLogger;
            groupBox_DE2.Enabled = (mModulPattern.Hardwarekonfiguration & 7168) != 0;
            checkBox_Archivierung_DE2.Enabled = groupBox_DE2.Enabled && isLogger;
            groupBox_DE.Enabled = groupBox_DE1.Enabled || groupBox_DE2.Enabled;

            // Bit 14 (16384) of the hardware configuration enables archive sending and its time
            // controls.
            checkBox_ArchivSenden.Enabled = (mModulPattern.Hardwarekonfiguration & 16384) == 16384;
            label_at1.Enabled = checkBox_ArchivSenden.Enabled;
            label_at2.Enabled = checkBox_ArchivSenden.Enabled;
            dateTimePicker_ArchivSenden1.Enabled = checkBox_ArchivSenden.Enabled;
            dateTimePicker_ArchivSenden2.Enabled = checkBox_ArchivSenden.Enabled;
            label_Uhr1.Enabled = checkBox_ArchivSenden.Enabled;
            label_Uhr2.Enabled = checkBox_ArchivSenden.Enabled;

            // The archive interval is offered only for loggers.
            label_Archivierungsintervall.Enabled = isLogger;
            numericUpDown_Archivierungsintervall.Enabled = label_Archivierungsintervall.Enabled;
            label_Archivierungsintervallwert.Enabled = label_Archivierungsintervall.Enabled;
            label_ArchivirungsintervallMinuten.Enabled = label_Archivierungsintervall.Enabled;

            // Locked modules cannot change their DE modes or spontaneous reporting.
            radioButton_DE1_Inaktiv.Enabled = !Locked;
            radioButton_DE2_Inaktiv.Enabled = !Locked;
            radioButton_DE1_Melder.Enabled = !Locked;
            radioButton_DE2_Melder.Enabled = !Locked;
            radioButton_DE1_Zaehler.Enabled = !Locked;
            radioButton_DE2_Zaehler.Enabled = !Locked;
            radioButton_DE1_Betriebsstundenzaehler.Enabled = !Locked;
            radioButton_DE2_Betriebsstundenzaehler.Enabled = !Locked;
            checkBox_DE_spontan.Enabled = !Locked;
            numericUpDown_Spontanmeldung.Enabled = !Locked;

            // Info transfer is allowed for serials starting with 4, 5 or 6, or for loggers. When
            // not allowed, both boxes are also unchecked, so the values read after ShowDialog are
            // false.
            checkBox_Zusatzinfo.Enabled = maskedtextBox_Seriennummer.Text[0] == '4' || maskedtextBox_Seriennummer.Text[0] == '5' || maskedtextBox_Seriennummer.Text[0] == '6' || isLogger;
            checkBox_Benutzerinfo.Enabled = checkBox_Zusatzinfo.Enabled;
            if (!checkBox_Zusatzinfo.Enabled)
            {
                checkBox_Zusatzinfo.Checked = false;
                checkBox_Benutzerinfo.Checked = false;
            }


            // Sets the function controls from the pattern's configuration words; this can disable
            // more archive boxes for functions that are off.
            SetGUIIstKonfiguration();


            actualize = false;

            // Validation runs after actualize is cleared.
            CheckOK();
        }

        private string NextSuggestedModuleName
        {
            get
            {
                // Names shorter than two characters give no suggestion.
                if (lastModuleName.Length <= 1) return "";

                // Moves left while the suffix still parses as an int, keeping the longest numeric
                // suffix. int.TryParse accepts leading spaces. For "Pump 12": "2", "12" and " 12"
                // parse and "p 12" fails, so number is 12 and endIndexOfName is 3.
                int endIndexOfName = lastModuleName.Length - 1;
                int number = -1;
                bool nameEndsWithNumber = false;
                while (int.TryParse(lastModuleName.Substring(endIndexOfName), out int nextNumber) && endIndexOfName > 0)
                {
                    number = nextNumber;
                    endIndexOfName--;
                    nameEndsWithNumber = true;
                }
                // A name without a trailing number gives no suggestion.
                if (!nameEndsWithNumber) return "";

                string testName;
                do
                {
                    number++;
                    // Keeps the prefix and a single space if one preceded the number, then counts
                    // up until no module at the site has that name. "Pump 12" gives "Pump 13";
                    // "Box07" gives "Box8", because the leading zero is lost.
                    testName = lastModuleName.Substring(0, endIndexOfName + 1) + (lastModuleName.Substring(endIndexOfName + 1, 1) == " " ? " " : "") + number;
                } while (Standort.GetModule(testName) != null);
                return testName;
            }
        }

        private ushort GetGUILogkonfiguration
        {
            get
            {
                // Builds the log word from the archive boxes. T/IC adds 1, PT1000_1 adds 2,
                // PT1000_2 adds 16 and humidity adds 6. DE1/DE2 copy their mode bits from the
                // application word, and the interval code goes into bits 13–15. For example
                // archived T/IC, archived DE1 counter and interval 3 give 1 + 256 + 24576 = 24833.
                return (ushort)((checkBox_Archivierung_T_IC.Checked ? 1 : 0) +
                    (checkBox_Archivierung_PT1000_1.Checked ? 2 : 0) +
                    (checkBox_Archivierung_PT1000_2.Checked ? 16 : 0) +
                    (checkBox_Archivierung_Feuchte.Checked ? 6 : 0) +
                    (checkBox_Archivierung_DE1.Checked ? GetGUIMixedSignalModulKonfiguration & 896 : 0) +
                    (checkBox_Archivierung_DE2.Checked ? GetGUIMixedSignalModulKonfiguration & 7168 : 0) +
                    ((ushort)numericUpDown_Archivierungsintervall.Value << 13));
            }
        }

        private ushort GetGuiSendeintervall
        {
            get
            {
                // Puts the counter into the high byte only when spontaneous reporting is checked.
                // For example counter 5 gives (5 << 8) + 18 = 1298, that is 0x0512.
                return (ushort)(((ushort)(checkBox_DE_spontan.Checked ? numericUpDown_Spontanmeldung.Value : 0) << 8) +  //Timeout Spontanmeldung
                       18); // LogIt DAuS_P Protokollversion
            }
        }

        private void SetGUIIstKonfiguration()
        {
            // Decodes the configuration words stored in the current pattern.
            SetGUIIstKonfiguration(mModulPattern.Anwendungskonfiguration, mModulPattern.Logkonfiguration, mModulPattern.Archivsendezeit[0], mModulPattern.Archivsendezeit[1], mModulPattern.Sendeintervall);
        }

        /// <summary>
        /// Reverse of the two configuration getters: decodes the application and log words into the
        /// controls. Each archive box is disabled when its function is off and is checked only if
        /// both its log bits and the function are set.
        /// </summary>
        private void SetGUIIstKonfiguration(ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort ArchivSendezeit1, ushort ArchivSendezeit2, ushort Sendeintervall)
        {
            //T/IC
            checkBox_T_IC.Checked = (Anwendungskonfiguration & 1) == 1;
            if (!checkBox_T_IC.Checked)
                checkBox_Archivierung_T_IC.Enabled = false;
            checkBox_Archivierung_T_IC.Checked = (Logkonfiguration & 1) == 1 && checkBox_T_IC.Checked;

            //PT1000_1
            checkBox_PT1000_1.Checked = (Anwendungskonfiguration & 14) == 2;
            if (!checkBox_PT1000_1.Checked)
                checkBox_Archivierung_PT1000_1.Enabled = false;
            checkBox_Archivierung_PT1000_1.Checked = (Logkonfiguration & 14) == 2 && checkBox_PT1000_1.Checked;

            //PT1000_2
            checkBox_PT1000_2.Checked = (Anwendungskonfiguration & 112) == 16;
            if (!checkBox_PT1000_2.Checked)
                checkBox_Archivierung_PT1000_2.Enabled = false;
            checkBox_Archivierung_PT1000_2.Checked = (Logkonfiguration & 112) == 16 && checkBox_PT1000_2.Checked;

            //FEUCHTE
            checkBox_Feuchte.Checked = (Anwendungskonfiguration & 14) == 6;
            // Humidity uses the same bits 1–3 as PT1000_1, with value 6 instead of 2, so at most
            // one of the two is shown checked.
            if (!checkBox_Feuchte.Checked)
                checkBox_Archivierung_Feuchte.Enabled = false;
            checkBox_Archivierung_Feuchte.Checked = (Logkonfiguration & 14) == 6 && checkBox_Feuchte.Checked;

            //DE1
            radioButton_DE1_Inaktiv.Checked = (Anwendungskonfiguration & 896) == 0;
            // DE1 mode is the value of bits 7–9: 0 inactive, 128 Melder, 256 Zähler, 384
            // Betriebsstundenzähler. Any other value leaves all four radio buttons unchecked.
            radioButton_DE1_Melder.Checked = (Anwendungskonfiguration & 896) == 128;
            radioButton_DE1_Zaehler.Checked = (Anwendungskonfiguration & 896) == 256;
            radioButton_DE1_Betriebsstundenzaehler.Checked = (Anwendungskonfiguration & 896) == 384;
            // Archiving a DE input needs a mode other than inactive.
            if (radioButton_DE1_Inaktiv.Checked) checkBox_Archivierung_DE1.Enabled = false;
            checkBox_Archivierung_DE1.Checked = (Logkonfiguration & 896) != 0 && !radioButton_DE1_Inaktiv.Checked;

            //DE2
            radioButton_DE2_Inaktiv.Checked = (Anwendungskonfiguration & 7168) == 0;
            // DE2 uses the same scheme on bits 10–12 with 1024, 2048 and 3072.
            radioButton_DE2_Melder.Checked = (Anwendungskonfiguration & 7168) == 1024;
            radioButton_DE2_Zaehler.Checked = (Anwendungskonfiguration & 7168) == 2048;
            radioButton_DE2_Betriebsstundenzaehler.Checked = (Anwendungskonfiguration & 7168) == 3072;
            if (radioButton_DE2_Inaktiv.Checked) checkBox_Archivierung_DE2.Enabled = false;
            checkBox_Archivierung_DE2.Checked = (Logkonfiguration & 7168) != 0 && !radioButton_DE2_Inaktiv.Checked;

            // Bit 14 of the application word switches archive sending on.
            checkBox_ArchivSenden.Checked = (Anwendungskonfiguration & 16384) != 0;

            // New modules with auto-shift on get site-derived times instead of the stored ones.
            if (checkBox_ArchivSendenAutoShift.Checked && Modul == null)
            {
                AutoSetSendezeiten();
            }
            else
            {
                try
                {
                    // Stored as minutes after midnight UTC. A conversion error is logged and the
                    // picker keeps its previous value.
                    dateTimePicker_ArchivSenden1.Value = Global.UtcDateInDaylightSavingTime.AddMinutes(ArchivSendezeit1).ToLocalTime();
                }
                catch (Exception ex)
                {
                    Global.Debug("Form_NewModul::SetGUIMixedSignalModulKonfiguration(): Error in archiv time = " + ArchivSendezeit1);
                    Global.Debug(ex);
                }
                try
                {
                    dateTimePicker_ArchivSenden2.Value = Global.UtcDateInDaylightSavingTime.AddMinutes(ArchivSendezeit2).ToLocalTime();
                }
                catch (Exception ex)
                {
                    Global.Debug("Form_NewModul::SetGUIMixedSignalModulKonfiguration(): Error in archiv time = " + ArchivSendezeit2);
                    Global.Debug(ex);
                }
            }

            //Archivierungsinterval
            if ((decimal)((Logkonfiguration & 57344) >> 13) < numericUpDown_Archivierungsintervall.Maximum)
            {
                // Bits 13–15 (57344) hold the interval code; 0x6000 gives 3. Codes of 6 or more
                // are set to the maximum, 6.
                numericUpDown_Archivierungsintervall.Value = (decimal)((Logkonfiguration & 57344) >> 13);
            }
            else
            {
                numericUpDown_Archivierungsintervall.Value = numericUpDown_Archivierungsintervall.Maximum;
            }

            //Spontanmeldung
            if ((Sendeintervall >> 8) > 0)
            {
                // Same high-byte decoding as in MShowPattern.
                checkBox_DE_spontan.Checked = true;
                numericUpDown_Spontanmeldung.Value = Sendeintervall >> 8;
            }
            else
            {
                checkBox_DE_spontan.Checked = false;
                numericUpDown_Spontanmeldung.Value = 1;
            }
            // Spontaneous reporting is offered only when at least one DE input is a Melder.
            if (!radioButton_DE1_Melder.Checked && !radioButton_DE2_Melder.Checked)
            {
                checkBox_DE_spontan.Enabled = false;
                numericUpDown_Spontanmeldung.Enabled = false;
            }
        }

        private ushort GetGUIMixedSignalModulKonfiguration
        {
            get
            {
                // Builds the application word. T/IC adds 1; PT1000_1 (2) and humidity (6) use bits
                // 1–3; PT1000_2 adds 16. DE1 modes add 128/256/384 and DE2 modes 1024/2048/3072.
                // Sensor/actor patterns add 8192, archive sending 16384, and any archive box
                // 32768. For example T/IC, DE1 Melder, archive sending and archived T/IC give 1 +
                // 128 + 16384 + 32768 = 49281.
                return (ushort)((checkBox_T_IC.Checked ? 1 : 0) +
                    (checkBox_PT1000_1.Checked ? 2 : 0) +
                    (checkBox_PT1000_2.Checked ? 16 : 0) +
                    (checkBox_Feuchte.Checked ? 6 : 0) +
                    (radioButton_DE1_Melder.Checked ? 128 : 0) +
                    (radioButton_DE1_Zaehler.Checked ? 256 : 0) +
                    (radioButton_DE1_Betriebsstundenzaehler.Checked ? 384 : 0) +
                    (radioButton_DE2_Melder.Checked ? 1024 : 0) +
                    (radioButton_DE2_Zaehler.Checked ? 2048 : 0) +
                    (radioButton_DE2_Betriebsstundenzaehler.Checked ? 3072 : 0) +
                    (mModulPattern != null && mModulPattern.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL ? 8192 : 0) +
                    (checkBox_ArchivSenden.Checked ? 16384 : 0) +
                    ((checkBox_Archivierung_T_IC.Checked || checkBox_Archivierung_PT1000_1.Checked || checkBox_Archivierung_PT1000_2.Checked || checkBox_Archivierung_Feuchte.Checked || checkBox_Archivierung_DE1.Checked || checkBox_Archivierung_DE2.Checked) ? 32768 : 0));
            }
        }

        /// <summary>
        /// Zeigt beim Anlegen im geöffnten Standort-Ordner den Dialog an.
        /// </summary>
        /// <param name="owner">Owner-Dialog.</param>
        /// <param name="ModulPath">Der Pfad des Modules (ProjektBezeichnung/StandortBezeichnung).</param>
        /// <param name="Seriennummer">Die Seriennummer des aktuellen Modules.</param>
        /// <param name="Bezeichnung">Der Eintrag des Benutzers für den Dialog.</param>
        /// <param name="doZusatzinfo">Setzt die 'Zusatz info transfer' Option.</param>
        /// <param name="doBenutzerinfo">Setzt die 'Benutzer info transfer'-->UserText Option.</param>
        /// <param name="Benutzerinfo">Die Benutzerinformationen (->UserText).</param>
        /// <param name="modulPattern">Das ausgewählte modulPattern.</param>
        /// <returns>Proceed/Cancel</returns>
        public DialogResult ShowAddNew(IWin32Window owner, string ModulPath, out string Seriennummer, out string Bezeichnung, out bool doZusatzinfo, out bool doBenutzerinfo, out string Benutzerinfo, out ModulPattern modulPattern)
        {
            // All out values are set first, so a Cancel returns empty values.
            Bezeichnung = "";
            doZusatzinfo = false;
            doBenutzerinfo = false;
            Benutzerinfo = "";
            Seriennummer = "";
            isLogger = false;

            // Starts with an UNBEKANNT pattern with send interval 18 and zero configuration words;
            // the serial-number handler replaces it once the typed serial gives a different type.
            modulPattern = new ModulPattern(Standort, Class_Modul.MODULTYP.UNBEKANNT, 18, 0, 0, 0, "");
            mModulPattern = modulPattern;

            // Stays hidden until SetGUI shows it for a suitable module type.
            groupBox_Modulfunktionalität.Visible = false;

            // Enabled so that MaskedtextBox_Seriennummer_TextChanged handles typing.
            maskedtextBox_Seriennummer.Enabled = true;

            modulPath = ModulPath;

            zusatzInfo = language.Class_NewModulDialog_Zusatzinfos_nicht_uebertragen;
            textBox_Zusatzinfo.Text = zusatzInfo;

            label_ModulAnlegen.Text = language.Class_NewModulDialog_anlegen.Replace("<projekt>", ModulPath.Replace("/", " " + language.Form_NewModul_Standort + " "));
            // Commissioning path: the dialog creates a module group. The serial box is hidden and
            // a type combo is offered, whose selection writes a serial into the hidden box.
            if (ModulPath.Contains("-Inbetriebnahme-"))
            {
                this.Text = language.Form_NewModul_NeueModulgruppe;
                label_ModulName.Text = language.Form_NewModul_Modulgruppenbezeichnung;
                label_ModulID.Text = language.Form_NewModul_Modulgruppentyp;

                maskedtextBox_Seriennummer.Visible = false;
                comboBox_ModulTyp.Visible = true;
                maskedtextBox_Seriennummer.Visible = false;

                // Only module types with numeric values 0 to 6 are offered.
                foreach (Class_Modul.MODULTYP modultyp in Enum.GetValues(typeof(Class_Modul.MODULTYP)))
                {
                    if ((int)modultyp >= 0 && (int)modultyp <= 6)
                        comboBox_ModulTyp.Items.Add(new Class_Modul.Class_MODULTYP(modultyp));
                }
                label_validID.Visible = false;
            }

            // The suggestion is based on the last name typed in any instance of this dialog.
            textBox_Bezeichnung.Text = NextSuggestedModuleName;

            DialogResult result = ShowDialog(owner);
            if (result == DialogResult.Cancel)
                return result;

            // The serial is returned padded to 13 characters.
            Seriennummer = FormatSeriennummer(maskedtextBox_Seriennummer.Text);
            Bezeichnung = textBox_Bezeichnung.Text.TrimEnd(' ');
            doZusatzinfo = checkBox_Zusatzinfo.Checked;
            doBenutzerinfo = checkBox_Benutzerinfo.Checked;
            Benutzerinfo = textBox_Benutzerinfo.Text;

            // Both configuration words are taken from the final control state before the pattern
            // is returned.
            mModulPattern.Anwendungskonfiguration = GetGUIMixedSignalModulKonfiguration;
            mModulPattern.Logkonfiguration = GetGUILogkonfiguration;

            // Fahrenheit units are switched back to Celsius for the caller.
            foreach (Class_Messkanal messkanal in mModulPattern.Messkanäle)
            {
                if (messkanal.Einheit == Class_Messkanal.EINHEIT.GradFahrenheit)
                    messkanal.Einheit = Class_Messkanal.EINHEIT.GradCelsius;
            }
            modulPattern = mModulPattern;

            return result;
        }

        /// <summary>
        /// Formatiert den Inhalt des maskedtextBox_Seriennummer.
        /// </summary>
        /// <param name="Seriennummer">Die Seriennummer als Text.</param>
        /// <returns>Die formatierte Seriennummer.</returns>
        public static string FormatSeriennummer(string Seriennummer)
        {
            // Mask placeholders '_' and spaces become '0', commas become the culture's currency
            // group separator, and the text is right-padded with '0' to 13 characters. With "." as
            // separator, "1,23_" becomes "1.230" and then "1.23000000000". Longer text keeps its
            // length.
            Seriennummer = Seriennummer.Replace('_', '0').Replace(' ', '0').Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator);
            while (Seriennummer.Length < 13) Seriennummer = Seriennummer + "0";

            return Seriennummer;
        }

        private void NumericUpDown_Archivierungsintervall_ValueChanged(object sender, EventArgs e)
        {
            // The code 0 to 6 is an index into LogIntervall, which gives the minutes shown; 1 uses
            // the singular unit text. This runs even during filling, and
            // BerechneAnwendungskonfiguration then returns early.
            byte intervall = Class_Mixedsignalmodullogger.LogIntervall[(int)numericUpDown_Archivierungsintervall.Value];
            label_Archivierungsintervallwert.Text = intervall.ToString();
            label_ArchivirungsintervallMinuten.Text = intervall == 1 ? language.Form_NewModul_Minute : language.Form_NewModul_Minuten;

            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_T_IC_CheckedChanged(object sender, EventArgs e)
        {
            // Function, mode and archive controls all go through BerechneAnwendungskonfiguration.
            // A radio button switch raises CheckedChanged on both the old and the new button, so
            // it recalculates twice.
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_PT1000_1_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_PT1000_2_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Feuchte_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE1_Inaktiv_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE1_Melder_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE1_Zaehler_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE1_Betriebsstundenzaehler_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE2_Inaktiv_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE2_Melder_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE2_Zaehler_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void RadioButton_DE2_Betriebsstundenzaehler_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Archivierung_T_IC_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Archivierung_PT1000_1_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Archivierung_PT1000_2_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Archivierung_Feuchte_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_ArchivSenden_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Archivierung_DE1_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void CheckBox_Archivierung_DE2_CheckedChanged(object sender, EventArgs e)
        {
            BerechneAnwendungskonfiguration();
        }

        private void BerechneAnwendungskonfiguration()
        {
            // Skipped without a pattern and while controls are being filled; this also blocks
            // recursion, because SetGUI below changes controls.
            if (mModulPattern == null || actualize)
            {
                return;
            }
            actualize = true;

            // The log word is stored at once; the application word is kept in a local so it can be
            // compared with the stored one.
            ushort anwendungskonfiguration = GetGUIMixedSignalModulKonfiguration;
            mModulPattern.Logkonfiguration = GetGUILogkonfiguration;


            // The channel set is rebuilt only if the application word changed and the module is
            // not locked. If CreateMixedSignalModulMesskanalPattern reports true, the whole GUI is
            // redrawn. The new word is stored afterwards, so the comparison sees the old value.
            if (mModulPattern != null && anwendungskonfiguration != mModulPattern.Anwendungskonfiguration && !Locked && mModulPattern.CreateMixedSignalModulMesskanalPattern(anwendungskonfiguration))
            {
                SetGUI();
            }
            mModulPattern.Anwendungskonfiguration = anwendungskonfiguration;


            // Finds the name of a stored template that matches the current pattern.
            string pn = mModulPatternList.Get(mModulPattern);
            // Set before changing the selection so the handler does not reload the template. It is
            // also cleared below, because no event fires when the selection does not change.
            prevent_comboBox_Vorlage_SelectedIndexChanged = true;
            if (comboBox_Vorlage.Items.Contains(pn))
            {
                comboBox_Vorlage.SelectedItem = pn;
            }
            else
            {
                comboBox_Vorlage.SelectedIndex = -1;
            }

            // Delete is offered when a matching template is selected, save when none matches.
            button_Vorlage_Loeschen.Enabled = comboBox_Vorlage.SelectedIndex != -1;
            button_VorlageSpeichern.Enabled = !button_Vorlage_Loeschen.Enabled;
            prevent_comboBox_Vorlage_SelectedIndexChanged = false;

            actualize = false;

            // Revalidates after actualize is cleared.
            CheckOK();
        }

        private void GroupBox_Modulfunktionalität_VisibleChanged(object sender, EventArgs e)
        {
            int MaximumY;
            // The form height is fixed at the bottom of the function group, or of the template
            // group when the function group is hidden, plus 85 pixels.
            if (groupBox_Modulfunktionalität.Visible)
            {
                MaximumY = groupBox_Modulfunktionalität.Top + groupBox_Modulfunktionalität.Height + 85;
            }
            else
            {
                MaximumY = groupBox_Ordinatenachse.Top + groupBox_Ordinatenachse.Height + 85;
            }

            // Equal minimum and maximum heights leave only the width resizable, from 817 pixels
            // up.
            this.MinimumSize = new System.Drawing.Size(817, MaximumY);

            this.MaximumSize = new System.Drawing.Size(5000, MaximumY);

            this.Height = MaximumY;

            // OK and Cancel are placed 67 pixels above the new bottom edge.
            button_OK.Top = this.Height - 67;
            button_Cancel.Top = button_OK.Top;
        }

        internal DialogResult ShowConfig(Class_Modul Modul)
        {
            // Reconfigures an existing module; the serial box is disabled so its TextChanged
            // handler ignores the assigned text.
            this.Text = language.Class_NewModulDialog_Config;
            textBox_Bezeichnung.Text = Modul.Bezeichnung;

            label_validID.Visible = false;

            maskedtextBox_Seriennummer.Enabled = false;
            maskedtextBox_Seriennummer.Text = Modul.SeriennummerToString(true);

            // The pattern is built from the module, and Locked is always set, so the channel set
            // is not rebuilt from the check boxes.
            mModulPattern = new ModulPattern(Modul, false);
            this.Modul = Modul;
            Locked = true;

            label_ModulAnlegen.Text = language.Class_NewModulDialog_Config + " " + Modul.FullSlashName;

            if (Global.Fahrenheit)
            {
                for (int i = 0; i < mModulPattern.Messkanäle.Count; i++)
                {
                    if (mModulPattern.Messkanäle[i].Einheit == Class_Messkanal.EINHEIT.GradCelsius)
                        mModulPattern.Messkanäle[i].Einheit = Class_Messkanal.EINHEIT.GradFahrenheit;
                }
            }

            // Lists templates for the module's hardware configuration. Selecting the one named
            // like the pattern raises SelectedIndexChanged, which loads that template.
            this.comboBox_Vorlage.Items.AddRange(mModulPatternList.PatternNameList(mModulPattern.Hardwarekonfiguration));
            if (comboBox_Vorlage.Items.Contains(mModulPattern.Bezeichnung))
            {
                comboBox_Vorlage.SelectedItem = mModulPattern.Bezeichnung;
            }
            else
            {
                comboBox_Vorlage.SelectedIndex = -1;
            }

            SetGUI();

            // Shown modally without an owner.
            DialogResult dialogResult = ShowDialog();
            if (dialogResult == DialogResult.Cancel)
                return dialogResult;

            // The name is written to the module before any hardware transfer.
            Modul.Bezeichnung = textBox_Bezeichnung.Text.TrimEnd(' ');
            if (Modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
            {
                // Only mixed-signal and sensor/actor modules get the device transfer. The user is
                // asked to confirm, then asked again until the configurator sits on the node or
                // the user declines.
                if (Form_Press_GO.GetGo("")) // 1.Hinweistext
                {
                    bool result = true;
                    for (; !Global.TTP.ConfiguratorIsPlacedOnNode(Modul, false) && Form_Press_GO.GetGo(""); ) // 2.Hinweistext
                    { }
                    if (Global.TTP.ConfiguratorIsPlacedOnNode(Modul, false))
                    {
                        uint Seriennummer = Modul.Seriennummer;
                        // Reads the current configuration from the device. On success the module's
                        // words and send times are updated; a failed read sets result to false.
                        if (Class_Mixedsignalmodul.GetMixedSignalModulKonfiguration(ref Seriennummer, Modul.Binary_Mode, out ushort hardwarekonfiguration, out ushort anwendungskonfiguration, out ushort logkonfiguration, out ushort archivsendezeit1, out ushort archivsendezeit2))
                        {
                            Modul.Hardwarekonfiguration = hardwarekonfiguration;
                            Modul.Anwendungskonfiguration = anwendungskonfiguration;
                            Modul.Logkonfiguration = logkonfiguration;
                            Modul.Archivsendezeit[0] = archivsendezeit1;
                            Modul.Archivsendezeit[1] = archivsendezeit2;
                        }
                        else
                        {
                            result = false;
                        }

                        // Writes to the device only if the GUI differs from the module; send times
                        // are compared as UTC minutes after midnight, for example 01:30 local at
                        // UTC+2 gives 23:30 UTC, that is 1410. A failed write is retried until it
                        // succeeds or the user picks Cancel.
                        if (GetGUIMixedSignalModulKonfiguration != Modul.Anwendungskonfiguration ||
                            GetGUILogkonfiguration != Modul.Logkonfiguration ||
                            (ushort)dateTimePicker_ArchivSenden1.Value.ToUniversalTime().TimeOfDay.TotalMinutes != Modul.Archivsendezeit[0] ||
                            (ushort)dateTimePicker_ArchivSenden2.Value.ToUniversalTime().TimeOfDay.TotalMinutes != Modul.Archivsendezeit[1])
                            for (; !Modul.SetModulKonfiguration(Modul.Hardwarekonfiguration, GetGUIMixedSignalModulKonfiguration, GetGUILogkonfiguration, (ushort)dateTimePicker_ArchivSenden1.Value.ToUniversalTime().TimeOfDay.TotalMinutes, (ushort)dateTimePicker_ArchivSenden2.Value.ToUniversalTime().TimeOfDay.TotalMinutes, true, true); )
                                if (MessageBox.Show(language.Form_NewModul_Uebertragungsfehlertext, language.Form_NewModul_Uebertragungsfehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                {
                                    result = false;
                                    break;
                                }

                        if (checkBox_Zusatzinfo.Checked)
                        {
                            // The info text is the project, site and module names joined by "/".
                            string Zusatzinfo = Modul.Standort.Projekt.Bezeichnung + "/" + Modul.Standort.Bezeichnung + "/" + Modul.Bezeichnung;
                            if (!Modul.SendInfoText(Zusatzinfo, true))
                            {
                                MessageBox.Show(language.Form_LogIt_Übertragung_Zusatzinformationen_fehlgeschlagen, language.Form_LogIt_Status_Zusatzinformationen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                result = false;
                            }
                        }
                        if (checkBox_Benutzerinfo.Checked)
                        {
                            if (!Modul.SendUserText(textBox_Benutzerinfo.Text, true))
                            {
                                MessageBox.Show(language.Form_LogIt_Übertragung_Benutzerinformationen_fehlgeschlagen, language.Form_LogIt_Status_Benutzerinformationen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                result = false;
                            }
                        }

                        // The overall success of read, write and text transfers is passed to
                        // Global.TTPSignalState.
                        Global.TTPSignalState(result);
                    }
                }
            }
            // On OK the edited pattern is copied into the module, whatever the transfer result or
            // module type.
            mModulPattern.CopyTo(Modul);

            return dialogResult;
        }

        private void Form_NewModul_Resize(object sender, EventArgs e)
        {
            // Stores the width on every resize, including height changes made in code.
            Global.RegistrySetOption(LAST_SELECTED_FORM_NEWMODUL_WIDTH, this.Width.ToString());
        }

        private void ComboBox_ModulTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the low 28 bits (0xFFFFFFF) of the current serial, uses 1 if they are zero,
            // and adds the type's initial serial. Setting the text raises TextChanged, which
            // builds a pattern for the new type.
            Class_Modul.MODULTYP modultyp = ((Class_Modul.Class_MODULTYP)comboBox_ModulTyp.SelectedItem).Modultyp;
            uint snr = Class_Modul.StringToSeriennummer(FormatSeriennummer(maskedtextBox_Seriennummer.Text)) & 0xFFFFFFF;
            if (snr == 0) snr = 1;
            maskedtextBox_Seriennummer.Text = Class_Modul.SeriennummerToString(Class_Modul.ModulTypInitialSerial(modultyp) + snr, true);
        }

        private void DateTimePicker_ArchivSenden_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker upDown = (DateTimePicker)sender;
            // The designer sets Tag to "0" or "1", which picks the send time slot; a Tag that does
            // not parse is logged and the change is ignored.
            if (!int.TryParse((string)upDown.Tag, out int i))
            {
                Global.Debug(new Exception("Parse dateTimePicker_ArchivSenden.Tag failed"));
                return;
            }

            // Stored as whole minutes after midnight UTC; for example 12:00 local at UTC+1 is
            // stored as 660.
            if (mModulPattern != null) mModulPattern.Archivsendezeit[i] = (ushort)upDown.Value.ToUniversalTime().TimeOfDay.TotalMinutes;
            BerechneAnwendungskonfiguration();
        }

        /// <summary>Updates the grid height after the column header height changed.
        /// </summary>
        private void DataGridView_Template_ColumnHeadersHeightChanged(object sender, EventArgs e)
        {
            // Fits header and all rows plus 2 pixels, without the 156-pixel cap used in
            // MShowPattern.
            dataGridView_Template.Height = 2 + dataGridView_Template.ColumnHeadersHeight + dataGridView_Template.Rows.Count * dataGridView_Template.RowTemplate.Height;
        }

        private void CheckBox_ArchivSendenAutoShift_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the state; switching it on recalculates the send times at once.
            Global.RegistrySetOption(LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFT, checkBox_ArchivSendenAutoShift.Checked.ToString());
            if (checkBox_ArchivSendenAutoShift.Checked)
            {
                AutoSetSendezeiten();
            }
        }

        private void NumericUpDown_ArchivSendenAutoShift_ValueChanged(object sender, EventArgs e)
        {
            // Stores the shift value; the send times are recalculated only while auto-shift is on.
            Global.RegistrySetOption(LAST_SELECTED_FORM_NEWMODUL_AUTOSHIFTVALUE, numericUpDown_ArchivSendenAutoShift.Value.ToString());
            if (checkBox_ArchivSendenAutoShift.Checked)
            {
                AutoSetSendezeiten();
            }
        }

        private void AutoSetSendezeiten()
        {
            // Existing modules keep their send times.
            if (Modul != null) return;
            int[] lastTimes = new int[] { -1, -1 };
            if (!checkBox_ArchivSendenAutoShift.Checked) return;

            // Among the site's loggers, the one with the latest first send time supplies both base
            // times.
            foreach (Class_Modul mod in Standort.Nodes)
            {
                if (mod.IsLogger && mod.Archivsendezeit[0] > lastTimes[0])
                {
                    lastTimes[0] = mod.Archivsendezeit[0];
                    lastTimes[1] = mod.Archivsendezeit[1];
                }
            }

            // Without loggers, the current picker values are the base, so each call moves them
            // further by the shift.
            if (lastTimes[0] == -1)
            {
                lastTimes[0] = (int)dateTimePicker_ArchivSenden1.Value.ToUniversalTime().TimeOfDay.TotalMinutes;
                lastTimes[1] = (int)dateTimePicker_ArchivSenden2.Value.ToUniversalTime().TimeOfDay.TotalMinutes;
            }

            // For example a latest logger at 120 and 840 minutes with shift 5 gives 125 and 845
            // minutes after midnight UTC, shown in local time.
            DateTime now = Global.UtcDateInDaylightSavingTime;
            dateTimePicker_ArchivSenden1.Value = now.AddMinutes(lastTimes[0] + (int)numericUpDown_ArchivSendenAutoShift.Value).ToLocalTime();
            dateTimePicker_ArchivSenden2.Value = now.AddMinutes(lastTimes[1] + (int)numericUpDown_ArchivSendenAutoShift.Value).ToLocalTime();
        }
    }
}
