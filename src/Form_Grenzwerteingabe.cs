/*
 * Lets the user edit the alarm and warning limits, delays, active flags and weekly time plans of
 * one measuring channel, then writes them back and can copy them to other channels. ShowDialog
 * fills the controls through ShowValues. Its text assignments raise TextChanged and so run
 * ValidateCheck, which parses the six boxes into the public limit fields and enables the accept
 * button only while every box is valid. When the dialog returns OK, SetAlarmListValues moves those
 * fields, the two active check boxes and the time plan controls into the channel's AlarmList, and
 * the channel is saved. The same fields and controls then act as the source for copies to other
 * channels of the site, to the module group across the project, and to the master data module.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_Grenzwerteingabe : Form
    {
        /// <summary>
        /// Limits as stored after Global.ToCelsius; NaN means no limit. In this class only
        /// ValidateCheck writes them, so they hold the last parsed text, not the channel's values.
        /// </summary>
        public Double AlarmMin = Double.NaN;
        public Double AlarmMax = Double.NaN;
        public Double WarnungMin = Double.NaN;
        public Double WarnungMax = Double.NaN;
        /// <summary>
        /// Delays parsed by ValidateCheck. They are 0 until a delay box has been parsed, and a
        /// failed parse also leaves 0 while the box turns red.
        /// </summary>
        public Int32 AlarmVerzögerung;
        public Int32 WarnungVerzögerung;

        public Form_Grenzwerteingabe()
        {
            InitializeComponent();
        }

        private void Form_Grenzwerteingabe_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads the time plan of each type in AlarmList.StandartAlarmTypeList into the matching
        /// schedule group box. Control names serve as keys: the text after "dateTimePicker_Alarm"
        /// or "checkBox_Alarm" (or the Warnung prefix) goes to GetPlan or GetMask. For example,
        /// dateTimePicker_AlarmMontagBis gives "MontagBis" and checkBox_AlarmMontag gives "Montag",
        /// so renaming a control changes which entry it reads.
        /// </summary>
        public void ShowAlarmTimePlan(AlarmList alarmList)
        {            
            foreach (AlarmTyp AT in AlarmList.StandartAlarmTypeList)
            {
                Class_Zeitplan Zeitplan = alarmList[AT].TimePlan;
                // Every type other than Alarm uses the Warnung prefix and the Warnung group box.
                String type = AT == AlarmTyp.Alarm ? "Alarm" : "Warnung";
                foreach (Control control in AT == AlarmTyp.Alarm ? groupBox_AlarmZeitplan.Controls : groupBox_WarnungZeitplan.Controls)
                {
                    // The exact type comparison lets the labels in the group pass untouched; only
                    // plain DateTimePicker and CheckBox controls are handled.
                    if (control.GetType() == typeof(DateTimePicker))
                    {
                        DateTimePicker dateTimePicker = (DateTimePicker)control;
                        // The stored span is added to a fixed day so that the picker gets a full
                        // DateTime. A span of 07:30 becomes 07:30 on that day, and
                        // SetAlarmTimePlan later reads back only its TimeOfDay.
                        dateTimePicker.Value = new DateTime(2000, 1, 1).Add(Zeitplan.GetPlan(dateTimePicker.Name.Substring(("dateTimePicker_" + type).Length) ));
                    }
                    if (control.GetType() == typeof(CheckBox))
                    {
                        CheckBox checkBox = (CheckBox)control;
                        checkBox.Checked = Zeitplan.GetMask(checkBox.Name.Substring(("checkBox_" + type).Length));
                    }
                }

            } 
        }

        /// <summary>
        /// Inverse of ShowAlarmTimePlan: writes each picker's time and each check box state into
        /// the given list's time plans, using the same name-derived keys. It reads this form's
        /// controls, not the list, so calling it for another channel copies this dialog's schedule
        /// to that channel.
        /// </summary>
        public void SetAlarmTimePlan(AlarmList alarmList)
        {
            foreach (AlarmTyp AT in AlarmList.StandartAlarmTypeList)
            {
                Class_Zeitplan Zeitplan = alarmList[AT].TimePlan;
                String type = AT == AlarmTyp.Alarm ? "Alarm" : "Warnung";
                foreach (Control control in AT == AlarmTyp.Alarm ? groupBox_AlarmZeitplan.Controls : groupBox_WarnungZeitplan.Controls)
                {
                    if (control.GetType() == typeof(DateTimePicker))
                    {
                        DateTimePicker dateTimePicker = (DateTimePicker)control;
                        // Only the time of day is stored; the picker's date part is dropped.
                        alarmList[AT].TimePlan.SetPlan( dateTimePicker.Name.Substring(("dateTimePicker_" + type).Length), dateTimePicker.Value.TimeOfDay.Duration());
                    }
                    if (control.GetType() == typeof(CheckBox))
                    {
                        CheckBox checkBox = (CheckBox)control;
                        alarmList[AT].TimePlan.SetMask(checkBox.Name.Substring(("checkBox_" + type).Length), checkBox.Checked);
                    }
                }
            }
        }


        /// <summary>
        /// Shows the dialog modally for one channel and applies the result. The header, unit
        /// suffixes, ShowValues and the module-specific settings are prepared before
        /// base.ShowDialog. Everything after it runs only for OK; Cancel returns without changing
        /// or saving the channel.
        /// </summary>
        public DialogResult ShowDialog(Class_Messkanal Messkanal)
        {
            // Replaces the placeholders of the localized header with the names of the channel,
            // module, site and project. This follows Messkanal.Modul.Standort.Projekt, so every
            // link in that chain must be set.
            label_what.Text = language.Form_LogIt_Kanalgrenzwerte
                .Replace("<kanal>", Messkanal.Bezeichnung)
                .Replace("<modul>", Messkanal.Modul.Bezeichnung)
                .Replace("<standort>", Messkanal.Modul.Standort.Bezeichnung)
                .Replace("<projekt>", Messkanal.Modul.Standort.Projekt.Bezeichnung);
            
            // Appends the channel's unit in brackets to the caption of each limit label.
            label_AlarmMinimum.Text += " [" + Messkanal.Einheit_ToLocalString() + "]";
            label_AlarmMaximum.Text += " [" + Messkanal.Einheit_ToLocalString() + "]";
            label_WarnungMinimum.Text += " [" + Messkanal.Einheit_ToLocalString() + "]";
            label_WarnungMaximum.Text += " [" + Messkanal.Einheit_ToLocalString() + "]";

            // Setting the text boxes raises TextChanged, so ValidateCheck runs here. It fills
            // AlarmMin, AlarmMax, WarnungMin, WarnungMax and the delays from the displayed text
            // before the user edits anything.
            ShowValues(Messkanal.alarmList);

            // Only sensor/actuator modules show the alarm-reporter option, preset from the
            // module's IsAlarmMelder; for every other module type the check box is hidden.
            if (Messkanal.Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
            {
                checkBox_Alarmmelder.Checked = ((Class_Sensoraktormodul)Messkanal.Modul).IsAlarmMelder; 
            }
            else
            {
                checkBox_Alarmmelder.Visible = false; 
            }


            // Must come after ShowValues. ValidateCheck can enable the accept button, and
            // disabling it afterwards keeps TCHECKMODUL channels read-only.
            if (Messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
            {
                SetTcheckerDisabled();
            }
            // An empty module group name disables the group copy option. The name replaces the
            // <modulgruppe> placeholder in that option's caption.
            checkBox_doAllChannelInModuleGroup.Enabled = Messkanal.Modul.Modulgruppenbezeichnung != "";
            checkBox_doAllChannelInModuleGroup.Text = checkBox_doAllChannelInModuleGroup.Text.Replace("<modulgruppe>", Messkanal.Modul.Modulgruppenbezeichnung); 

            // Blocks until the accept or cancel button closes the form through its DialogResult.
            DialogResult result = base.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The source channel is applied and saved before any copy. If a later copy throws,
                // this channel is already stored.
                SetAlarmListValues(Messkanal.alarmList);

                if (Messkanal.Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                {  
                    ((Class_Sensoraktormodul)Messkanal.Modul).IsAlarmMelder = checkBox_Alarmmelder.Checked;
                }

                // Schreiben der Einstellungen für den Kanal
                Messkanal.Save("", null);

                // Copies within the site. A real channel goes to the channel of the same Datentyp
                // on other modules of the same type; a virtual channel goes to virtual channels of
                // the same Kanaltyp.
                if (checkBox_doAllChannelInSite.Checked)
                {
                    if (Messkanal.IsRealerMesskanal())
                    {
                        CopyValuesReal(Messkanal);   
                    }
                    else
                    {
                        CopyValuesVirtuel(Messkanal);
                    }
                }

                // Walks every site of the project, including the channel's own site. It picks
                // modules that have the same group name and module type and are not the source
                // module.
                if (checkBox_doAllChannelInModuleGroup.Checked)
                {
                    foreach (Class_Standort modulgruppenStandort in Messkanal.Modul.Standort.Projekt.Nodes)
                    {
                        foreach (Class_Modul nextModule in modulgruppenStandort.Nodes)
                        {
                            // The cast to object forces a reference comparison, so only the source
                            // module instance itself is excluded.
                            if (nextModule.Modulgruppenbezeichnung == Messkanal.Modul.Modulgruppenbezeichnung &&
                                (object) nextModule != (object) Messkanal.Modul &&
                                nextModule.Modultyp == Messkanal.Modul.Modultyp)
                            {
                                // Here mixed-signal modules must have exactly equal
                                // Anwendungskonfiguration values; unlike CopyValuesReal, no mask
                                // is applied.
                                if (nextModule.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL)
                                    if (((Class_Mixedsignalmodul) nextModule).Anwendungskonfiguration != ((Class_Mixedsignalmodul) Messkanal.Modul).Anwendungskonfiguration)
                                        continue; // do not copy theshold is the application is not the same on the modules
                                // The target channel is looked up by the source channel's
                                // Datentyp; a module without such a channel is logged and skipped.
                                Class_Messkanal realCopyReadChannel = nextModule.GetRealenMesskanal(Messkanal.Datentyp);
                                if (realCopyReadChannel == null)
                                {
                                    Global.Debug(Messkanal.Datentyp + " not found in " + nextModule.Bezeichnung);
                                    continue;
                                }
                                // The same assignments as SetAlarmListValues, applied to the
                                // target's list.
                                Alarm CopyAlarm = realCopyReadChannel.alarmList[AlarmTyp.Alarm];
                                CopyAlarm.MinGrenzwert = AlarmMin;
                                CopyAlarm.MaxGrenzwert = AlarmMax;
                                CopyAlarm.Verzögerung = AlarmVerzögerung;
                                CopyAlarm.Active = AlarmActive;
                                Alarm CopyWarning = realCopyReadChannel.alarmList[AlarmTyp.Warning];
                                CopyWarning.MinGrenzwert = WarnungMin;
                                CopyWarning.MaxGrenzwert = WarnungMax;
                                CopyWarning.Verzögerung = WarnungVerzögerung;
                                CopyWarning.Active = WarnungActive;

                                // Copies this dialog's schedule controls into the target list.
                                SetAlarmTimePlan(realCopyReadChannel.alarmList);
                                if (realCopyReadChannel.Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                                {
                                    ((Class_Sensoraktormodul) realCopyReadChannel.Modul).IsAlarmMelder = checkBox_Alarmmelder.Checked;
                                }
                                // Each target is saved on its own, right after it is updated.
                                realCopyReadChannel.Save("", null);

                            }
                        }
                    }

                    // copy also to master data
                    Class_Modul stammdatenmodul = Messkanal.Modul.Standort.Projekt.Stammdatenmodul(Messkanal.Modul.StammdatenID);
                    // The master data module is found by the source module's StammdatenID. A
                    // missing module or a missing channel is only logged and changes nothing.
                    if (stammdatenmodul != null)
                    {
                        Class_Messkanal realCopyMasterDataReadChannel = stammdatenmodul.GetRealenMesskanal(Messkanal.Datentyp);
                        if (realCopyMasterDataReadChannel != null)
                        {
                            Alarm CopyAlarm = realCopyMasterDataReadChannel.alarmList[AlarmTyp.Alarm];
                            CopyAlarm.MinGrenzwert = AlarmMin;
                            CopyAlarm.MaxGrenzwert = AlarmMax;
                            CopyAlarm.Verzögerung = AlarmVerzögerung;
                            CopyAlarm.Active = AlarmActive;
                            Alarm CopyWarning = realCopyMasterDataReadChannel.alarmList[AlarmTyp.Warning];
                            CopyWarning.MinGrenzwert = WarnungMin;
                            CopyWarning.MaxGrenzwert = WarnungMax;
                            CopyWarning.Verzögerung = WarnungVerzögerung;
                            CopyWarning.Active = WarnungActive;

                            SetAlarmTimePlan(realCopyMasterDataReadChannel.alarmList);
                            if (realCopyMasterDataReadChannel.Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                            {
                                ((Class_Sensoraktormodul) realCopyMasterDataReadChannel.Modul).IsAlarmMelder =
                                    checkBox_Alarmmelder.Checked;
                            }

                            realCopyMasterDataReadChannel.Save("", null);
                        }
                        else
                        {
                            Global.Debug("Set threshold: Measuring channel of master data not found");
                        }
                    }
                    else
                    {
                        Global.Debug("Set threshold: Master data not found");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Virtual copy: visits every channel of every module in the source's site. It updates
        /// channels that are not real and share the source's Kanaltyp, skipping the source by
        /// reference. Unlike the real copy, it leaves the alarm-reporter flag unchanged.
        /// </summary>
        private void CopyValuesVirtuel(Class_Messkanal Messkanal)
        {
            foreach (Class_Modul targetModul in Messkanal.Modul.Standort.Nodes)
            {
                foreach (Class_Messkanal nextMessKanal in targetModul.Messkanäle)
                {
                    if ((object) nextMessKanal == (object) Messkanal || nextMessKanal.IsRealerMesskanal() ||
                        nextMessKanal.Kanaltyp != Messkanal.Kanaltyp) continue;
                    Alarm CopyAlarm = nextMessKanal.alarmList[AlarmTyp.Alarm];
                    CopyAlarm.MinGrenzwert = AlarmMin;
                    CopyAlarm.MaxGrenzwert = AlarmMax;
                    CopyAlarm.Verzögerung = AlarmVerzögerung;
                    CopyAlarm.Active = AlarmActive;
                    Alarm CopyWarning = nextMessKanal.alarmList[AlarmTyp.Warning];
                    CopyWarning.MinGrenzwert = WarnungMin;
                    CopyWarning.MaxGrenzwert = WarnungMax;
                    CopyWarning.Verzögerung = WarnungVerzögerung;
                    CopyWarning.Active = WarnungActive;

                    SetAlarmTimePlan(nextMessKanal.alarmList);
                    nextMessKanal.Save("", null);
                }
            }
        }


        /// <summary>
        /// Real copy: for each other module of the same type in the site, it takes the real channel
        /// with the source's Datentyp. That channel receives the dialog's limits, delays, active
        /// flags and schedule, plus the alarm-reporter flag for sensor/actuator modules.
        /// </summary>
        private void CopyValuesReal(Class_Messkanal Messkanal)
        {
            foreach (Class_Modul targetModul in Messkanal.Modul.Standort.Nodes)
            {
                if ((object)targetModul != (object)Messkanal.Modul && targetModul.Modultyp == Messkanal.Modul.Modultyp)
                {
                    // For mixed-signal modules, only the bits kept by the mask 0x3FFF are
                    // compared. For example, 0x4001 and 0x0001 both mask to 0x0001 and count as
                    // equal. A mismatch is logged with both values in hex, and that module is
                    // skipped.
                    if (targetModul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL)
                        if ((((Class_Mixedsignalmodul)targetModul).Anwendungskonfiguration & 0x3FFF) != (((Class_Mixedsignalmodul)Messkanal.Modul).Anwendungskonfiguration & 0x3FFF))
                        {
                            // The logged values are the unmasked configurations.
                            ushort SourceAppKonfig = Messkanal.Modul.Anwendungskonfiguration;
                            ushort TargetAppKonfig = ((Class_Mixedsignalmodul)targetModul).Anwendungskonfiguration;
                            Global.Debug("Grenzwertübernahme Anwendungskonfiguration von Modul " + targetModul.FullSlashName + " = " + TargetAppKonfig.ToString("X4")
                                + " ungleich der Anwendungskonfiguration von Modul " + SourceAppKonfig.ToString("X4") + ". Die Übernahme wird nicht durchgeführt.");
                            continue; // do not copy theshold is the application is not the same on the modules
                        }
                    Class_Messkanal CopyMessKanal = targetModul.GetRealenMesskanal(Messkanal.Datentyp);
                    if (CopyMessKanal == null)
                    {
                        Global.Debug(Messkanal.Datentyp + " not found in " + targetModul.Bezeichnung);
                        continue;
                    }
                    Alarm CopyAlarm = CopyMessKanal.alarmList[AlarmTyp.Alarm];
                    CopyAlarm.MinGrenzwert = AlarmMin;
                    CopyAlarm.MaxGrenzwert = AlarmMax;
                    CopyAlarm.Verzögerung = AlarmVerzögerung;
                    CopyAlarm.Active = AlarmActive;
                    Alarm CopyWarning = CopyMessKanal.alarmList[AlarmTyp.Warning];
                    CopyWarning.MinGrenzwert = WarnungMin;
                    CopyWarning.MaxGrenzwert = WarnungMax;
                    CopyWarning.Verzögerung = WarnungVerzögerung;
                    CopyWarning.Active = WarnungActive;

                    SetAlarmTimePlan(CopyMessKanal.alarmList);

                    if (CopyMessKanal.Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                    {
                        ((Class_Sensoraktormodul)CopyMessKanal.Modul).IsAlarmMelder = checkBox_Alarmmelder.Checked;
                    }
                    CopyMessKanal.Save("", null);
                }
            }
        }

        /// <summary>
        /// Disables both limit groups, the function options, the header and the accept button, so
        /// only the cancel button still acts.
        /// </summary>
        private void SetTcheckerDisabled()
        {
            groupBox_Warnung.Enabled = false;
            groupBox_Alarm.Enabled = false;
            groupBox_Funktionen.Enabled = false;
            label_what.Enabled = false;
            button_Übernehmen.Enabled = false;
        }

        /// <summary>
        /// Moves the parsed fields and both active check boxes into the Alarm and Warning entries,
        /// then writes the schedule. It relies on ValidateCheck having run after the last edit,
        /// which the enabled accept button implies.
        /// </summary>
        private void SetAlarmListValues(AlarmList alarmList)
        {
            Alarm alarm = alarmList[AlarmTyp.Alarm];

            alarm.MinGrenzwert = AlarmMin;
            alarm.MaxGrenzwert = AlarmMax;
            alarm.Verzögerung = AlarmVerzögerung;
            alarm.Active = AlarmActive;

            Alarm warn = alarmList[AlarmTyp.Warning];

            warn.MinGrenzwert = WarnungMin;
            warn.MaxGrenzwert = WarnungMax;
            warn.Verzögerung = WarnungVerzögerung;
            warn.Active = WarnungActive;
            
            SetAlarmTimePlan(alarmList);
        }

        /// <summary>
        /// Fills the controls from the list. A NaN limit is shown as language.Nicht_definiert; any
        /// other limit is passed through Global.ToLocalTemperature with argument 2. Delays are
        /// shown as plain integers.
        /// </summary>
        private void ShowValues(AlarmList alarmList)
        {
            checkBox_AlarmAktiv.Checked = alarmList[AlarmTyp.Alarm].Active;

            textBox_AlarmMinimum.Text = (Double.IsNaN(alarmList[AlarmTyp.Alarm].MinGrenzwert) ?
                language.Nicht_definiert : Global.ToLocalTemperature(alarmList[AlarmTyp.Alarm].MinGrenzwert, 2).ToString());

            textBox_AlarmMaximum.Text = (Double.IsNaN(alarmList[AlarmTyp.Alarm].MaxGrenzwert) ?
                language.Nicht_definiert : Global.ToLocalTemperature(alarmList[AlarmTyp.Alarm].MaxGrenzwert, 2).ToString());

            textBox_AlarmVerzögerung.Text = alarmList[AlarmTyp.Alarm].Verzögerung.ToString();

            // Both schedule groups are made visible unconditionally.
            groupBox_AlarmZeitplan.Visible = true;
            
            checkBox_WarnungAktiv.Checked = alarmList[AlarmTyp.Warning].Active;

            textBox_WarnungMinimum.Text = (Double.IsNaN(alarmList[AlarmTyp.Warning].MinGrenzwert) ?
                language.Nicht_definiert : Global.ToLocalTemperature(alarmList[AlarmTyp.Warning].MinGrenzwert, 2).ToString());

            textBox_WarnungMaximum.Text = (Double.IsNaN(alarmList[AlarmTyp.Warning].MaxGrenzwert) ?
                language.Nicht_definiert : Global.ToLocalTemperature(alarmList[AlarmTyp.Warning].MaxGrenzwert, 2).ToString());

            textBox_WarnungVerzögerung.Text = alarmList[AlarmTyp.Warning].Verzögerung.ToString();

            groupBox_WarnungZeitplan.Visible = true;

            // The schedule is loaded last; its controls have no handlers that trigger validation.
            ShowAlarmTimePlan(alarmList);
        }

        /// <summary>
        /// Leaving an empty limit box fills in the Nicht_definiert text. ValidateCheck treats that
        /// text and an empty box alike, as NaN. Focus is never held, because e.Cancel is not set.
        /// </summary>
        private void TextBox_GW_Validating(object sender, CancelEventArgs e)
        {
            TextBox tB = (TextBox)sender;
            if (tB.Text == "")
            {
                tB.Text = language.Nicht_definiert;
            }
        }

        /// <summary>
        /// Any limit edit re-checks all six boxes, because the min/max and warning/alarm rules span
        /// several boxes.
        /// </summary>
        private void TextBox_GW_TextChanged(object sender, EventArgs e)
        {
            ValidateCheck(); 
        }

        /// <summary>
        /// The delay boxes share the same full check.
        /// </summary>
        private void TextBox_Verzögerung_TextChanged(object sender, EventArgs e)
        {
            ValidateCheck();
        }

        /// <summary>
        /// The active flags are read live from the check boxes when the dialog applies and copies
        /// values.
        /// </summary>
        private Boolean AlarmActive
        {
            get { return checkBox_AlarmAktiv.Checked; }
            set { checkBox_AlarmAktiv.Checked = value; }
        }

        private Boolean WarnungActive
        {
            get { return checkBox_WarnungAktiv.Checked; }
            set { checkBox_WarnungAktiv.Checked = value; }
        }

        /// <summary>
        /// Re-parses all six boxes on every call. Each box turns red with an explanatory tooltip,
        /// or returns to the window color with no tooltip. The background color is the only error
        /// state, and the accept button is derived from it at the end. Order: alarm limits, alarm
        /// min/max check, alarm delay, the same three for the warning, then the
        /// warning-inside-alarm checks.
        /// </summary>
        private void ValidateCheck()
        {
            // The undefined text or an empty box means no limit: the field becomes NaN with no
            // error.
            if (textBox_AlarmMinimum.Text == language.Nicht_definiert || textBox_AlarmMinimum.Text == "")
            {
                AlarmMin = Double.NaN;
                toolTip.SetToolTip(textBox_AlarmMinimum, null);
                textBox_AlarmMinimum.BackColor = System.Drawing.SystemColors.Window;

            }
            else if (Double.TryParse(textBox_AlarmMinimum.Text, out AlarmMin))
            {
                // A parsed number is passed through Global.ToCelsius with argument 1 before it is
                // stored.
                AlarmMin = Global.ToCelsius(AlarmMin, 1);
                toolTip.SetToolTip(textBox_AlarmMinimum, null);
                textBox_AlarmMinimum.BackColor = System.Drawing.SystemColors.Window;

            }
            else
            {
                // A failed TryParse has set AlarmMin to 0. That stale value is harmless only
                // because the red box keeps the accept button disabled.
                toolTip.SetToolTip(textBox_AlarmMinimum, language.Form_Grenzwerteingabe_InterpretErr);
                textBox_AlarmMinimum.BackColor = System.Drawing.Color.Red;
            }


            if (textBox_AlarmMaximum.Text == language.Nicht_definiert || textBox_AlarmMaximum.Text == "")
            {
                AlarmMax = Double.NaN;
                toolTip.SetToolTip(textBox_AlarmMaximum, null);
                textBox_AlarmMaximum.BackColor = System.Drawing.SystemColors.Window;

            }
            else if (Double.TryParse(textBox_AlarmMaximum.Text, out AlarmMax))
            {
                AlarmMax = Global.ToCelsius(AlarmMax, 1);
                toolTip.SetToolTip(textBox_AlarmMaximum, null);
                textBox_AlarmMaximum.BackColor = System.Drawing.SystemColors.Window;

            }
            else
            {
                toolTip.SetToolTip(textBox_AlarmMaximum, language.Form_Grenzwerteingabe_InterpretErr);
                textBox_AlarmMaximum.BackColor = System.Drawing.Color.Red;
            }

            // This runs only when both bounds parsed. Comparisons with NaN are false, so one
            // undefined bound never triggers it. Equal values are rejected too: min 20 and max 20
            // turn both boxes red.
            if (textBox_AlarmMinimum.BackColor == System.Drawing.SystemColors.Window &&
                textBox_AlarmMaximum.BackColor == System.Drawing.SystemColors.Window && AlarmMin >= AlarmMax)
            {
                toolTip.SetToolTip(textBox_AlarmMinimum, language.Form_Grenzwerteingabe_MinGrößerMax);
                textBox_AlarmMinimum.BackColor = System.Drawing.Color.Red;
                toolTip.SetToolTip(textBox_AlarmMaximum, language.Form_Grenzwerteingabe_MinGrößerMax);
                textBox_AlarmMaximum.BackColor = System.Drawing.Color.Red;
            }

            // The delay must be a non-negative integer. "-5" parses but gets the positive-integer
            // message; "abc" gets the integer message.
            if (Int32.TryParse(textBox_AlarmVerzögerung.Text, out AlarmVerzögerung))
            {
                if (AlarmVerzögerung >= 0)
                {
                    toolTip.SetToolTip(textBox_AlarmVerzögerung, null);
                    textBox_AlarmVerzögerung.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    toolTip.SetToolTip(textBox_AlarmVerzögerung, language.Form_Grenzwerteingabe_PosIntInterpretErr);
                    textBox_AlarmVerzögerung.BackColor = System.Drawing.Color.Red;
                }
            }
            else
            {
                toolTip.SetToolTip(textBox_AlarmVerzögerung, language.Form_Grenzwerteingabe_IntInterpretErr);
                textBox_AlarmVerzögerung.BackColor = System.Drawing.Color.Red;
            }

            
            // Warning limits follow the same rules as the alarm limits.
            if (textBox_WarnungMinimum.Text == language.Nicht_definiert || textBox_WarnungMinimum.Text == "")
            {
                WarnungMin = Double.NaN;
                toolTip.SetToolTip(textBox_WarnungMinimum, null);
                textBox_WarnungMinimum.BackColor = System.Drawing.SystemColors.Window;

            }
            else if (Double.TryParse(textBox_WarnungMinimum.Text, out WarnungMin))
            {
                WarnungMin = Global.ToCelsius(WarnungMin, 1);
                toolTip.SetToolTip(textBox_WarnungMinimum, null);
                textBox_WarnungMinimum.BackColor = System.Drawing.SystemColors.Window;

            }
            else
            {
                toolTip.SetToolTip(textBox_WarnungMinimum, language.Form_Grenzwerteingabe_InterpretErr);
                textBox_WarnungMinimum.BackColor = System.Drawing.Color.Red;
            }


            if (textBox_WarnungMaximum.Text == language.Nicht_definiert || textBox_WarnungMaximum.Text == "")
            {
                WarnungMax = Double.NaN;
                toolTip.SetToolTip(textBox_WarnungMaximum, null);
                textBox_WarnungMaximum.BackColor = System.Drawing.SystemColors.Window;

            }
            else if (Double.TryParse(textBox_WarnungMaximum.Text, out WarnungMax))
            {
                WarnungMax = Global.ToCelsius(WarnungMax, 1);
                toolTip.SetToolTip(textBox_WarnungMaximum, null);
                textBox_WarnungMaximum.BackColor = System.Drawing.SystemColors.Window;

            }
            else
            {
                toolTip.SetToolTip(textBox_WarnungMaximum, language.Form_Grenzwerteingabe_InterpretErr);
                textBox_WarnungMaximum.BackColor = System.Drawing.Color.Red;
            }

            if (textBox_WarnungMinimum.BackColor == System.Drawing.SystemColors.Window &&
                textBox_WarnungMaximum.BackColor == System.Drawing.SystemColors.Window && WarnungMin >= WarnungMax)
            {
                toolTip.SetToolTip(textBox_WarnungMinimum, language.Form_Grenzwerteingabe_MinGrößerMax);
                textBox_WarnungMinimum.BackColor = System.Drawing.Color.Red;
                toolTip.SetToolTip(textBox_WarnungMaximum, language.Form_Grenzwerteingabe_MinGrößerMax);
                textBox_WarnungMaximum.BackColor = System.Drawing.Color.Red;
            }

            if (Int32.TryParse(textBox_WarnungVerzögerung.Text, out WarnungVerzögerung))
            {
                if (WarnungVerzögerung >= 0)
                {
                    toolTip.SetToolTip(textBox_WarnungVerzögerung, null);
                    textBox_WarnungVerzögerung.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    toolTip.SetToolTip(textBox_WarnungVerzögerung, language.Form_Grenzwerteingabe_PosIntInterpretErr);
                    textBox_WarnungVerzögerung.BackColor = System.Drawing.Color.Red;
                }
            }
            else
            {
                toolTip.SetToolTip(textBox_WarnungVerzögerung, language.Form_Grenzwerteingabe_IntInterpretErr);
                textBox_WarnungVerzögerung.BackColor = System.Drawing.Color.Red;
            }


            // Warning limits must lie within defined alarm limits, compared as stored. With an
            // alarm range of 0 to 30, a warning max of 35 gets MaxWarnMaxAlarm and one of -2 gets
            // MaxWarnMinAlarm. The BackColor guard keeps only the first error message on a box.
            if (!Double.IsNaN(WarnungMax))
            {
                if (!Double.IsNaN(AlarmMax) && WarnungMax > AlarmMax && textBox_WarnungMaximum.BackColor == System.Drawing.SystemColors.Window)
                {
                    toolTip.SetToolTip(textBox_WarnungMaximum, language.Form_Grenzwerteingabe_MaxWarnMaxAlarm); 
                    textBox_WarnungMaximum.BackColor = System.Drawing.Color.Red;
                }
                if (!Double.IsNaN(AlarmMin) && WarnungMax < AlarmMin && textBox_WarnungMaximum.BackColor == System.Drawing.SystemColors.Window)
                {
                    toolTip.SetToolTip(textBox_WarnungMaximum, language.Form_Grenzwerteingabe_MaxWarnMinAlarm);
                    textBox_WarnungMaximum.BackColor = System.Drawing.Color.Red;
                }
            }

            // The warning minimum may not lie above the alarm maximum or below the alarm minimum.
            if (!Double.IsNaN(WarnungMin))
            {

                if (!Double.IsNaN(AlarmMax) && WarnungMin > AlarmMax && textBox_WarnungMinimum.BackColor == System.Drawing.SystemColors.Window)
                {
                    toolTip.SetToolTip(textBox_WarnungMinimum, language.Form_Grenzwerteingabe_MinWarnMaxAlarm); 
                    textBox_WarnungMinimum.BackColor = System.Drawing.Color.Red;
                }
                if (!Double.IsNaN(AlarmMin) && WarnungMin < AlarmMin && textBox_WarnungMinimum.BackColor == System.Drawing.SystemColors.Window)
                {
                    toolTip.SetToolTip(textBox_WarnungMinimum, language.Form_Grenzwerteingabe_MinWarnMinAlarm);
                    textBox_WarnungMinimum.BackColor = System.Drawing.Color.Red;
                }
            }

            // Accept only when all six boxes still have the window color.
            button_Übernehmen.Enabled = (textBox_AlarmMaximum.BackColor == System.Drawing.SystemColors.Window &&
                textBox_AlarmMinimum.BackColor == System.Drawing.SystemColors.Window &&
                textBox_AlarmVerzögerung.BackColor == System.Drawing.SystemColors.Window &&
                textBox_WarnungMaximum.BackColor == System.Drawing.SystemColors.Window &&
                textBox_WarnungMinimum.BackColor == System.Drawing.SystemColors.Window &&
                textBox_WarnungVerzögerung.BackColor == System.Drawing.SystemColors.Window);
        }

        /// <summary>
        /// Empty on purpose: the button's DialogResult closes the dialog, and ShowDialog applies
        /// the values after base.ShowDialog returns.
        /// </summary>
        private void Button_Übernehmen_Click(object sender, EventArgs e)
        {
        }
    }
}
