/*
 * Handles the main form's chart zoom and mouse events, the site context menu of the tree view, and
 * the menu actions for virtual channels and modules. Most handlers act on
 * treeView_Main.SelectedNode and return early unless it has the expected type. The site menu works
 * in three steps. Opening loads the selected site's receiver settings into the menu items and
 * stores the site in the menu's Tag. The item handlers change the site while the menu is open.
 * Closing compares the menu state with the site's TTR or DELTA settings and writes any difference
 * back.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Seldarel.AlnoNex
{
	public partial class Form_LogIt : Form
	{
		private void ZoomAlles_Click(object sender, EventArgs e)
		{
			// The cursor's interval type is read before the view changes. If it differs
			// afterwards, the graph must be rebuilt; otherwise only the scroll-to-end timer runs.
			DateTimeIntervalType intervalType = chart_main.ChartAreas[0].CursorX.IntervalType;

			chart_main.ChartAreas[0].AxisX.ScaleView.SizeType = DateTimeIntervalType.Auto;
			// A NaN size removes the fixed view size, so the whole axis range is shown.
			chart_main.ChartAreas[0].AxisX.ScaleView.Size = double.NaN;
			chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Auto;
			chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = double.NaN;

			if (intervalType != chart_main.ChartAreas[0].CursorX.IntervalType)
			{ // muss man neu zoomen
				ShowGraphTable(ShowTab.Graph, true);
			}
			else
			{ // einfach am Ende scrollen
				timer_scrollToEnd.Start();
			}

			// The resulting view is stored under LAST_SELECTED_ZOOM so the last zoom choice is
			// kept.
			Global.RegistrySerializeObject(chart_main.ChartAreas[0].AxisX.ScaleView, "LAST_SELECTED_ZOOM");
		}
		private void ZoomQuarter_Click(object sender, EventArgs e)
		{
			DateTimeIntervalType intervalType = chart_main.ChartAreas[0].CursorX.IntervalType;

			chart_main.ChartAreas[0].AxisX.ScaleView.SizeType = DateTimeIntervalType.Hours;
			// Shows a fixed 6-hour window that scrolls in steps of 1 hour.
			chart_main.ChartAreas[0].AxisX.ScaleView.Size = 6;
			chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = 1;
			chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Hours;
			chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Hours;
			chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = 1;

			if (intervalType != chart_main.ChartAreas[0].CursorX.IntervalType)
			{ // muss man neu zoomen
				ShowGraphTable(ShowTab.Graph, true);
			}
			else
			{ // einfach am Ende scrollen
				timer_scrollToEnd.Start();
			}

			Global.RegistrySerializeObject(chart_main.ChartAreas[0].AxisX.ScaleView, "LAST_SELECTED_ZOOM");
		}

		private void Chart_main_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// let's see if was axis right-clicked
				if (e.X < 115)
				{ // y axis => parameter
					OrdinatenachseParametrierenToolStripMenuItem_Click(sender, e);
				}
				else
				{ // anywhere else => limit
					GrenzwerteToolStripMenuItem_Click(sender, e);
				}
			}
		}
		private void Chart_main_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Converts the click's pixel position to the x axis value and then to a DateTime, for
			// comparison with the table's measurement times.
			DateTime X = DateTime.FromOADate(chart_main.ChartAreas[0].AxisX.PixelPositionToValue(e.X));

			int index = 0;
			double min_diff = double.MaxValue;

			// Linear search for the row whose Messzeitpunkt is closest to the clicked time,
			// measured in seconds.
			for (int i = 0; i < Tabellenansicht.Count; i++)
			{
				double diff = Math.Abs((Tabellenansicht[i].Messzeitpunkt - X).TotalSeconds);
				if (diff < min_diff)
				{
					min_diff = diff;
					index = i;
				}
			}

			// With an empty Tabellenansicht, min_diff stays at MaxValue and the double-click does
			// nothing.
			if (min_diff < double.MaxValue)
			{
				// The nearest row is moved back by one, except at row 0.
				if (index > 0)
				{
					index--;
				}

				double Y = chart_main.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);

				// The click only counts as a hit if its vertical distance to the row's value is
				// below 1% of the axis maximum. For example, with a maximum of 50, a distance of
				// 0.4 gives 0.008 and selects the row, while 0.6 gives 0.012 and does not.
				if ((Math.Abs(Tabellenansicht[index].Messwert - Y) / chart_main.ChartAreas[0].AxisY.Maximum) < 0.01)
				{
					dataGridView_Tabellenansicht.FirstDisplayedScrollingRowIndex = index;
					tabControl_Main.SelectedTab = tabControl_Main.TabPages["tabPage_Tabelle"];
				}
			}
		}

		private void ContextMenuStrip_treeViewMain_Standort_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The Tag is cleared first, so
			// TTRLogdatenEchtzeitabfrageToolStripMenuItem_CheckedChanged ignores changes unless a
			// valid, non-archive site was set below.
			contextMenuStrip_treeViewMain_Standort.Tag = null;

			// Only the exact type Class_Standort passes this check; a derived type would not.
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}

			try
			{
				Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;

				if (standort.Projekt.IsArchiv)
				{ // Archivprojekt => Meu gleich schliessen, damit nur der Öffnen-Menüpunkt sichtbar ist
					e.Cancel = true;
					return;
				}

				contextMenuStrip_treeViewMain_Standort.Tag = standort;

				// The placeholder site of the placeholder project hides every menu item except
				// delete, expand all and collapse all, which are made visible again below.
				bool isDefaultProjectSite = standort.Text == language.UNKNOWN_SITE && standort.Parent.Text == language.UNKNOWN_PROJECT;
				bool isReceiverAssigned = standort.IsReceiverAssigned; // wenn TRUE, dann ist der Empfänger schon anderen Standorten zugeordnet

				foreach (object item in contextMenuStrip_treeViewMain_Standort.Items)
				{
					((ToolStripItem)item).Visible = !isDefaultProjectSite;
				}

				standortLöschenToolStripMenuItem.Visible = true;
				StandortAlleAufklappenToolStripMenuItem.Visible = true;
				StandortAlleZuklappenToolStripMenuItem.Visible = true;

				// Data reduction and export need at least one child node under the site.
				datenReduzierenToolStripMenuItem2.Enabled = standort.Nodes.Count > 0;
				messdatenExportierenToolStripMenuItem1.Enabled = standort.Nodes.Count > 0;

				automatischeAuslesungToolStripMenuItem.Enabled = !isReceiverAssigned; // wenn Empfänger schon zugeordnet, dann keine Auslesung möglich

				// The COM port combo is selected when it lists the site's port. Otherwise index 0
				// is selected and the IP text box shows the receiver's TTR URL.
				String com_port = standort.TTR.COM.ComPortName();
				if (toolStripComboBox_automatischeTTRAuslesungCOMPort.Items.Contains(com_port))
				{
					TTRLogdatenEchtzeitabfrageToolStripMenuItem.CheckedChanged -= TTRLogdatenEchtzeitabfrageToolStripMenuItem_CheckedChanged; // sonst wird TTR.Poll mehrfach gesetzt (mit Aufruf der TTPs)
					toolStripComboBox_automatischeTTRAuslesungCOMPort.SelectedIndex = toolStripComboBox_automatischeTTRAuslesungCOMPort.Items.IndexOf(com_port);
					TTRLogdatenEchtzeitabfrageToolStripMenuItem.CheckedChanged += TTRLogdatenEchtzeitabfrageToolStripMenuItem_CheckedChanged;
					toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text = "";
				}
				else
				{
					toolStripComboBox_automatischeTTRAuslesungCOMPort.SelectedIndex = 0;
					// The prevent flag is raised only while the text box is filled, so that
					// setting the text does not set the real-time item's checked state.
					prevent_SetTTRLogdatenEchtzeitabfrageToolStripMenuItemChecked = true;
					toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text = standort.Receiver.TTRUrl;
					prevent_SetTTRLogdatenEchtzeitabfrageToolStripMenuItemChecked = false;
				}
				// Runs after the port selection and before TestIfModbusregisterActive, which reads
				// standort.TTR.Poll.
				TTRLogdatenEchtzeitabfrageToolStripMenuItem.Checked = standort.TTR.Poll;
				TestIfModbusregisterActive(standort);

				LVRLogdatenEchtzeitabfrageToolStripMenuItem.Checked = standort.Receiver.LVRPollIpTable;
				LVRLogdatenEchtzeitabfrageToolStripMenuItem.Enabled = !isReceiverAssigned; // wenn Empfänger schon zugeordnet, dann keine Auslesung möglich
				toolStripTextBox_automatischeLVRAuslesungIpAdresse.Text = standort.Receiver.DeltaUrl;

				int baudrate = standort.TTR.BaudRate;
				if (toolStripComboBox_automatischeTTRAuslesungBaudrate.Items.Contains(baudrate.ToString()))
				{
					toolStripComboBox_automatischeTTRAuslesungBaudrate.SelectedIndex = toolStripComboBox_automatischeTTRAuslesungBaudrate.Items.IndexOf(baudrate.ToString());
				}
				else
				{
					toolStripComboBox_automatischeTTRAuslesungBaudrate.SelectedIndex = 3; // 115200
				}

				// The combo index is zero-based, so Modbus address 1 maps to index 0.
				toolStripComboBox_automatischeTTRAuslesungModbusadresse.SelectedIndex = standort.TTR.modbus.ModbusAddress - 1;

				// Initial and value reading need a configured LVR poll for this site and a
				// receiver not yet assigned elsewhere.
				initialauslesungToolStripMenuItem.Enabled = werteAuslesenToolStripMenuItem.Enabled = Global.lvr.PollConfigurated(standort) && !isReceiverAssigned; // wenn Empfänger schon zugeordnet, dann keine Auslesung möglich
				lVRToolStripMenuItem.Checked = standort.ReceiverTyp == Class_Standort.ReceiverType.DELTA;
				empfangsstationToolStripMenuItem.Checked = standort.ReceiverTyp == Class_Standort.ReceiverType.TTR;
				konfigurationAuslesenToolStripMenuItem.Enabled = logdatenLöschenToolStripMenuItem.Enabled = erzeugeTestMailsToolStripMenuItem.Enabled = !isReceiverAssigned; // wenn Empfänger schon zugeordnet, dann keine Auslesung möglich

				mailboxabfrageToolStripMenuItem.Enabled = !isReceiverAssigned; // wenn Empfänger schon zugeordnet, dann keine Auslesung möglich

				automatischeAuslesungTTRToolStripMenuItem1.Enabled = TTRLogdatenEchtzeitabfrageToolStripMenuItem.Enabled = modbusregisterToolStripMenuItem.Enabled = speicherkarteEinlesenToolStripMenuItem.Enabled = initialeinlesungToolStripMenuItem.Enabled = logdatenabfrageanalyseToolStripMenuItem.Enabled = !isReceiverAssigned; // wenn Empfänger schon zugeordnet, dann keine Auslesung möglich
				// Outside master mode, real-time TTR polling can never be switched on from this
				// menu.
				if (!Global.Master)
				{
					TTRLogdatenEchtzeitabfrageToolStripMenuItem.Enabled = false;
				}

				// Runs after all menu items are set up.
				CloseAdminRights();
			}
			catch (Exception ex)
			{
				Global.Debug(ex);
			}
		}
		private void StandortZeitplanZuordnenToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}

			Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;

			// Passes the site's project, this menu item and the site's week timetable setting to
			// the shared builder, which fills the drop-down.
			SetZeitplanZuordnenToolStripMenuItem(standort.Projekt, StandortZeitplanZuordnenToolStripMenuItem, standort.avoidWeekTimeTable);
		}
		private void TestIfModbusregisterActive(Class_Standort standort)
		{
			// The Modbus register item needs both real-time polling of this site and an online
			// TTR.
			modbusregisterToolStripMenuItem.Enabled = standort.TTR.Poll && TTR.Online;

			if (modbusregisterToolStripMenuItem.Enabled)
			{
				modbusregisterToolStripMenuItem.ToolTipText = "";
			}
			else
			{
				// The tooltip lists each missing condition. Polling off alone gives the real-time
				// text plus ".". Offline alone gives the receiver-mode text plus ".". Both
				// together join the two texts with the "und" text.
				modbusregisterToolStripMenuItem.ToolTipText = (standort.TTR.Poll ? "" : language.ModbusRegister_Echtzeitabfrage) + (TTR.Online ? "" : (standort.TTR.Poll ? "" : language.und) + language.Modbusregister_ReceiverMode) + ".";
			}
		}

		private void LVRToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			SetReceiverMenuItemsVisible();
		}
		private void EmpfangsstationToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			SetReceiverMenuItemsVisible();
		}
		private void SetReceiverMenuItemsVisible()
		{
			// Each receiver item's sub-items are shown only while that item is checked, so only
			// the settings of the active receiver type are visible.
			foreach (object item in lVRToolStripMenuItem.DropDownItems)
			{
				((ToolStripItem)item).Visible = lVRToolStripMenuItem.Checked;
			}
			foreach (object item in empfangsstationToolStripMenuItem.DropDownItems)
			{
				((ToolStripItem)item).Visible = empfangsstationToolStripMenuItem.Checked;
			}
		}

		private void LVRToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}

			Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;
			// Collects the sites sharing this site's receiver before the receiver type is changed.
			List<Class_Standort> sites = standort.AssignedSites(false);
			// The click toggles what the site holds (Mono does not check an item with a drop-down on click).
			lVRToolStripMenuItem.Checked = standort.ReceiverTyp != Class_Standort.ReceiverType.DELTA;

			// now reset all others
			empfangsstationToolStripMenuItem.Checked = false;

			// set this now
			if (lVRToolStripMenuItem.Checked)
			{ // ok we want to use receiver mode

				// first look for already assigned
				foreach (Class_Standort site in sites)
				{
					// Every other assigned site also becomes DELTA, and its DeltaUrl holds the
					// marker "<assigned>" followed by this site's ID.
					if (site != standort)
					{ // ok we found an assigned site
						site.ReceiverTyp = Class_Standort.ReceiverType.DELTA;
						site.Receiver.DeltaUrl = "<assigned>" + standort.ID.ToString();
					}
				}

				// now look for TTR Sites which could be reset afterwards
				foreach (Class_Standort site in standort.Projekt.Nodes)
				{
					// Other project sites that are TTR but still carry this site's marker in
					// DeltaUrl are set to DELTA.
					if (site.Receiver != null)
					{
						if (site != standort)
						{
							if (site.ReceiverTyp == Class_Standort.ReceiverType.TTR)
							{
								if (site.Receiver.DeltaUrl == "<assigned>" + standort.ID.ToString())
								{ // ok we do not have to reset this again, set the original value
									site.ReceiverTyp = Class_Standort.ReceiverType.DELTA;
								}
							}
						}
					}
				}
			}

			// Unchecking leaves the site with receiver type NONE; the other sites changed above
			// keep their new types.
			standort.ReceiverTyp = lVRToolStripMenuItem.Checked ? Class_Standort.ReceiverType.DELTA : Class_Standort.ReceiverType.NONE;

			if (!lVRToolStripMenuItem.Checked)
			{ // Let's look if we can close the menu
				contextMenuStrip_treeViewMain_Standort.Close();
				return;
			}

			// After enabling, the menu and the LVR drop-down are reopened so the receiver settings
			// can be edited at once.
			contextMenuStrip_treeViewMain_Standort.Show();
			lVRToolStripMenuItem.ShowDropDown();
		}

		private void EmpfangsstationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}

			Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;

			List<Class_Standort> sites = standort.AssignedSites(false);
			// The click toggles what the site holds (Mono does not check an item with a drop-down on click).
			empfangsstationToolStripMenuItem.Checked = standort.ReceiverTyp != Class_Standort.ReceiverType.TTR;

			// Maps each port string to the first other site found using it, so later sites on the
			// same port can point to that site.
			Dictionary<String, Class_Standort> COM = new Dictionary<String, Class_Standort>();

			// now reset all others
			lVRToolStripMenuItem.Checked = false;

			// set this now
			if (empfangsstationToolStripMenuItem.Checked)
			{
				foreach (Class_Standort site in sites)
				{
					if (site != standort)
					{
						// Sites on the same port as this site get the marker "<assigned>" plus
						// this site's ID as TTRUrl. For example, if B shares this site's port and
						// C and D share another port, B points to this site, C keeps its port
						// string as TTRUrl, and D points to C.
						if (site.LVR_TTRComPort == standort.LVR_TTRComPort)
						{ // if the COM port is already assigned
							site.Receiver.TTRUrl = "<assigned>" + standort.ID.ToString();
						}
						else // otherwise first occurence
						{
							if (COM.ContainsKey(site.LVRComPortString))
							{ // this COM is already assigned 
								site.Receiver.TTRUrl = "<assigned>" + COM[site.LVRComPortString].ID.ToString();
							}
							else
							{ // first occurence of this COM with a new receiver
								site.Receiver.TTRUrl = site.LVRComPortString;
								COM.Add(site.Receiver.TTRUrl, site);
							}
						}
						// Every other assigned site ends up as TTR, whichever branch set its URL.
						site.ReceiverTyp = Class_Standort.ReceiverType.TTR;
					}
				}
			}

			standort.ReceiverTyp = empfangsstationToolStripMenuItem.Checked ? Class_Standort.ReceiverType.TTR : Class_Standort.ReceiverType.NONE;

			if (!empfangsstationToolStripMenuItem.Checked)
			{ // Let's look if we can close the menu
				contextMenuStrip_treeViewMain_Standort.Close();
				return;
			}

			contextMenuStrip_treeViewMain_Standort.Show();
			empfangsstationToolStripMenuItem.ShowDropDown();
		}

		private void ModbusregisterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}

			Form_ModbusTester form = new Form_ModbusTester(((Class_Standort)treeView_Main.SelectedNode).TTR);
		}

		private void TTRLogdatenEchtzeitabfrageToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			Class_Standort standort = contextMenuStrip_treeViewMain_Standort.Tag as Class_Standort;

			if (standort != null)
			{
				// Real-time polling is only turned on when the menu item is checked and the TTR is
				// active.
				standort.TTR.Poll = TTRLogdatenEchtzeitabfrageToolStripMenuItem.Checked && standort.TTR.Active; // if the TTR is not active the method Start/StopPoll will select and scan the right channel
			}
		}

		private void LVRLogdatenEchtzeitabfrageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Mono closes the menu before it toggles the clicked item, so closing would see the old state.
			if (treeView_Main.SelectedNode is Class_Standort standort)
			{
				// Writes the checked state to the receiver and saves it right away, instead of
				// waiting for the Closing handler.
				standort.Receiver.LVRPollIpTable = LVRLogdatenEchtzeitabfrageToolStripMenuItem.Checked;
				standort.Receiver.Save();
			}
		}

		private void ContextMenuStrip_treeViewMain_Standort_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			try
			{
				// A selection other than a site throws here; the exception is only logged below.
				Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;

				if (standort.ReceiverTyp == Class_Standort.ReceiverType.TTR)
				{
					string TTR_Url = GetTTR_URL_From_automatischeTTRAuslesungToolStripMenuItem();

					// The site is only changed when the URL or the polling state differs from the
					// menu.
					if (TTR_Url != standort.TTR.Url || standort.TTR.Poll != TTRLogdatenEchtzeitabfrageToolStripMenuItem.Checked)
					{
						// Enabling sets the new URL before polling starts. Disabling stops polling
						// before the URL changes. So polling is never turned on with the old URL
						// in place.
						if (TTRLogdatenEchtzeitabfrageToolStripMenuItem.Checked)
						{
							standort.TTR.Url = TTR_Url;
							standort.TTR.Poll = true;
						}
						else
						{
							standort.TTR.Poll = false;
							standort.TTR.Url = TTR_Url;
						}

						// A non-empty URL that is not an RS485 URL is also shown in the main
						// form's port combo, at index 0, and in its URL text box.
						if (TTR_Url != "" && !Communicator.IsRS485Url(TTR_Url))
						{
							comboBox_Ports.SelectedIndex = 0;
							textBox_TTR_URL.Text = TTR_Url;
						}
					}
				}

				if (standort.ReceiverTyp == Class_Standort.ReceiverType.DELTA)
				{
					String delta_URL = GetLVR_URL_From_automatischeLVRAuslesungToolStripMenuItem();

					// DELTA settings are saved only when the URL or the IP-polling state differs
					// from the menu.
					if (delta_URL != standort.Receiver.DeltaUrl || Global.lvr.IsIpPolling(standort) != LVRLogdatenEchtzeitabfrageToolStripMenuItem.Checked)
					{
						standort.Receiver.DeltaUrl = delta_URL;
						standort.Receiver.LVRPollIpTable = LVRLogdatenEchtzeitabfrageToolStripMenuItem.Checked;
						standort.Receiver.Save();
					}
				}
			}
			catch (Exception ex)
			{
				Global.Debug("contextMenuStrip_treeViewMain_Standort_Closing: " + ex.Message);
			}
		}

		private void VirtuellenKanalAnlegenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_RealerMesskanal))
			{
				return;
			}

			Form_AddVirtualMesskanal form = new Form_AddVirtualMesskanal((Class_RealerMesskanal)treeView_Main.SelectedNode);
			// A cancelled dialog creates nothing; otherwise the dialog creates the channels,
			// passing the alarm menu item's state.
			if (form.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			Global.WaitCursor = true;
			form.CreateChannels(alarmToolStripMenuItem.Checked);
			Global.WaitCursor = false;
		}

		private void VirtuellenKanalEditierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_VirtuellerMesskanal))
			{
				return;
			}

			Class_VirtuellerMesskanal channel = (Class_VirtuellerMesskanal)treeView_Main.SelectedNode;
			Form_AddVirtualMesskanal form = new Form_AddVirtualMesskanal(channel);

			if (form.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			// The channel's existing log data is deleted first. If deletion fails, the channel
			// keeps its old parameters and data.
			if (!channel.DeleteLogMessdaten()) // alle Messdaten vom virtuellen Kanal löschen
			{
				return;
			}

			channel.SetParameter(form.Parameter);

			// Choosing "start now" sets the calculation time to the current UTC time and skips
			// back-calculation of the source channels' history.
			if (form.radioButton_startdatum_jetzt.Checked)
			{ // Messdaten ab jetzt
				channel.CalculatedTime = DateTime.UtcNow;
			}

			Global.WaitCursor = true;

			// set interval/interpolation for low pass
			if (form.Wertebildung == Class_VirtuellerMesskanal.WERTEBILDUNG.Tiefpass)
			{
				// For a low-pass channel, the interval and interpolation are taken from the
				// reference channel before saving.
				channel.GetLowPassParameter(form.ReferenceChannel);
			}

			channel.Save();

			if (!form.radioButton_startdatum_jetzt.Checked)
			{ // Messdaten der gesamten Ausgangskanäle rechnen
				// Without "start now", the whole history is recalculated and the visible chart is
				// redrawn.
				channel.Calculate(alarmToolStripMenuItem.Checked);
				RenewVisibleScreen(100, true);
			}

			Global.WaitCursor = false;
		}

		private void VirtuelleParameterKopierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_VirtuellerMesskanal))
			{
				return;
			}

			// Stores the selected channel in the static clipboard; pasting reads its BaseParameter
			// at paste time.
			Class_VirtuellerMesskanal.Zwischenablage = (Class_VirtuellerMesskanal)treeView_Main.SelectedNode;
		}

		private void VirtuelleParameterEinfügenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_VirtuellerMesskanal))
			{
				return;
			}

			Class_VirtuellerMesskanal channel = (Class_VirtuellerMesskanal)treeView_Main.SelectedNode;

			// Like editing, pasting first deletes the target's log data and stops if that fails.
			if (!channel.DeleteLogMessdaten()) // alle Messdaten vom virtuellen Kanal löschen
			{
				return;
			}

			channel.SetParameter(Class_VirtuellerMesskanal.Zwischenablage.BaseParameter);
			channel.Save();

			Global.WaitCursor = true;
			// The pasted parameters are always applied to the full history, so the channel is
			// recalculated and the chart is redrawn.
			channel.Calculate(alarmToolStripMenuItem.Checked);
			RenewVisibleScreen(100, true);
			Global.WaitCursor = false;
		}

		private void MioMessdatenErzeugenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_RealerMesskanal))
			{
				return;
			}

			Class_RealerMesskanal channel = (Class_RealerMesskanal)treeView_Main.SelectedNode;

			// Writes generated test values for all child channels of the channel's site.
			List<Class_Messkanal> children = Class_Messkanal.ChildChannels(channel.Modul.Standort);
			// Starts 250,000 hours in the past. 1,000,000 steps of 15 minutes cover exactly
			// 250,000 hours, so the last timestamp is close to now.
			DateTime ZS = DateTime.UtcNow.AddHours(-250 * 1000);

			// The entry in Global.actionList is present while generation runs and is removed by
			// the same text afterwards.
			Global.actionList.Add("1.000.000 Messdaten");

			for (int i = 0; i < 1000 * 1000; i++)
			{
				// Sine curve with amplitude 10 and a period of about 6283 steps.
				double V1 = Math.Sin(i / 1000.0) * 10; // sehr grob

				foreach (Class_Messkanal child in children)
				{
					object recordsAffected;
					// Inserts one row per child and time step. The timestamp uses SystemCulture,
					// and the value uses the invariant culture so its decimal separator is a
					// point.
					channel.Modul.Standort.Projekt.Datenbank.Execute("insert into T_LogMessdaten (KanalID, Zeitstempel, Wert, HashString, Paketfolgenummer, Signalstärke, Bemerkung) values (" + child.ID.ToString() + ", '" + ZS.ToString(Global.SystemCulture) + "'," + V1.ToString(CultureInfo.InvariantCulture) + ", '" + child.HashString(ZS, V1) + "', -1, 0, '')", out recordsAffected, -1);
				}

				// Every 1000 steps, i/10000 gives the progress in percent (0 to 99), and DoEvents
				// keeps the UI responsive.
				if (i % 1000 == 0)
				{
					Global.SetProgressBar(i / 10000);
					Application.DoEvents();
				}

				ZS = ZS.AddMinutes(15);
			}

			Global.actionList.Remove("1.000.000 Messdaten");
			Global.SetProgressBar(0);
		}

		private void ToolStripMenuItem_Modul_Batteriewechsel_Click(object sender, EventArgs e)
		{
			if (!((object)treeView_Main.SelectedNode is Class_Modul))
			{
				return;
			}

			Class_Modul TTRModul = (Class_Modul)treeView_Main.SelectedNode;

			// The module must first be set up for the configurator; if that fails, nothing is
			// written.
			if (!Global.TTP.SetConfiguratorOnModule(TTRModul))
			{
				return;
			}

			try
			{
				uint Length;

				// Batteriespannung messen (>3,4V)
				while (true)
				{
					Global.WaitCursor = true;

					double batt = Global.TTP.GetBatt(TTRModul);

					Global.Debug("Battery " + TTRModul.FullSlashName + ": " + batt.ToString("0.00") + "V");

					if (batt > 3.4)
					{
						break;
					}

					// A negative reading means the read failed; Retry reads again.
					if (batt < 0) // Timeout nach den Wiederholungen
					{
						if (MessageBox.Show(language.BattReadFailed, language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) != DialogResult.Retry)
						{
							return;
						}
						continue;
					}

					// A low but valid reading lets the user retry, for example after changing the
					// battery.
					if (MessageBox.Show(language.BattSpgLo, language.BattSpgLoHeader.Replace("<batteriespannung>", batt.ToString("0.00")), MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
					{
						return;
					}
				}

				// EEPROM Länge lesen
				Length = TTRModul.Seriennummer;

				// Änderungen am EEPROM vorbereiten
				Global.TTP.WriteNV((ushort)(TTRModul.Seriennummer & 0xFFFF), (byte)0x0D, ref Length, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, false); // Länge setzen => im EEPROM wird die Schreibsicherung deaktiviert

				// 1. Freigabe erteilen (MSB = man. WOY, LSB = Tag)
				DateTime Now = DateTime.UtcNow;
				// Packs the date into 16 bits: years since 2000 from bit 9, month in bits 5 to 8,
				// and day in bits 0 to 4. For example, year offset 3, month 2, day 10 gives 1536 +
				// 64 + 10 = 1610.
				ushort Bytes = (ushort)(((Now.Year - 2000) << 9) + (Now.Month << 5) + Now.Day);

				// Each failed write of the start date is followed by writing register 0x0D again,
				// so the next attempt runs with write protection off.
				while (!Global.TTP.WriteNV(Bytes, (byte)0x08, ref Length, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, true)) // Inbetriebnahmedatum setzen
				{
					if (MessageBox.Show(language.WriteModuleStartDateFailed, language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
					{
						return;
					}

					Global.TTP.WriteNV((ushort)(TTRModul.Seriennummer & 0xFFFF), (byte)0x0D, ref Length, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, false); // Länge setzen => im EEPROM wird die Schreibsicherung deaktiviert
				}

				// 2. Schreibsicherung wieder aktivieren
				Global.TTP.WriteNV(0x0000, (byte)0x09, ref Length, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, true);

				// The software start date is set only after the EEPROM writes got this far.
				TTRModul.Startdatum = Now; // Messkettenstartdatum

				UpdateÜbersicht(TTRModul, true);
				Global.TTPBeep();
			}
			finally
			{
				// Resets the wait cursor on every exit, including the early returns inside the try
				// block.
				Global.WaitCursor = false;
			}
		}

		private void ToolStripMenuItem_InternalStartDate_Click(object sender, EventArgs e)
		{
			// The time is taken once, so every selected module gets the same start date.
			DateTime Tag = DateTime.UtcNow;

			// Sicherheitsabfrage
			if (MessageBox.Show(language.Startatumsänderung.Replace("<startdatum>", Tag.ToString("d")), language.Form_LogIt_Startdatum, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
			{
				return;
			}

			// alle ausgewählten Zeilen umprogrammieren
			foreach (DataGridViewRow row in dataGridView_Übersicht.SelectedRows)
			{
				// Finds the module by the project, site and module name shown in the row; rows
				// that match no module are skipped.
				Class_Modul modul = GetModul(((String)row.Cells["Projekt"].Value), ((String)row.Cells["Standort"].Value), ((String)row.Cells["Modulbezeichnung"].Value));

				if (modul != null)
				{
					// Repeater modules are left unchanged.
					if (modul.Modultyp != Class_Modul.MODULTYP.REPEATER)
					{
						modul.Startdatum = Tag;
						UpdateÜbersicht(modul, true);
					}
				}
			}
		}
	}
}
