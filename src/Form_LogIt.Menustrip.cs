/*
 * Menu and context-menu handlers of the main form, each acting on the node selected in
 * treeView_Main: writing a module's spontanmeldung setting, toggling a project active, site
 * templates, swapping a module to a new device serial, listing weekly timetables, deleting zero
 * values or archives, and moving low-pass virtual channel templates through a semicolon CSV file.
 * Most handlers first check the selected node's type and return silently on a mismatch. Device
 * steps go through Global.TTP or module methods over either the inductive interface or the radio
 * channel. After a change, modules are saved and their rows in the overview grid are refreshed
 * with UpdateÜbersicht. Several handlers only forward to another handler of the same partial
 * class.
 */
using ADODB;
using Seldarel;
using Seldarel.AlnoNex;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	public partial class Form_LogIt : Form
	{
		/// <summary>
		/// Reads parameter 5 of the module, keeps its low byte and replaces the high byte with the
		/// selected drop-down index, then writes it back. Example: read 0x0A3C with SelectedIndex 2
		/// gives (2 &lt;&lt; 8) + 0x3C = 0x023C.
		/// </summary>
		private void SpontanmeldungToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
		{
			contextMenuStrip_Modul.Close();
			// GetType is compared exactly, so only these two concrete types pass and any subclass
			// of them is rejected.
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Mixedsignalmodul) && treeView_Main.SelectedNode.GetType() != typeof(Class_Sensoraktormodul))
			{
				return;
			}
			var modul = (Class_Modul)treeView_Main.SelectedNode;
			// The module's Funkverbindung flag picks the channel for both the read and the write,
			// and also picks which hint the error messages show.
			var kanal = modul.Funkverbindung ? Class_TTP.KANAL.FUNKVERBINDUNG : Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
			ushort value = 0;
			// Only the inductive path asks the user to confirm with Form_Press_GO first; a refusal
			// ends the handler without touching the device.
			if (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE && !Form_Press_GO.GetGo(""))
			{
				return;
			}
			// The read must come first so that the low byte, which this menu does not control, is
			// written back unchanged.
			if (!modul.ReadParameter(0, 5, ref value, kanal))
			{
				MessageBox.Show(language.Form_LogIt_Vorgang_fehlgeschlagen + "\r\n" + ((kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE) ? language.Form_LogIt_Configurator_Platziert : language.Form_LogIt_Modul_in_Reichweite), language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			value = (ushort)((spontanmeldungToolStripMenuItem.SelectedIndex << 8) + (value & 0xFF));
			// Only after a successful write are the value and Sendeintervall stored and persisted,
			// so a failed write leaves the saved setting as it was.
			if (modul.WriteParameter(ref value, 5, kanal, 2))
			{
				Global.TTPSignalState(true);
				modul.Sendeintervall = value;
				modul.Save(null, "Sendeintervall", modul.Sendeintervall);
			}
			else
			{
				Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Vorgang_fehlgeschlagen + "\r\n" + ((kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE) ? language.Form_LogIt_Configurator_Platziert : language.Form_LogIt_Modul_in_Reichweite), alleinentferntInfo: true);
			}
		}

		private void LöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ProjektLoeschenToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Flips the menu check mark and copies the new state to projekt.Active, then refreshes the
		/// grid row of each module in the project.
		/// </summary>
		private void ProjektaktivToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TreeNode node = treeView_Main.SelectedNode;
			if (node.GetType() != typeof(Class_Projekt))
			{
				return;
			}
			var projekt = (Class_Projekt)node;
			ProjektAktivToolStripMenuItem.Checked = !ProjektAktivToolStripMenuItem.Checked;
			projekt.Active = ProjektAktivToolStripMenuItem.Checked;
			foreach (Class_Modul module in Class_Modul.GetModules(node))
			{
				UpdateÜbersicht(module, sort: true);
			}
			// The grid is sorted again in its current direction because the row updates can change
			// sorted values; with SortOrder.None neither branch runs.
			if (dataGridView_Übersicht.SortOrder == SortOrder.Ascending)
			{
				dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, System.ComponentModel.ListSortDirection.Ascending);
			}
			if (dataGridView_Übersicht.SortOrder == SortOrder.Descending)
			{
				dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, System.ComponentModel.ListSortDirection.Descending);
			}
			Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_UNKNOWN_FILTER, unbekanntToolStripMenuItem.Checked.ToString());
			// The statistics are restarted only while their tab is shown.
			if ((object)tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"])
			{
				RestartStatistic();
			}
		}

		private void NeuerStandortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			StandortNeuToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Remembers the selected site as the template for NeuerStandortWieSchablone; selecting any
		/// other node type clears it and disables that menu item.
		/// </summary>
		private void AlsSchabloneVerwendenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() == typeof(Class_Standort))
			{
				schablone = (Class_Standort)treeView_Main.SelectedNode;
				neuerStandortWieSchabloneToolStripMenuItem.Enabled = true;
			}
			else
			{
				schablone = null;
				neuerStandortWieSchabloneToolStripMenuItem.Enabled = false;
			}
		}

		private void NeuerStandortWieSchabloneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string residue = "";
			// Without a template, the menu item is only disabled again and nothing is created.
			if (schablone == null)
			{
				neuerStandortWieSchabloneToolStripMenuItem.Enabled = false;
			}
			else if (treeView_Main.SelectedNode.Level == 0 && Class_Standort.StandortNeu(this, (Class_Projekt)treeView_Main.SelectedNode, ref residue, isConfigMode: true, isExt: false, 1u, 0u, "", "", 15, 0, 24, null, ""))
			{
				// The selection is read again and cast to Class_Standort, so after a successful
				// StandortNeu it is expected to be the new site rather than the project.
				var standort = (Class_Standort)treeView_Main.SelectedNode;
				// Site settings are copied first, then the modules of the template are cloned into
				// the new site.
				Class_Standort.CloneSchablone(schablone, standort);
				Class_Modul.CloneSchablone(schablone, standort);
			}
		}

		private void StandortLöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			StandortLoeschenToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// The three numbered menu items share the same Grenzwerte handler.
		/// </summary>
		private void GrenzwerteEingebenToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			GrenzwerteToolStripMenuItem_Click(sender, e);
		}

		private void GrenzwerteEingebenToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			GrenzwerteToolStripMenuItem_Click(sender, e);
		}

		private void GrenzwerteEingebenToolStripMenuItem3_Click(object sender, EventArgs e)
		{
			GrenzwerteToolStripMenuItem_Click(sender, e);
		}

		private void ModulLöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ModulLoeschenToolStripMenuItem_Click(sender, e);
		}

		private void ModulumbenennenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UmbenennenToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Points the selected module record at a new physical device. Sensor-actor and
		/// mixed-signal modules always go through the inductive interface after a GetGo
		/// confirmation. Other types show a dialog: Cancel aborts, OK supplies a typed serial and
		/// skips all device I/O, and any other result keeps the inductive path. The serial is
		/// checked for module type, hardware fit, duplicates and placement before settings are
		/// written, and it is committed only at the end.
		/// </summary>
		private void ModulAustauschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// These hold values read from the new device. On the dialog path only neueSeriennummer
			// is set, so the others stay 0.
			uint neueSeriennummer = 0u;
			ushort startdatumWert = 0;
			ushort anwendungskonfiguration = 0;
			ushort logkonfiguration = 0;
			ushort archivsendezeit0 = 0;
			ushort archivsendezeit1 = 0;
			// induktiv stays true when the replacement is done through the inductive interface. It
			// becomes false only when the non-sensor dialog returns OK with a serial number
			// typed in, and then every step that talks to the device is skipped.
			bool induktiv = true;
			if (!(treeView_Main.SelectedNode is Class_Modul))
			{
				return;
			}
			var modul = (Class_Modul)treeView_Main.SelectedNode;
			if (modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL || modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL)
			{
				if (!Form_Press_GO.GetGo(""))
				{
					return;
				}
			}
			else
			{
				var formPressGo = new Form_Press_GO(language.Form_LogIt_Modul_Austauschen, modul);
				var result = formPressGo.ShowDialog();
				switch (result)
				{
					case DialogResult.Cancel:
						return;
					case DialogResult.OK:
						neueSeriennummer = formPressGo.Seriennummer;
						induktiv = false;
						break;
				}
			}
			// Sensor-actor and mixed-signal modules always take the GetGo path above, so induktiv
			// is still true for them here. This check only guards that assumption.
			if (!induktiv && (modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL || modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL))
			{
				return;
			}
			// On the inductive path SetFunkkanal supplies the binary mode used by every later TTP
			// call. The dialog path keeps the module's own value.
			bool Binary_Mode = modul.Binary_Mode;
			if (induktiv && !Class_Modul.SetFunkkanal(out Binary_Mode))
			{
				return;
			}
			modul.Binary_Mode = Binary_Mode;
			// Address 8 yields the start date word, and the ref argument fills neueSeriennummer
			// with the serial reported by the device.
			if (induktiv && !Global.TTP.ReadNV(0, 8, out startdatumWert, ref neueSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
			{
				Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Modulinduktivverbindung, alleinentferntInfo: true);
				return;
			}
			// The module type derived from the new serial must equal the type of the module being
			// replaced.
			if (Class_Modul.GetModulTyp(neueSeriennummer) != modul.Modultyp)
			{
				Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Modultausch_Falscher_Modultyp.Replace("<Modultyp>", Class_Modul.ModultypenToString(modul.Modultyp)), alleinentferntInfo: true);
				return;
			}
			if (modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL)
			{
				var mixedsignalmodul = (Class_Mixedsignalmodul)modul;
				ushort Hardwarrekonfiguration;
				if (!Class_Mixedsignalmodul.GetMixedSignalModulKonfiguration(ref neueSeriennummer, modul.Binary_Mode, out Hardwarrekonfiguration, out anwendungskonfiguration, out logkonfiguration, out archivsendezeit0, out archivsendezeit1, false, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
				{
					Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Modulinduktivverbindung, alleinentferntInfo: true);
					return;
				}
				// This tests that every bit set in the current Anwendungskonfiguration is present
				// in the hardware configuration. Example: app 0b0110 with hw 0b0100 gives 0b0100 <
				// 0b0110, so it is rejected; with hw 0b1110 the AND is 0b0110, so it is accepted.
				if ((mixedsignalmodul.Anwendungskonfiguration & Hardwarrekonfiguration) < mixedsignalmodul.Anwendungskonfiguration)
				{
					Global.TTP.SignalState(state: false);
					Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Modultausch_Falsches_MSM + "\r\n" + mixedsignalmodul.UniversalmodulKonfiguration2String()[0], alleinentferntInfo: true);
					return;
				}
			}
			// The loop also covers the module being replaced, so entering its current serial is
			// rejected as a duplicate too.
			foreach (var node in modul.Standort.Nodes)
			{
				if (((Class_Modul)node).Seriennummer == neueSeriennummer)
				{
					Global.TTP.SignalState(state: false);
					MessageBox.Show(language.Form_LogIt_Modul_existiert_bereits_Standort, language.Form_LogIt_Doppelte_Modulinstanzierung, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			Class_Modul platziertesModul;
			// Only a placed module checks whether the serial is placed elsewhere. A holder in the
			// UNKNOWN_PROJECT is unplaced and saved, while in any other project a warning is shown
			// and this module becomes unplaced instead.
			if (modul.Platziert && IstSeriennummerPlatziert(neueSeriennummer, out platziertesModul))
			{
				if (platziertesModul.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
				{
					platziertesModul.Platziert = false;
					if (!platziertesModul.Save(null, "", null))
					{
						Global.TTP.SignalState(state: false);
						MessageBox.Show(language.Form_LogIt_Deplatzierung_fehlgeschlagen + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Datenbankfehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				else
				{
					MessageBox.Show(language.Form_LogIt_platziert_Auslesewarnung.Replace("<seriennummer>", Class_Modul.SeriennummerToString(neueSeriennummer, false)).Replace("<projekt>", platziertesModul.Standort.Projekt.Bezeichnung).Replace("<standort>", platziertesModul.Standort.Bezeichnung), language.Form_LogIt_platziert_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					modul.Platziert = false;
				}
			}
			Global.WaitCursor = true;
			// A failed write of the send interval to address 5 only shows a warning; the
			// replacement goes on.
			if (induktiv && !Global.TTP.WriteNV(modul.Sendeintervall, 5, ref neueSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode, true))
			{
				MessageBox.Show(language.Form_LogIt_schreibe_Sendeintervall_fail, language.Form_LogIt_Sendeintervall, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			try
			{
				// The word packs the date as (year-2000)*512 + month*32 + day. Example: 6321 gives
				// 2012-05-17. A zero word, as on the dialog path, yields month 0 and throws, which
				// leads to the catch.
				modul.Startdatum = new DateTime(2000 + startdatumWert / 512, startdatumWert % 512 / 32, startdatumWert % 32);
			}
			catch
			{
				// Today's date is packed with the same layout. On the inductive path it is written
				// to address 8 and address 9 is zeroed on the device.
				ushort heute = (ushort)(DateTime.UtcNow.Day + DateTime.UtcNow.Month * 32 + (DateTime.UtcNow.Year - 2000) * 512);
				if (induktiv)
				{
					Global.TTP.WriteNV(heute, 8, ref neueSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode, true);
					Global.TTP.WriteNV(0, 9, ref neueSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode, true);
				}
				modul.Startdatum = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
			}
			// Analog modules also get their mode set on the device; a failure aborts before the
			// serial is changed.
			if (induktiv && modul.Modultyp == Class_Modul.MODULTYP.ANALOGMODUL && !((Class_Analogmodul)modul).SetAnalogmodulmodus(null))
			{
				Global.WaitCursor = false;
				Global.MessageBoxKommunikationsfehler("", alleinentferntInfo: true);
				return;
			}
			if (modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL || modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL)
			{
				// The stored configuration is written only when it differs from what was read. For
				// sensor-actor modules the read values stay 0, so any nonzero setting triggers a
				// write.
				if (modul.Anwendungskonfiguration != anwendungskonfiguration || modul.Logkonfiguration != logkonfiguration || modul.Archivsendezeit[0] != archivsendezeit0 || modul.Archivsendezeit[1] != archivsendezeit1)
				{
					// The new serial is set on the module only for the duration of the call and
					// then restored on both outcomes, so the record keeps its old serial until the
					// commit at the end.
					uint alteSeriennummer = modul.Seriennummer;
					modul.Seriennummer = neueSeriennummer;
					if (!modul.SetModulKonfiguration(modul.Hardwarekonfiguration, modul.Anwendungskonfiguration, modul.Logkonfiguration, modul.Archivsendezeit[0], modul.Archivsendezeit[1], false, true, true, null))
					{
						modul.Seriennummer = alteSeriennummer;
						Global.WaitCursor = false;
						Global.MessageBoxKommunikationsfehler(language.Form_LogIt_schreibe_Sendeintervall_fail, alleinentferntInfo: true);
						return;
					}
					modul.Seriennummer = alteSeriennummer;
				}
			}
			if (induktiv && modul.IsLogger)
			{
				// Loggers receive their full slash path as info text, using the same temporary
				// serial swap; a failed send only shows a warning.
				string InfoText = modul.FullSlashName;
				uint bisherigeSeriennummer = modul.Seriennummer;
				modul.Seriennummer = neueSeriennummer;
				if (!modul.SendInfoText(InfoText, true))
				{
					MessageBox.Show(language.Form_LogIt_Übertragung_Zusatzinformationen_fehlgeschlagen, language.Form_LogIt_Status_Zusatzinformationen, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				modul.Seriennummer = bisherigeSeriennummer;
			}
			if (induktiv)
			{
				// The calibration cycle at address 7 is expected to be 60. In UserParameterMode a
				// different value is only reported; otherwise 60 is written back.
				if (!Global.TTP.ReadNV(0, 7, out ushort kalibrierzyklus, ref neueSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
				{
					MessageBox.Show(language.Ueberpruefung_Kalibrierzyklus_Fehler, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (kalibrierzyklus != 60)
				{
					if (Global.UserParameterMode)
					{
						MessageBox.Show(language.StandardKalibrierzyklus.Replace("<intervall>", kalibrierzyklus.ToString()), language.Standardabweichung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else if (!Global.TTP.WriteNV(60, 7, ref neueSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode, true))
					{
						MessageBox.Show(language.Korrektur_StandardKalibrierzyklus_Fehler, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			// Commit step: only here does the record take the new serial, and then it is saved,
			// its tooltip is updated and its grid row is refreshed.
			Global.WaitCursor = false;
			modul.Seriennummer = neueSeriennummer;
			modul.SaveAll(null, null);
			modul.SetToolTipText();
			UpdateÜbersicht(modul, sort: true);
			modul.Expand();
			if (induktiv)
			{
				SetModulRun(GoButton: false);
			}
		}

		private void BerichtToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Form_Bericht.Show(this, treeView_Main.SelectedNode, seriesReport);
		}

		private void ZeitplanAnlegenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Projekt))
			{
				return;
			}
			Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;
			WeekTimeTable.Create(this, projekt);
		}

		/// <summary>
		/// Groups every node in the project by the Bezeichnung of each timetable in its
		/// avoidWeekTimeTable. The output shows each name followed by tab-indented node paths, or
		/// KeineEinträge when none exist.
		/// </summary>
		private void ZeitplanÜbersichtToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Projekt))
			{
				return;
			}
			var projekt = (Class_Projekt)treeView_Main.SelectedNode;
			var dictionary = new Dictionary<string, List<TreeNode>>();
			foreach (TreeNode allNode in projekt.AllNodes)
			{
				// avoidWeekTimeTable is looked up through dynamic at run time, so each node type
				// returned by AllNodes needs that member or the binder throws.
				foreach (WeekTimeTable item in ((dynamic)allNode).avoidWeekTimeTable)
				{
					if (!dictionary.ContainsKey(item.Bezeichnung))
					{
						dictionary.Add(item.Bezeichnung, new List<TreeNode>());
					}
					dictionary[item.Bezeichnung].Add(allNode);
				}
			}
			string text = "";
			foreach (var key in dictionary.Keys)
			{
				text = text + key + ":" + Environment.NewLine;
				foreach (var node in dictionary[key])
				{
					text = text + "\t" + node.FullPath + Environment.NewLine;
				}
			}
			if (text == "")
			{
				text = language.KeineEinträge;
			}
			MessageBox.Show(text);
		}

		private void NullwerteLöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Messkanal))
			{
				return;
			}
			var messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			// Only Cancel stops the deletion. Cancel is the default button, so pressing Enter does
			// not delete.
			if (MessageBox.Show("Wollen Sie alle Messdaten mit Wert 0 aus " + messkanal.FullSlashName + " löschen?", language.Form_LogIt_Warnung, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Cancel)
			{
				Global.WaitCursor = true;
				// Removes every row of this channel's KanalID whose Wert is exactly 0, then
				// redraws the visible screen.
				messkanal.Modul.Standort.Projekt.Datenbank.Execute("DELETE FROM T_LogMessdaten where KanalID =" + messkanal.ID + " and Wert = 0", out _, 0);
				Global.WaitCursor = false;
				RenewVisibleScreen(1500, forceGraphRedraw: true);
			}
		}

		/// <summary>
		/// The alarm block, with a von/bis column pair per ALARMPLANTYPE value, appears twice, and
		/// every comma is replaced so the whole header is ';'-separated. The import compares its
		/// first line to this exact string, so any change to the columns or enum makes existing
		/// files fail the header check.
		/// </summary>
		private string VTpCsvHeader
		{
			get
			{
				string text = "";
				foreach (Class_Zeitplan.ALARMPLANTYPE value in Enum.GetValues(typeof(Class_Zeitplan.ALARMPLANTYPE)))
				{
					text = text + "; " + Class_Zeitplan.AlarmplanTypeToString(value) + " von; " + Class_Zeitplan.AlarmplanTypeToString(value) + " bis";
				}
				return ("Name, T1, T2, X-Offset, Y-Offset, MinYValue, MaxYValue, BaseYLine, TextOff, TextOn, Alarm type, Active, Min, Max, Delay" + text + ", Alarm type, Active, Min, Max, Delay" + text).Replace(",", ";");
			}
		}

		/// <summary>
		/// Writes one row per low-pass virtual channel, unique by Bezeichnung across the project,
		/// with the first occurrence winning. The row holds the name, the base parameters, then
		/// graphScale and alarmList as SSV.
		/// </summary>
		private void VirtuelleTPexportierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
			{
				return;
			}
			var p = (Class_Projekt)treeView_Main.SelectedNode;
			List<String> list = new List<String>();
			SaveFileDialog sfd_VTp = new SaveFileDialog()
			{
				Title = "",
				Filter = "CSV-Datei|*.csv"
			};
			if (sfd_VTp.ShowDialog(this) == DialogResult.Cancel)
			{
				return;
			}
			Global.WaitCursor = true;
			try
			{
				// Encoding.Default matches the encoding the import uses to read the file back.
				StreamWriter w = new StreamWriter(sfd_VTp.FileName, false, Encoding.Default);
				w.WriteLine(VTpCsvHeader);
				foreach (Class_Standort standort in p.Nodes)
				{
					foreach (Class_Modul modul in standort.Nodes)
					{
						foreach (Class_VirtuellerMesskanal item in modul.VirtuelleMesskanäle)
						{
							// The name is recorded before the parameter count is checked, so a
							// first channel with fewer than 4 base parameters writes no row and
							// still blocks later channels of the same name.
							if (item.Wertebildung == Class_VirtuellerMesskanal.WERTEBILDUNG.Tiefpass && !list.Contains(item.Bezeichnung))
							{
								list.Add(item.Bezeichnung);
								List<double> baseParameter = item.BaseParameter;
								if (baseParameter != null && baseParameter.Count >= 4)
								{
									w.WriteLine(item.Bezeichnung + ";" + string.Join(";", baseParameter) + ";" + item.graphScale.ToSSV() + ";" + item.alarmList.ToSSV());
								}
							}
						}
					}
				}
				w.Close();
			}
			catch (Exception ex)
			{
				Global.Debug(ex, Global.DebugRegion.None);
				MessageBox.Show(this, ex.Message, language.Form_LogIt_Open_File_Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				Global.WaitCursor = false;
			}
		}

		private void VirtuelleTPimportierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
			{
				return;
			}
			var p = (Class_Projekt)treeView_Main.SelectedNode;
			OpenFileDialog ofd_vtp = new OpenFileDialog()
			{
				Title = "",
				Filter = "CSV-Datei|*.csv"
			};
			StreamReader streamReader = null;
			if (ofd_vtp.ShowDialog(this) == DialogResult.Cancel)
			{
				return;
			}
			try
			{
				streamReader = new StreamReader(ofd_vtp.OpenFile(), Encoding.Default);
				// The first line must equal VTpCsvHeader exactly; the rest of the file is passed
				// unparsed to SetLowpassTemplates.
				if (streamReader.ReadLine() != VTpCsvHeader)
				{
					MessageBox.Show(this, language.Form_LogIt_ImportTpParamFileFailed.Replace("<filename>", ofd_vtp.FileName), language.Form_LogIt_ImportTpParamFileFailedHeader, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					Form_AddVirtualMesskanal.SetLowpassTemplates(p, streamReader.ReadToEnd());
				}
			}
			catch (Exception ex)
			{
				Global.Debug(ex, Global.DebugRegion.None);
				MessageBox.Show(this, ex.Message, language.Form_LogIt_Open_File_Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// The reader is closed on success and after an exception; it is null only if
				// opening the file failed.
				streamReader?.Close();
			}
		}

		/// <summary>
		/// After the password and a timestamped backup, this clears all measured data of the
		/// project. Date fields in the database and in the tree are reset to 2000-01-01, and values
		/// to int.MinValue.
		/// </summary>
		private void ProjektArchivLöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
			{
				return;
			}
			var projekt = (Class_Projekt)treeView_Main.SelectedNode;
			if (!Global.CheckPassword(language.Form_LogIt_Projektmesswerte_löschen, language.Form_LogIt_Projektmesswerte_löschen_password.Replace("<projekt>", projekt.Bezeichnung), language.Form_LogIt_Logdatenspeicher_löschen_abgelehnt) || !DbBackup(projekt, addTimeStamp: true))
			{
				return;
			}
			if (projekt.Datenbank == null)
			{
				MessageBox.Show(language.DBOpen_Failed);
				return;
			}
			// The fill-level timer is stopped while rows are deleted, then restarted after DBPack
			// with a 100 ms interval so the level is checked again soon.
			timer_dbCheckFillLevel.Stop();
			Global.WaitCursor = true;
			try
			{
				var dateTime = new DateTime(2000, 1, 1);
				// The marker date is turned into SQL text in the current culture's format.
				string text = dateTime.ToString();
				projekt.Datenbank.Execute("delete from T_LogMessdaten", out _, -1);
				projekt.Datenbank.Execute("update T_Modul set ReadOutDate = '" + text + "', TTRFtpARCHPollDoneDate = '" + text + "', LastValueAddChannelID = 0", out _, -1);
				projekt.Datenbank.Execute("update T_Standorte set PollDoneDate = '" + text + "', TTRFtpPollDoneDate = '" + text + "'", out _, -1);
				projekt.Datenbank.Execute("update T_Messkanal set DateDatenreduziert = '" + text + "', Zeitstempel = '" + text + "', Wert = " + int.MinValue, out _, -1);
				foreach (Class_Standort node in projekt.Nodes)
				{
					foreach (Class_Modul node2 in node.Nodes)
					{
						foreach (Class_Messkanal node3 in node2.Nodes)
						{
							node3.DateDatenreduziert = dateTime;
							node3.Zeitstempel = dateTime;
							node3.Wert = int.MinValue;
							if (node3.GetType() == typeof(Class_VirtuellerMesskanal))
							{
								((Class_VirtuellerMesskanal)node3).CalculatedTime = DateTime.MinValue;
							}
						}
						node2.SetReadOutDate(dateTime);
						// The LastValueAddChannelID reset applies only to nodes whose serial
						// identifies a data module, and those nodes are cast to Class_TCheckModul.
						if (Class_TCheckModul.IsSeriennumerFromDataModul(node2.Seriennummer))
						{
							((Class_TCheckModul)node2).LastValueAddChannelID = 0L;
						}
					}
					node.TTR.FtpPollDoneDate = dateTime;
				}
				// Pending LVR polls of this project's sites are rewound to the same marker and marked dirty.
				foreach (var abfragListe in Global.lvr.AbfrageListe)
				{
					// Only queue entries whose site belongs to this project are rewound; the
					// others are left as they are.
					if (abfragListe.standort.Projekt != projekt)
					{
						continue;
					}
					abfragListe.standort.LVRPollDoneDate = dateTime;
					abfragListe.dirtyDone = true;
				}
			}
			catch (Exception ex)
			{
				Global.Debug(ex, Global.DebugRegion.None);
				MessageBox.Show(language.Form_LogIt_Projektmesswerte_löschen_DBfehler.Replace("<exception>", ex.Message));
				return;
			}
			finally
			{
				Global.WaitCursor = false;
			}
			DBPack(projekt, true);
			timer_dbCheckFillLevel.Interval = 100;
			timer_dbCheckFillLevel.Start();
			Global.WaitCursor = false;
			MessageBox.Show(language.Form_LogIt_Messdaten_Loeschen_OK);
		}

		/// <summary>
		/// Asks for a password of up to 50 characters and deletes the site archive only if it
		/// equals the registry option "Password"; Cancel ends the handler without a message.
		/// </summary>
		private void StandortArchivlöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string passwort = "";
			if (!(treeView_Main.SelectedNode is Class_Standort))
			{
				return;
			}
			var standort = (Class_Standort)treeView_Main.SelectedNode;
			if (InputBox.ShowPassword(language.Form_LogIt_Archiv_löschen, language.Form_LogIt_Archiv_löschen_warnung.Replace("<fullpath>", standort.FullSlashName), ref passwort, 50, null) != DialogResult.OK)
			{
				return;
			}
			if (passwort != Global.RegistryGetOption("Password"))
			{
				MessageBox.Show(language.Form_LogIt_Archiv_löschen_abgelehnt, language.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				standort.DeleteArchiv();
			}
		}

		/// <summary>
		/// Same password gate as for sites, but after the deletion the screen is redrawn and the
		/// module's grid row is refreshed.
		/// </summary>
		private void ModulArchivLöschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string passwort = "";
			if (!(treeView_Main.SelectedNode is Class_Modul))
			{
				return;
			}
			var modul = (Class_Modul)treeView_Main.SelectedNode;
			if (InputBox.ShowPassword(language.Form_LogIt_Archiv_löschen, language.Form_LogIt_Archiv_löschen_warnung.Replace("<fullpath>", modul.FullSlashName), ref passwort, 50, null) != DialogResult.OK)
			{
				return;
			}
			if (passwort != Global.RegistryGetOption("Password"))
			{
				MessageBox.Show(language.Form_LogIt_Archiv_löschen_abgelehnt, language.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			modul.DeleteArchiv();
			RenewVisibleScreen(500, forceGraphRedraw: false);
			Global.WaitCursor = false;
			UpdateÜbersicht(modul, sort: true);
		}
	}
}
