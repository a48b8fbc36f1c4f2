/*
 * Performs the main window's one-time startup when the start timer fires, then keeps the timetable
 * status label's colour in step with the weekly timetable list. The tick handler first does the
 * shared initialisation and fills the navigation tree; if either reports failure it returns and
 * the rest of the form stays unconfigured. It then restores menu checks, combo selections, chart
 * zoom, the reader connection, the splitter position and the radio channel from the registry and
 * the command line. Several change handlers are attached only after their control has been
 * restored, so restoring a value does not run them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime;
using static Seldarel.AlnoNex.Global;
using static Seldarel.AlnoNex.Communicator;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        /// <summary>
        /// Runs the whole startup sequence; the order matters because later steps use state that
        /// earlier calls set up, such as the tree filled before nodes are selected.
        /// </summary>
        private void Timer_StartApplication_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first keeps the startup from running again on the next tick.
            timer_StartApplication.Stop();

            // Win32 call: ES_CONTINUOUS keeps the requested state until the next such call, and
            // ES_SYSTEM_REQUIRED stops the machine from going to sleep while the program runs.
            SetThreadExecutionState(
                  esFlags: 0x80000001u); // ES_CONTINUOUS | ES_SYSTEM_REQUIRED

            seriesReport = new SeriesReports();

            Class_Logger.ReadOutCallback = ReadOutCallback;

            comboBox_Befehl.MouseWheel += ComboBox_Befehl_MouseWheel;

            WeekTimeTableList.Changed += WeekTimeTableList_Changed;

            // If the shared initialisation fails, the rest of the startup is skipped.
            if (!InitAlnoNex(this, ParseProtokol, textBox_debug, toolStripStatusLabel_TTPstatus, textBox_Konfigurationsdebug, Assembly.GetExecutingAssembly()))
                return;

            // Outside debug mode the debug tab is taken out of the tab control entirely, not just
            // hidden.
            if (!Debug_Mode)
            {
                tabControl_Main.TabPages.Remove(tabPage_Debug);
                nullwerteLöschenToolStripMenuItem.Visible = true;
            }

            Debug("GCSettings.LatencyMode = " + GCSettings.LatencyMode, DebugRegion.None);

            // When no password is stored yet, a default one is written so later reads find a
            // value.
            if (RegistryGetOption("Password") == "")
            {
                RegistrySetOption("Password", "AlnoNex");
            }

            // Registry flags are compared with bool.ToString(), i.e. "False" or "True"; a missing
            // or other value leaves the designer's default check state unchanged.
            if (RegistryGetOption(RegKey.LAST_SELECTED_UNKNOWN_FILTER) == false.ToString())
            {
                unbekanntToolStripMenuItem.Checked = false;
            }

            if (RegistryGetOption(RegKey.LAST_SELECTED_PLACED_FILTER) == false.ToString())
            {
                AnzeigeÜbersichtPlatziertToolStripMenuItem.Checked = false;
            }

            if (RegistryGetOption(RegKey.LAST_SELECTED_EXPANDED_FILTER) == false.ToString())
            {
                nuraufgeklapptToolStripMenuItem.Checked = false;
            }

            if (RegistryGetOption(RegKey.LAST_SELECTED_ZEIGE_STAMMDATEN) == true.ToString())
            {
                ZeigeStammdatenToolStripMenuItem.Checked = true;
            }

            if (RegistryGetOption(RegKey.LAST_SELECTED_DIRECT_LABELPRINT) == true.ToString())
            {
                etikettenDirektruckToolStripMenuItem.Checked = true;
            }
            if (RegistryGetOption(RegKey.LAST_SELECTED_CARPET_PLOT) == true.ToString())
            {
                carpetPlotToolStripMenuItem.Checked = true;
            }

            // Any stored carpet-plot type other than the two known names, including none, falls
            // back to the display scale.
            if (RegistryGetOption(RegKey.LAST_SELECTED_CARPET_PLOT_TYPE) == "Anzeigenskala")
            {
                anzeigenskalaToolStripMenuItem.Checked = true;
            }
            else if (RegistryGetOption(RegKey.LAST_SELECTED_CARPET_PLOT_TYPE) == "Grenzwertskala")
            {
                grenzwertskalaToolStripMenuItem.Checked = true;
            }
            else
            {
                anzeigenskalaToolStripMenuItem.Checked = true;
            }

            // Uses the stored sharpen index if one can be read, otherwise the first entry; the
            // handler is attached afterwards so this restore does not run it.
            if (RegistryGetOptionValue(out int index, RegKey.LAST_SELECTED_CARPET_SHARPEN))
            {
                toolStripComboBox_CarpetSharpen.SelectedIndex = index;
            }
            else
            {
                toolStripComboBox_CarpetSharpen.SelectedIndex = 0;
            }
            toolStripComboBox_CarpetSharpen.SelectedIndexChanged += ToolStripComboBox_CarpetSharpen_SelectedIndexChanged;

            inbetriebnahmeToolStripMenuItem.Visible = true;

            gradFahrenheitToolStripMenuItem.Checked = Fahrenheit;

            // Default statistics range runs from midnight one month ago to the last second of
            // today, e.g. 15 Mar 00:00:00 up to 15 Apr 23:59:59 when run on 15 Apr.
            dateTimePicker_Statistik_von.Value = DateTime.Now.Date.AddMonths(-1);
            dateTimePicker_Statistik_bis.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

            // The statistics refresh runs on its own named thread so it does not block the UI
            // thread.
            renewStatistikThread = new Thread(new ThreadStart(RenewStatistic_Thread)) { Name = "StatisticThread" };
            renewStatistikThread.Start();

            // Receiver mode is on unless the registry holds exactly "False"; the result is copied
            // to both the LVR and TTR online flags.
            receiverToolStripMenuItem.Checked = (RegistryGetOption(RegKey.LAST_SELECTED_RECEIVER_MODE) != false.ToString());
            Class_LVR.Online = TTR.Online = receiverToolStripMenuItem.Checked;

            receiverüberwachungToolStripMenuItem.Checked = (RegistryGetOption(RegKey.LAST_SELECTED_RECEIVER_MONITORING) == true.ToString());

            Class_LVR.PollCountChanged += LVR_PollCountChanged;

            ttr = new TTR(this, null);

            LVRkonfigurierenToolStripMenuItem.Enabled = lvr.InitOK;

            // The table grid is bound through a BindingSource over the table view list, and the
            // columns are then set up once without the measurement-channel argument.
            dataGridView_Tabellenansicht.DataSource = new BindingSource(Tabellenansicht, null);
            Class_Tabelle_Row.SetColumns(dataGridView_Tabellenansicht, null, manupulationsprüfungToolStripMenuItem.Checked);
            // Mono binds the grid again when it is first shown and names the columns after the
            // row's properties; the names the table code looks up are set again then.
            dataGridView_Tabellenansicht.DataBindingComplete += (s, ev) => Class_Tabelle_Row.SetColumns(dataGridView_Tabellenansicht, showMesskanal, manupulationsprüfungToolStripMenuItem.Checked);

            foreach (DataGridViewColumn Col in dataGridView_TTRE.Columns)
                Col.ToolTipText = language.RuR_TooltipText;

            toolStripComboBox_Sprache.Items.AddRange(CULTURE_STRING);

            if (!FillTreeView_Main(true))
                return;

            // Holidays are loaded from the database path, so this has to follow the initialisation
            // that sets that path.
            feiertage = new Feiertage(DB.Path);

            // When CloseAdminRights returns true, the TTP port is closed, the status bar shows it
            // as closed and the refresh button is shown.
            if (CloseAdminRights())
            {
                Global.TTP.PortClose();
                toolStripStatusLabel_TTPstatus.Text = language.TTP_Closed;
                toolStripSplitButton_Aktualisieren.Visible = true;
            }


            RestoreColumnDividerWidth(this);

            this.dateTimePicker_modulKalibDate.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_modulKalibDate.Width = 100;
            this.dateTimePicker_modulKalibDate.ShowUpDown = true;

            ((ToolStripDropDownItem)this.contextMenuStrip_Modul.Items["kalibriedatumToolStripMenuItem"]).
                DropDownItems.Add(new ToolStripControlHost(this.dateTimePicker_modulKalibDate));

            this.dateTimePicker_modulKalibDate.ValueChanged += new System.EventHandler(this.DateTimePicker_modulKalibDate_ValueChanged);

            toolStripComboBox_Boost.SelectedIndex = BoostModeIndex;

            chart_main.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            chart_main.BorderlineColor = Color.FromArgb(26, 59, 105);
            chart_main.BorderlineWidth = 2;
            chart_main.BackColor = Color.AliceBlue;

            chart_main.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chart_main.ChartAreas[0].CursorX.IntervalType = DateTimeIntervalType.Hours;
            chart_main.ChartAreas[0].CursorX.Interval = 1;
            chart_main.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            chart_main.ChartAreas[0].AxisX.Title = language.Form_LogIt_Zeitstempel;
            chart_main.ChartAreas[0].AxisX.TitleFont = new Font("Verdana", 10, FontStyle.Bold);
            chart_main.ChartAreas[0].AxisX.LabelStyle.Format = "g";

            chart_main.ChartAreas[0].AxisY.Title = language.Form_LogIt_Temperatur_AxisY_Title;
            chart_main.ChartAreas[0].AxisY.IsStartedFromZero = false;
            chart_main.ChartAreas[0].AxisY.TitleFont = new Font("Verdana", 10, FontStyle.Bold);

            chart_main.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
            chart_main.ChartAreas[0].BorderWidth = 1;
            chart_main.ChartAreas[0].BackColor = Color.AliceBlue;
            // A stored zoom that cannot be read back is only logged; the chart then keeps its
            // default scale view.
            try
            {
                AxisScaleView axisScaleView = RegistryDeserializeObject<AxisScaleView>("LAST_SELECTED_ZOOM");
                chart_main.ChartAreas[0].AxisX.ScaleView = axisScaleView;
            }
            catch (Exception Ex)
            {
                Debug(Ex);
            }

            comboBox_Ports.Items.AddRange(SerialPort.GetPortNames());
            prevent_TextBox_Analysestandort_TextChanged = true;

            // The stored reader address may carry a prefix of the form "<n>". For example
            // "<1>host" gives port index 1 and URL text "host", since 1 is below 3. Other prefixes
            // fall back to the RS485 check or index 0. An address without a prefix goes through
            // the same checks.
            string fullUser = RegistryGetOption("TTR URL");

            if (fullUser.StartsWith("<") && fullUser.Contains('>'))
            {
                string dummyTTR_URL = fullUser.Substring(fullUser.IndexOf('>') + 1);

                if (int.TryParse(fullUser.Substring(1, fullUser.IndexOf('>') - 1), out int targetIndex) && targetIndex < 3)
                {
                    comboBox_Ports.SelectedIndex = targetIndex;
                    textBox_TTR_URL.Text = dummyTTR_URL;
                }
                else if (IsRS485Url(dummyTTR_URL))
                {
                    // For an RS485 address the combo text is the address without its last
                    // character.
                    comboBox_Ports.Text = dummyTTR_URL.Substring(0, dummyTTR_URL.Length - 1);
                }
                else
                {
                    comboBox_Ports.SelectedIndex = 0;
                    textBox_TTR_URL.Text = dummyTTR_URL;
                }
            }
            else if (IsRS485Url(fullUser))
            {
                comboBox_Ports.Text = fullUser.Substring(0, fullUser.Length - 1);
            }
            else
            {
                comboBox_Ports.SelectedIndex = 0;
                textBox_TTR_URL.Text = fullUser;
            }

            textBox_Analysestandort.Text = RegistryGetOption("AnalysisSite");
            comboBox_TTR_Baud.Text = RegistryGetOption("TTR COM-Baud");
            // With no stored baud rate, 38400 is used.
            if (comboBox_TTR_Baud.Text == "") comboBox_TTR_Baud.Text = "38400";
            toolStripComboBox_automatischeTTRAuslesungCOMPort.Items.Add(language.Form_LogIt_KeineAuslesung);
            toolStripComboBox_automatischeTTRAuslesungCOMPort.Items.AddRange(SerialPort.GetPortNames());
            // The byte counts 2, 3, ... 255 and the loop ends when it wraps to 0, so Modbus
            // addresses 2 to 255 are listed (254 entries).
            for (byte b1 = 2; b1 > 0; b1++)
                toolStripComboBox_automatischeTTRAuslesungModbusadresse.Items.Add(b1);

            // Online, alarm and alarm-forwarding modes are restored only on the master; each is
            // turned on by a command-line word or a stored "True". A command line containing
            // ALARMWEITERLEITUNG also contains ALARM, so it turns on both.
            if (Master)
            {
                if (Environment.CommandLine.ToUpper().Contains("ONLINE") || RegistryGetOption(RegKey.LAST_SELECTED_ONLINE_MODE) == true.ToString())
                {
                    onlineToolStripMenuItem.Checked = true;
                    dataGridView_Übersicht.Columns[11].Visible = true;
                    timer_signalqualität.Enabled = true;
                }

                if (Environment.CommandLine.ToUpper().Contains("ALARM") || RegistryGetOption(RegKey.LAST_SELECTED_ALARM_MODE) == true.ToString())
                {
                    alarmToolStripMenuItem.Checked = true;
                    timer_Grenzwertcheck.Start();
                }
                if (Environment.CommandLine.ToUpper().Contains("ALARMWEITERLEITUNG") || RegistryGetOption(RegKey.LAST_SELECTED_ALARMWEITERLEITUNG_MODE) == true.ToString())
                {
                    alarmweiterleitungToolStripMenuItem.Checked = true;
                }
            }

            if (Environment.CommandLine.ToUpper().Contains("-RESETANALYSE"))
            {
                resetanalyseToolStripMenuItem.Enabled = true;
            }

            if (Environment.CommandLine.ToUpper().Contains("MANIPULATIONSCHECK") || RegistryGetOption(RegKey.LAST_SELECTED_MANIPULATIONSPRÜFUNG) == true.ToString())
            {
                manupulationsprüfungToolStripMenuItem.Checked = true;
            }

            toolStripComboBox_Inbetriebnahmeintervall.SelectedIndex = (int)InbetriebnahmeStunden;

            /* Position des Trennbalkens zwischen Baum und Graph wiederherstellen*/
            string lastsplitterpos = RegistryGetOption(RegKey.LAST_SELECTED_MAIN_SPLITTERPOS);
            // A stored splitter position is used only if it parses and lies between 0 and half the
            // form width; otherwise the designer position stays.
            if (lastsplitterpos != "" && int.TryParse(lastsplitterpos, out int lastpos) && lastpos > 0 && lastpos < this.Width / 2)
            {
                splitContainer_Main.SplitterDistance = lastpos;
            }

            splitContainer_Main.SplitterMoved += SplitContainer_Main_SplitterMoved;

            // Lists 2 to 255 seconds, so list index 0 stands for 2 seconds; PadLeft(3)
            // right-aligns the numbers.
            for (int i = 2; (i < 256); i++)
            {
                spontanmeldungToolStripMenuItem.Items.Add(i.ToString().PadLeft(3) + " " + language.Sekunden);
            }

            timer_readout_timeout.Elapsed += Timer_readout_timeout_Elapsed;

            RestoreLogItState(false);

            // The carpet plot is created only if it does not exist yet.
            if (carpet == null)
                carpet = new Class_Carpet(tabPage_Graph);

            // Selects and scrolls to the first root node; this relies on FillTreeView_Main having
            // added at least one node.
            treeView_Main.SelectedNode = treeView_Main.Nodes[0];
            treeView_Main.Nodes[0].EnsureVisible();

            dateTimePicker_Statistik_von.Format = DateTimePickerFormat.Custom;
            dateTimePicker_Statistik_von.CustomFormat = Application.CurrentCulture.DateTimeFormat.ShortDatePattern;
            dateTimePicker_Statistik_bis.Format = DateTimePickerFormat.Custom;
            dateTimePicker_Statistik_bis.CustomFormat = Application.CurrentCulture.DateTimeFormat.ShortDatePattern;

            // Without install-tool mode, direct label printing is switched off and the
            // install-tool and label-print entries are removed from the context menus.
            if (!InstallToolMode)
            {
                etikettenDirektruckToolStripMenuItem.Checked = false;
                contextMenuStrip_treeViewMain_Standort.Items.Remove(toolStripMenuItem_SiteInstalllTool);
                contextMenuStrip_treeViewMain_Projekt.Items.Remove(installationToolToolStripMenuItem);
                contextMenuStrip_Modul.Items.Remove(etikettDruckenToolStripMenuItem);
            }

            // Stored channels 0 and 1 select the matching entry; any value of 2 or above selects
            // entry 2. The change handler is attached afterwards so this restore does not run it.
            byte FL = RegistryRadioChannel;
            if (FL < 2)
                toolStripComboBox_Funkkanal.SelectedIndex = FL;
            else
                toolStripComboBox_Funkkanal.SelectedIndex = 2;
            toolStripComboBox_Funkkanal.SelectedIndexChanged += ToolStripComboBox_Funkkanal_SelectedIndexChanged;

            // The start-dates file entry is removed from the database menu in every case.
            datenbankToolStripMenuItem.DropDownItems.Remove(createStartDatesFileToolStripMenuItem);
        }
        /// <summary>
        /// Shows the timetable status label in grey text while the weekly timetable list is empty
        /// and in normal text otherwise.
        /// </summary>
        private void WeekTimeTableList_Changed(object sender, EventArgs e)
        {
            toolStripStatusLabel_Timeplan.ForeColor = (WeekTimeTableList.Count == 0 ? SystemColors.GrayText : SystemColors.ControlText);
        }
    }
}
