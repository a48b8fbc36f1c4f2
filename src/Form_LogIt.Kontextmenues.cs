/*
 * Event handlers for the main form's context menus and for its TTR connection panel. Most menu
 * handlers act on treeView_Main.SelectedNode: they check its type first, cast it, and then call
 * into the project, site or module object or open a dialog for it. The module menu's Opening
 * handler decides which items are visible, enabled and highlighted for the selected module before
 * the user sees the menu. The TTR panel handlers share the ttr instance, write its settings to the
 * registry and keep the open/close radio buttons, the telegram, capture and analysis check boxes
 * and the send controls consistent with each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	public partial class Form_LogIt : Form
	{
		/// <summary>
		/// Builds the module menu each time it opens. Several rows selected in the overview grid
		/// give a reduced comparison menu. A node that is not a module closes the menu, and an
		/// archived project cancels the opening. Otherwise visibility is set per module type and
		/// logger role, the send-interval and spontaneous-message pickers are preselected from the
		/// module's values, and the communication items are disabled when no TTR path is usable.
		/// </summary>
		private void ContextMenuStrip_treeViewMain_Modul_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Zeitreihenvergleich nur bei mehrerern Modulen anzeigen
				KontextVergleichstabelleToolStripMenuItem.Enabled = Form_Vergleichstabelle.IsAllOneProject(dataGridView_Übersicht.SelectedRows);

				// With several rows selected, every item is hidden first and only the comparison
				// items are shown again. The move and internal start date items are shown only
				// when Global.Master is set. The return skips all per-module logic below.
				if (dataGridView_Übersicht.SelectedRows.Count > 1)
				{
					foreach (ToolStripItem t in contextMenuStrip_Modul.Items)
						t.Visible = false;

					ModulVergleichsgrafikToolStripMenuItem.Visible = true;
					KontextVergleichstabelleToolStripMenuItem.Visible = true;
					verschiebenToolStripMenuItem.Visible = Global.Master;
					this.toolStripMenuItem_InternalStartDate.Visible = Global.Master;
					return;
				}
				else
					this.SetContextMenuStrip_treeViewMain_Modul_ItemsEnabled(true);


				verschiebenToolStripMenuItem.Visible = false;

				if (!(treeView_Main.SelectedNode is Class_Modul))
				{
					contextMenuStrip_Modul.Close();
					return;
				}

				Class_Modul SelectedModul = (Class_Modul)treeView_Main.SelectedNode;
				if (SelectedModul.Standort.Projekt.IsArchiv)
				{
					e.Cancel = true;
					return;
				}

				// Starts as UNBEKANNT so that a failing Modultyp getter leaves a type that matches
				// none of the cases below, instead of aborting the whole menu setup.
				Class_Modul.MODULTYP Modultyp = Class_Modul.MODULTYP.UNBEKANNT;
				try
				{
					Modultyp = SelectedModul.Modultyp;
				}
				catch (Exception ex)
				{
					Global.Debug("err in contextMenuStrip_treeViewMain_Modul_Opening with node " + treeView_Main.SelectedNode.ToString() + "\n\r" + ex.Message);
				}

				// Communication is possible either through the open global TTR port, or, for a
				// sensor-actuator module only, through a TTR assigned to its site that is polled
				// and has a non-empty URL.
				bool TTRenabled = Global.TTP.IsPortOpen || (SelectedModul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL && SelectedModul.Standort.HasTTR && SelectedModul.Standort.AssignedTTR.Poll && SelectedModul.Standort.AssignedTTR.Url != "");

				// A repeater hides every item. The following lines then bring back only placement,
				// rename and delete, and the repeater branch adds its own combo box.
				foreach (ToolStripItem t in contextMenuStrip_Modul.Items)
					t.Visible = Modultyp != Class_Modul.MODULTYP.REPEATER;

				platziertToolStripMenuItem.Visible = true;
				modulumbenennenToolStripMenuItem.Visible = true;
				modulLöschenToolStripMenuItem.Visible = true;
				toolStripMenuItem_InternalStartDate.Visible = false;

				if (Modultyp == Class_Modul.MODULTYP.REPEATER)
				{
					Class_Repeatermodul m = (Class_Repeatermodul)SelectedModul;
					// Filling the list sends nothing; only a number chosen afterwards is sent.
					toolStripComboBox_Repeater.SelectedIndexChanged -= ToolStripComboBox_Repeater_SelectedIndexChanged;
					toolStripComboBox_Repeater.Items.Clear();
					toolStripComboBox_Repeater.Visible = true;
					// Offers numbers 1 to 7, but only the module's own number and those not yet
					// used at its site. Example: the module is 3 and the site already uses 1 and
					// 5. The list then becomes Repeater 2, 3, 4, 6, 7, with index 1 selected.
					for (int i = 1; i < 8; i++)
						if (i == m.RepeaterNummer || !SelectedModul.Standort.ExistRepNum(i))
						{
							toolStripComboBox_Repeater.Items.Add("Repeater " + i.ToString());
							if (i == m.RepeaterNummer)
								toolStripComboBox_Repeater.SelectedIndex = toolStripComboBox_Repeater.Items.Count - 1;
						}
					// If the module's own number was not added, for example when it is outside 1
					// to 7, the first entry is selected instead.
					if (toolStripComboBox_Repeater.SelectedIndex < 0)
						toolStripComboBox_Repeater.SelectedIndex = 0;
					toolStripComboBox_Repeater.SelectedIndexChanged += ToolStripComboBox_Repeater_SelectedIndexChanged;

					ModulVergleichsgrafikToolStripMenuItem.Visible = false;
					KontextVergleichstabelleToolStripMenuItem.Visible = false;
				}
				else
					toolStripComboBox_Repeater.Visible = false;

				messkanalanlegenToolStripMenuItem.Visible = Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)SelectedModul).IsDataModul; 
				rTCSetzenToolStripMenuItem.Visible = SelectedModul.CanBeLogger;
				schreibeZusatzinformationenToolStripMenuItem.Visible = SelectedModul.CanBeLogger;
				schreibeBenutzerinformationenToolStripMenuItem.Visible = SelectedModul.CanBeLogger;
				logdatenspeicherLöschenToolStripMenuItem.Visible = SelectedModul.IsLogger;
				logdatenspeicherEinlsesenToolStripMenuItem.Visible = SelectedModul.IsLogger;
				logOnToolStripMenuItem.Visible = SelectedModul.IsLogger;
				logOffToolStripMenuItem.Visible = SelectedModul.IsLogger;
				zeitkorrekturDerMessdatenToolStripMenuItem.Visible = SelectedModul.IsLogger;
				// The spontaneous-message item is shown only for mixed-signal and sensor-actuator
				// modules whose application configuration has at least one of the bits in the mask
				// set. Its text box follows the same visibility.
				spontanmeldungToolStripMenuItem.Visible = (Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL) && (SelectedModul.Anwendungskonfiguration & 1152) != 0;
				toolStripTextBox_Spontanmeldung.Visible = spontanmeldungToolStripMenuItem.Visible;
				regelparameterToolStripMenuItem.Visible = Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL;

				// A red control-parameter item marks a module whose ParameterField is above zero.
				// Cancelling the control-parameter dialog resets that field to 0 and so removes
				// the marking.
				if (Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
					regelparameterToolStripMenuItem.ForeColor = (((Class_Sensoraktormodul)SelectedModul).ParameterField > 0) ? Color.Red : SystemColors.ControlText;

				platziertToolStripMenuItem.Checked = SelectedModul.Platziert;
				// Index 0 is the fallback for both pickers. The send interval keeps it when the
				// module's value has no match in the table below.
				sendeintervallToolStripMenuItem.SelectedIndex = 0;
				spontanmeldungToolStripMenuItem.SelectedIndex = 0;

				// While a logger readout is running, the readout item turns red and is disabled,
				// so a second readout cannot start.
				if (SelectedModul.IsLogger)
				{
					logdatenspeicherEinlsesenToolStripMenuItem.ForeColor = SelectedModul.logger.IsReadingOut ? Color.Red : SystemColors.ControlText;
					logdatenspeicherEinlsesenToolStripMenuItem.Enabled = !SelectedModul.logger.IsReadingOut;
				}
				// The low byte of Sendeintervall is searched in this table, and the position of
				// the match becomes the picker index. The high byte is used directly as the
				// spontaneous-message index. Example: a value with high byte 2 selects spontaneous
				// index 2.
				byte[] CycleValues = new byte[] { 0, 1, 2, 4, 8, 12, 16, 18, 20, 40, 60, 80, 120, 180, 240 };

				for (int i = 0; i < CycleValues.Length; i++)
					if (CycleValues[i] == (SelectedModul.Sendeintervall & 255))
						sendeintervallToolStripMenuItem.SelectedIndex = i;
				spontanmeldungToolStripMenuItem.SelectedIndex = SelectedModul.Sendeintervall >> 8;

				if (!TTRenabled)
					SetContextMenuStrip_treeViewMain_Modul_ItemsEnabled(false);

				profiluebertragenToolStripMenuItem.Visible = Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)SelectedModul).IsRealModul;
				profiluebertragenToolStripMenuItem.ForeColor = SelectedModul.DirtyConfig ? Color.Red : SystemColors.ControlText;
				firmwareÜbertragenToolStripMenuItem.Visible = Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)SelectedModul).IsRealModul;


				// TCheck modules never offer the template item. Data-only TCheck modules also lose
				// their placement, state, exchange, status, profile, channel and move items.
				if (Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
				{
					templateAnwendenToolStripMenuItem.Visible = false;
					if (((Class_TCheckModul)SelectedModul).IsDataModul)
					{
						modulzustandToolStripMenuItem.Visible = false;
						platziertToolStripMenuItem.Visible = false;
						modulAustauschenToolStripMenuItem.Visible = false;
						statusanzeigeToolStripMenuItem.Visible = false;
						profiluebertragenToolStripMenuItem.Visible = false;
						messkanalanlegenToolStripMenuItem.Visible = false;
						verschiebenToolStripMenuItem.Visible = false;
					}
				}
				ModulBerichtToolStripMenuItem.Visible = false;
				// The calibration date cannot be set beyond 15 minutes from now. If the picker's
				// value is not in the future, it is loaded from the module's calibration date.
				// Otherwise it is reset to the current time.
				dateTimePicker_modulKalibDate.MaxDate = DateTime.Now.AddMinutes(15);
				if (dateTimePicker_modulKalibDate.Value <= DateTime.Now)
					dateTimePicker_modulKalibDate.Value = SelectedModul.Kalibrierdatum;
				else
					dateTimePicker_modulKalibDate.Value = DateTime.Now;
				CloseAdminRights();
			}
			catch (Exception ex)
			{
				Global.Debug(ex);
			}
		}

		/// <summary>
		/// Fills the schedule submenu just before it drops down. It passes the module's project and
		/// its avoidWeekTimeTable value to the shared helper.
		/// </summary>
		private void ModulZeitplanZuordnenToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Modul))
				return;

			Class_Modul SelectedModul = (Class_Modul)treeView_Main.SelectedNode;
			SetZeitplanZuordnenToolStripMenuItem(SelectedModul.Standort.Projekt, ModulZeitplanZuordnenToolStripMenuItem, SelectedModul.avoidWeekTimeTable);
		}

		/// <summary>
		/// Sends a new target repeater number chosen in the combo box. The handler is attached only
		/// after the Opening handler has filled the list, so it reacts only to the user's choice.
		/// </summary>
		private void ToolStripComboBox_Repeater_SelectedIndexChanged(object sender, EventArgs e)
		{
			Class_Modul SelectedModul = (Class_Modul)treeView_Main.SelectedNode;
			if (SelectedModul.Modultyp != Class_Modul.MODULTYP.REPEATER)
				return;

			int Repeater;

			// Substring(9) removes the "Repeater " prefix that the Opening handler writes.
			// Example: "Repeater 4" leaves "4". Unparsable text and numbers outside 1 to 7 are
			// ignored.
			if (!int.TryParse(this.toolStripComboBox_Repeater.SelectedItem.ToString().Substring(9), out Repeater))
				return;
			if (Repeater < 1 || Repeater > 7)
				return;

			// The target repeater number is sent only on a real change.
			if (((Class_Repeatermodul)SelectedModul).RepeaterNummer != Repeater)
			{
				((Class_Repeatermodul)SelectedModul).RepeaterNummer = Repeater;
				// The menu is closed after sending, so the next opening rebuilds the list with the
				// new number.
				Global.form_repeater.SetSollRepeaterNumber((Class_Repeatermodul)SelectedModul);
				contextMenuStrip_Modul.Close();
			}
		}

		/// <summary>
		/// Switches all items that need TTR communication together. This covers RTC, additional and
		/// user information, log memory clear and readout, log on/off and the spontaneous-message
		/// controls.
		/// </summary>
		private void SetContextMenuStrip_treeViewMain_Modul_ItemsEnabled(bool enabled)
		{
			rTCSetzenToolStripMenuItem.Enabled = enabled;
			schreibeZusatzinformationenToolStripMenuItem.Enabled = enabled;
			schreibeBenutzerinformationenToolStripMenuItem.Enabled = enabled;
			logdatenspeicherLöschenToolStripMenuItem.Enabled = enabled;
			logdatenspeicherEinlsesenToolStripMenuItem.Enabled = enabled;
			logOnToolStripMenuItem.Enabled = enabled;
			logOffToolStripMenuItem.Enabled = enabled;
			spontanmeldungToolStripMenuItem.Enabled = enabled;
			toolStripTextBox_Spontanmeldung.Enabled = enabled;
		}

		/// <summary>
		/// Deletes the measured values of the selected channel that are selected in the table view,
		/// after a warning whose text depends on how many rows are selected. A single contiguous
		/// block of three or more rows is deleted with one time-range statement. Anything else is
		/// deleted row by row.
		/// </summary>
		private void TabelleLoeschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Messkanal))
				return;

			Class_Messkanal SelKanal = (Class_Messkanal)treeView_Main.SelectedNode;
			DialogResult dr = MessageBox.Show(language.Form_LogIt_Daten_löschen_1 + (dataGridView_Tabellenansicht.SelectedRows.Count == 1 ? language.Form_LogIt_Daten_löschen_2 : " " + dataGridView_Tabellenansicht.SelectedRows.Count.ToString() + " " + language.Form_LogIt_Daten_löschen_3) + " " + language.Form_LogIt_Daten_löschen_4,
																				language.Form_LogIt_Warnung, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			if (dr == DialogResult.Cancel)
				return;
			bool simpleDel = dataGridView_Tabellenansicht.SelectedRows.Count < 3;
			bool first = false;
			byte state = 0;
			int[] s = new int[2];
			// Walks the rows and records each change of the Selected state. s[0] is the first
			// selected row and s[1] the first unselected row after it. A third change means the
			// selection is not contiguous, so row-by-row deletion is used. Example: with 10 rows
			// and rows 3 to 6 selected, changes at 3 and 7 give s = {3, 7}. After the decrement
			// below this becomes {3, 6}.
			for (int i = 0; i < dataGridView_Tabellenansicht.RowCount; i++)
			{
				if (dataGridView_Tabellenansicht.Rows[i].Selected != first)
				{
					if (state == 2)
					{
						simpleDel = true;
						break;
					}
					s[state] = i;
					first = dataGridView_Tabellenansicht.Rows[i].Selected;
					state++;
				}
			}
			// One change only means the block runs to the last row, so that row becomes the end.
			if (state == 1)
				s[state] = dataGridView_Tabellenansicht.RowCount - 1;
			else if (state == 2)
				s[1]--;

			Global.WaitCursor = true;
			if (simpleDel)
			{
				// Each row is deleted by its timestamp in UTC. A row leaves the grid only when
				// exactly one record was affected, so the grid keeps rows whose deletion did not
				// match.
				foreach (DataGridViewRow r in dataGridView_Tabellenansicht.SelectedRows)
				{
					object RecordsAffected;
					SelKanal.Modul.Standort.Projekt.Datenbank.Execute("DELETE FROM T_LogMessdaten where KanalID =" + SelKanal.ID.ToString() + " and Zeitstempel like '" + Global.DbTime(((DateTime)r.Cells[0].Value).ToUniversalTime()) + "'", out RecordsAffected, 0);
					if ((int)RecordsAffected == 1)
						dataGridView_Tabellenansicht.Rows.Remove(r);
				}
			}
			else
			{
				object RecordsAffected;
				// Deletes every record of the channel whose timestamp is at or after the time of
				// row s[1] and at or before the time of row s[0], both bounds inclusive.
				SelKanal.Modul.Standort.Projekt.Datenbank.Execute("DELETE FROM T_LogMessdaten where KanalID =" + SelKanal.ID.ToString() + " and (DateDiff(\"s\",[Zeitstempel], '" + Global.DbTime(((DateTime)dataGridView_Tabellenansicht.Rows[s[1]].Cells[0].Value).ToUniversalTime()) +
																  "') <= 0) and (DateDiff(\"s\",[Zeitstempel], '" + Global.DbTime(((DateTime)dataGridView_Tabellenansicht.Rows[s[0]].Cells[0].Value).ToUniversalTime()) + "') >= 0)", out RecordsAffected, 0);
			}
			Global.WaitCursor = false;
			// Reloads the visible view so that it shows what is left after the range deletion.
			RenewVisibleScreen(1500, true);
		}

		/// <summary>
		/// Applies one set of control parameters to every sensor-actuator module below the selected
		/// node. The dialog opens for the first such module only. Cancelling it aborts the whole
		/// run. Its form is then passed to SetRegelparameter for that module and all later ones. If
		/// no such module exists, a message is shown instead.
		/// </summary>
		private void RegelparameterToolStripMenuItemStandort_Click(object sender, EventArgs e)
		{
			bool firstdone = false;
			Form_Reglerparameter form = null;

			List<Class_Modul> ModList = new List<Class_Modul>();
			Class_Modul.FillChildModules(treeView_Main.SelectedNode, ModList);
			foreach (Class_Modul SelectedModul in ModList)
				if (SelectedModul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
				{
					if (!firstdone)
					{
						form = new Form_Reglerparameter((Class_Sensoraktormodul)SelectedModul, false);
						if (form.ShowDialog() == DialogResult.Cancel)
							return;
						firstdone = true;
					}
					((Class_Sensoraktormodul)SelectedModul).SetRegelparameter(form);
				}
			if (!firstdone)
				MessageBox.Show(language.Form_LogIt_keine_Regelparameter, language.Form_LogIt_Abbruch);
		}

		private void TCBProfildefinitionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Standort))
				return;

			Class_Standort SelectedStandort = (Class_Standort)treeView_Main.SelectedNode;
			// The selected file name is handed to the site as its TCB profile. The wait cursor
			// covers that call.
			if (this.openFileDialog_TCBtemplate.ShowDialog(this) == DialogResult.Cancel)
				return;
			Global.WaitCursor = true;
			SelectedStandort.SetTcbProfileFileName(openFileDialog_TCBtemplate.FileName);
			Global.WaitCursor = false;
		}

		/// <summary>
		/// ExpandAll opens the whole subtree. The check afterwards leaves the node itself expanded
		/// either way.
		/// </summary>
		private void StandortAlleAufklappenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool IsExpanded = treeView_Main.SelectedNode.IsExpanded;
			treeView_Main.SelectedNode.ExpandAll();
			if (IsExpanded)
				treeView_Main.SelectedNode.Expand();
		}

		/// <summary>
		/// Collapse also folds the child nodes. A node that was open before is expanded again, so
		/// it stays open and only its children appear folded.
		/// </summary>
		private void StandortAlleZuklappenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool IsExpanded = treeView_Main.SelectedNode.IsExpanded;
			treeView_Main.SelectedNode.Collapse();
			if (IsExpanded)
				treeView_Main.SelectedNode.Expand();
		}

		private void ProjektAlleAufklappenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool IsExpanded = treeView_Main.SelectedNode.IsExpanded;
			treeView_Main.SelectedNode.ExpandAll();
			if (IsExpanded)
				treeView_Main.SelectedNode.Expand();
		}

		private void ProjektAlleZuklappenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool IsExpanded = treeView_Main.SelectedNode.IsExpanded;
			treeView_Main.SelectedNode.Collapse();
			if (IsExpanded)
				treeView_Main.SelectedNode.Expand();
		}

		/// <summary>
		/// Project level uses the same subtree walk as the site level, starting from the selected
		/// project node.
		/// </summary>
		private void RegelparameterToolStripMenuItemProjekt_Click(object sender, EventArgs e)
		{
			RegelparameterToolStripMenuItemStandort_Click(sender, e);
		}

		private void StammdatenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
				return;

			Class_Projekt SelectedProject = (Class_Projekt)treeView_Main.SelectedNode;
			SelectedProject.Stammdatendialog();
		}

		private void AusfallanalyseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
				return;

			Class_Projekt SelectedProject = (Class_Projekt)treeView_Main.SelectedNode;
			Global.WaitCursor = true;
			SelectedProject.Ausfallanalyse();
			Global.WaitCursor = false;
		}

		/// <summary>
		/// Runs outlier removal on every module of every site in the selected project. It assumes
		/// the project's child nodes are sites and the sites' child nodes are modules.
		/// </summary>
		private void AusreißerLöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
				return;

			foreach (Class_Standort sta in ((Class_Projekt)treeView_Main.SelectedNode).Nodes)
				foreach (Class_Modul mod in sta.Nodes)
					mod.AusreißerLöschen();
		}

		private void ResetanalyseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
				return;

			Class_Projekt SelectedProject = (Class_Projekt)treeView_Main.SelectedNode;
			Global.WaitCursor = true;
			SelectedProject.Restartanalyse();
			Global.WaitCursor = false;
		}

		/// <summary>
		/// After the alarm configuration dialog returns Yes, alarms are recalculated for a chosen
		/// period. The last period is stored as a project option in the form "start-stop" and
		/// preloads the period dialog.
		/// </summary>
		private void AlarmkonfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
				return;

			Class_Projekt proj = (Class_Projekt)treeView_Main.SelectedNode;
			Form_Project_Alarm_Config pac = new Form_Project_Alarm_Config(proj);
			if (pac.ShowDialog() == DialogResult.Yes)
			{
				DateTime Start = DateTime.MinValue;
				DateTime Stop = DateTime.MaxValue;
				// zeitraum auswählen
				string params_str = DB.DbGetOption(proj, "AlarmCalculateTimeSpan");
				string[] parts = params_str.Split('-');
				// The stored text is used only when splitting on '-' gives exactly two parts.
				// Otherwise, and for any part that does not parse, the open range MinValue to
				// MaxValue stays.
				if (parts.Length == 2)
				{
					if (!DateTime.TryParse(parts[0], out Start))
						Start = DateTime.MinValue;
					if (!DateTime.TryParse(parts[1], out Stop))
						Stop = DateTime.MaxValue;
				}

				if (Form_Zeitraum.ShowDialog(this, language.Form_LogIt_MeldungsZeitraum, ref Start, ref Stop, true, true) == DialogResult.Cancel)
					return;

				// Nothing is calculated or stored for an inactive project, even after a period was
				// chosen.
				if (!proj.Active)
					return;

				CalculateAlarm(proj, Start, Stop, 0d, 100d);
				Global.SetProgressBar(0);
				// The chosen period is saved only after the calculation, so a cancelled period
				// dialog keeps the previous value.
				DB.DbSetOption(proj.Bezeichnung, "AlarmCalculateTimeSpan", Start.ToString() + "-" + Stop.ToString());
			}
		}

		private void TemplateAnwendenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Modul))
				return;

			Class_Modul SelectedModul = (Class_Modul)treeView_Main.SelectedNode;
			Form_NewModul newmodulform = new Form_NewModul(SelectedModul.Standort);
			// The template dialog is shown for the module's site. On Cancel the module is left
			// unchanged. Otherwise all settings are saved and the overview row is refreshed.
			if (newmodulform.ShowConfig(SelectedModul) == DialogResult.Cancel)
				// kein profil wird angewendet
				return;
			SelectedModul.SaveAll(null, null);
			SelectedModul.UpdateÜbersicht(true);
		}

		private void RegelparameterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Requires the exact Class_Sensoraktormodul type.
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Sensoraktormodul))
				return;

			Class_Sensoraktormodul sam = (Class_Sensoraktormodul)treeView_Main.SelectedNode;
			Form_Reglerparameter regelparameterform = new Form_Reglerparameter(sam, false);

			DialogResult dRes = regelparameterform.ShowDialog();

			// Cancelling here is not a plain abort. It clears ParameterField, saves the module and
			// so also clears the red mark in the module menu.
			if (dRes == DialogResult.Cancel)
			{
				// Abbruch im regelparameter Dialog -> das regelbit wird gelöscht
				sam.ParameterField = 0;
				sam.Save(null, "", null);
				return;
			}
			sam.SetRegelparameter(regelparameterform);
		}

		private void Button_Übertragung_abbrechen_Click(object sender, EventArgs e)
		{
			TTR.Übertragungsabbruch();
		}

		private void Button_SendTTRCommand_Click(object sender, EventArgs e)
		{
			ttr.Send(textBox_TTRCommand.Text, 2, true);
		}

		private void TextBox_TTRCommand_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter (character 13) sends the command, but only while the send button is enabled,
			// which means the TTR is connected.
			if (e.KeyChar == 13 && this.button_SendTTRCommand.Enabled)
				Button_SendTTRCommand_Click(sender, e);
		}

		/// <summary>
		/// Port list layout as used below: indexes 0 and 1 use the URL text box, index 2 is
		/// log-file analysis, and higher indexes are serial ports with a baud rate. Any change
		/// first selects Close, which disconnects the TTR.
		/// </summary>
		private void ComboBox_Ports_SelectedIndexChanged(object sender, EventArgs e)
		{
			radioButton_Close.Checked = true;
			label_URL.Visible = textBox_TTR_URL.Visible = comboBox_Ports.SelectedIndex < 2;
			label_Baud.Visible = comboBox_TTR_Baud.Visible = comboBox_Ports.SelectedIndex > 2;

			if (comboBox_Ports.SelectedIndex == 0 || comboBox_Ports.SelectedIndex == 1)
			{
				ttr.Url = textBox_TTR_URL.Text;
				if (textBox_TTR_URL.Text != "")
					Global.RegistrySetOption("TTR URL", "<" + comboBox_Ports.SelectedIndex.ToString() + ">" + ttr.Url);
			}
			else if (comboBox_Ports.SelectedIndex != 2)
			{
				// A serial port name is stored with a colon appended.
				ttr.Url = (string)comboBox_Ports.SelectedItem + ":";
				Global.RegistrySetOption("TTR URL", "<" + comboBox_Ports.SelectedIndex.ToString() + ">" + ttr.Url);
			}
		}

		private void TextBox_TTR_URL_TextChanged(object sender, EventArgs e)
		{
			// Either flag suppresses exactly one change event and is then reset, so programmatic
			// text updates are not written back.
			if (FormIsClosing || prevent_textBox_TTR_URL_TextChanged)
			{
				prevent_textBox_TTR_URL_TextChanged = false;
				return;
			}
			this.radioButton_Close.Checked = true;

			ttr.Url = textBox_TTR_URL.Text;
			Global.RegistrySetOption("TTR URL", "<" + comboBox_Ports.SelectedIndex.ToString() + ">" + ttr.Url);

			// Setting the site text also raises its own TextChanged, which stores the URL as the
			// analysis site.
			textBox_Analysestandort.Text = ttr.Url;
		}

		private void TextBox_Analysestandort_TextChanged(object sender, EventArgs e)
		{
			if (FormIsClosing || prevent_TextBox_Analysestandort_TextChanged)
			{
				prevent_TextBox_Analysestandort_TextChanged = false;
				return;
			}
			Global.RegistrySetOption("AnalysisSite", textBox_Analysestandort.Text);
		}

		private void ComboBox_TTR_Baud_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 selects 38400 baud, and every other index selects 115200.
			ttr.BaudRate = comboBox_TTR_Baud.SelectedIndex == 0 ? 38400 : 115200;
			Global.RegistrySetOption("TTR COM-Baud", ttr.BaudRate.ToString());
		}

		/// <summary>
		/// Connects the TTR when Open is selected. Index 2 analyses a log file instead of
		/// connecting and falls back to Close. For indexes 0 and 1 the URL is the address with
		/// communication modes 1 and 2. Serial ports use the port name with mode 0.
		/// </summary>
		private void RadioButton_open_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioButton_open.Checked)
				return;

			if (comboBox_Ports.SelectedItem == null)
			{
				MessageBox.Show(language.Form_LogIt_keine_serielle_Schnittstelle + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Hardwarefehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
				radioButton_open.Checked = false;
				return;
			}

			if (comboBox_Ports.SelectedIndex == 2)
			{
				ttr.AnalyseLogFile();
				radioButton_Close.Checked = true;
				return;
			}

			string Port = comboBox_Ports.SelectedIndex < 2 ? textBox_TTR_URL.Text : (string)comboBox_Ports.SelectedItem + ":";
			ttr.comMode = (TTR.ComMode)(comboBox_Ports.SelectedIndex == 0 ? 1 : (comboBox_Ports.SelectedIndex == 1 ? 2 : 0));

			if (!ttr.Connect(Port, out string errmsg, false))
			{
				// Selecting Close runs its handler, which disconnects and disables the panel
				// controls.
				radioButton_Close.Checked = true;
				if (errmsg != "")
					MessageBox.Show(errmsg);
			}
			comboBox_Befehl.Enabled = !radioButton_Close.Checked;
			button_SendTTRCommand.Enabled = !radioButton_Close.Checked;
			checkBox_Telegram.Enabled = !radioButton_Close.Checked;

			if (button_SendTTRCommand.Enabled)
			{
				// After connecting, the global radio channel is sent. A failure closes the
				// connection only when the mode is not the default, which is the value that serial
				// ports get.
				if (!ttr.Send("NVW 1," + Global.Funkkanal.ToString(), 4, true) && ttr.comMode != default(TTR.ComMode))
				{
					MessageBox.Show(language.Form_LogIt_TTRFunkkanal_failed, language.Form_LogIt_Kommunikationsfehler);
					radioButton_Close.Checked = true;
				}
			}
		}

		/// <summary>
		/// Unchecking telegram and analysis first runs their handlers, so debug mode and the timers
		/// are turned off before the disconnect.
		/// </summary>
		private void RadioButton_Close_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton_Close.Checked)
			{
				checkBox_Analyse.Checked = false;
				checkBox_Telegram.Checked = false;
				ttr.Disconnect(false);
				comboBox_Befehl.Enabled = false;
				button_SendTTRCommand.Enabled = false;
				checkBox_Telegram.Enabled = false;
				checkBox_Analyse.Enabled = false;
			}
		}

		/// <summary>
		/// Telegram output and analysis both need debug mode. Turning one off leaves debug mode and
		/// the read timer running while the other is still checked. If debug mode cannot be
		/// started, the box is unchecked again, which runs the off path.
		/// </summary>
		private void CheckBox_Debug_CheckedChanged(object sender, EventArgs e)
		{
			Global.TTRTelegramOutput = checkBox_Telegram.Checked;
			if (checkBox_Telegram.Checked)
			{
				if (!ttr.SetDebugMode(true))
				{
					checkBox_Telegram.Checked = false;
					return;
				}

				if (ttr.comMode == TTR.ComMode.Modbus)
					ttr.ActiveReadTimer = true;

				checkBox_mitschnitt.Enabled = true;

			}
			else
			{
				if (!checkBox_Analyse.Checked)
				{
					ttr.ActiveReadTimer = false;
					ttr.SetDebugMode(false);
				}

				// Unchecking the capture box also disables the analysis check boxes through its
				// own handler.
				checkBox_mitschnitt.Checked = false;
				checkBox_mitschnitt.Enabled = false;
			}
		}

		private void CheckBox_mitschnitt_CheckedChanged(object sender, EventArgs e)
		{
			Global.TTR_Mitschnitt = checkBox_mitschnitt.Checked;
			if (!checkBox_mitschnitt.Checked)
				checkBox_Analyse.Enabled = false;
			// The analysis check boxes can be used only while capture is on.
			checkBox_Analyse.Enabled = checkBox_Analyse_Unbekannt.Enabled = checkBox_mitschnitt.Checked;
		}

		/// <summary>
		/// Starting analysis needs debug mode. The previous analysis is cleared and the network
		/// statistics timer started. With Modbus the read timer is also started. The save and reset
		/// controls are enabled only while analysis runs.
		/// </summary>
		private void CheckBox_Analyse_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox_Analyse.Checked)
			{
				if (!ttr.SetDebugMode(true))
				{
					checkBox_Analyse.Checked = false;
					return;
				}
				ttr.ClearAnalyse(true);
				ttr.netStatTimer.Start();
				if (ttr.comMode == TTR.ComMode.Modbus)
					ttr.ActiveReadTimer = true;
				analyseSpeichernToolStripMenuItem.Visible = true;
				button_AnalyseSpeichern.Enabled = true;
				button_ResetNettest.Enabled = true;
			}
			else
			{
				if (!checkBox_Telegram.Checked)
				{
					ttr.ActiveReadTimer = false;
					ttr.SetDebugMode(false);
				}
				ttr.netStatTimer.Stop();
				analyseSpeichernToolStripMenuItem.Visible = false;
				button_AnalyseSpeichern.Enabled = false;
				button_ResetNettest.Enabled = false;
			}
		}

		private void CheckBox_Analyse_Unbekannt_CheckedChanged(object sender, EventArgs e)
		{
			TTR.AnalyseUnknownModules = checkBox_Analyse_Unbekannt.Checked;
		}

		private void Button_AnalyseSpeichern_Click(object sender, EventArgs e)
		{
			// Writes a CSV snapshot and a PNG image into My Documents. Both names are built from
			// the analysis prefix and the site text.
			string Filename = System.IO.Path.Combine(Global.MyDocuments, language.Form_LogIt_TTRAnalyse + "_" + textBox_Analysestandort.Text);
			DoAnalyseSnapshot(Filename + ".csv");

			// The grid is resized to the sum of header and row heights so that DrawToBitmap
			// captures every row, not just the visible ones. A small margin is added, and the
			// original height is restored afterwards.
			int holdHeight = dataGridView_TTRE.Height;
			int preFullHeight = dataGridView_TTRE.ColumnHeadersHeight;
			for (int i = 0; i < dataGridView_TTRE.RowCount; i++)
				preFullHeight += dataGridView_TTRE.Rows[i].Height;
			dataGridView_TTRE.Height = (int)(preFullHeight * 1.0014) + 2;

			using (Bitmap bmp = new Bitmap(dataGridView_TTRE.Width, dataGridView_TTRE.Height))
			{
				dataGridView_TTRE.DrawToBitmap(bmp, new Rectangle(Point.Empty, dataGridView_TTRE.Size));

				bmp.Save(Filename + ".png", System.Drawing.Imaging.ImageFormat.Png);
			}
			dataGridView_TTRE.Height = holdHeight;
		}

		private void Button_ResetNettest_Click(object sender, EventArgs e)
		{
			ttr.ClearAnalyse(false);
		}

		private void AnalyseSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.saveFileDialog_Analyse.InitialDirectory = Global.MyDocuments;
			// The default name contains the current date and time down to the minute, and the
			// dialog opens in My Documents.
			saveFileDialog_Analyse.FileName = language.Form_LogIt_TTRAnalyse + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + ".csv";
			if (saveFileDialog_Analyse.ShowDialog(this) == DialogResult.Cancel)
				return;

			DoAnalyseSnapshot(saveFileDialog_Analyse.FileName);
		}
	}
}
