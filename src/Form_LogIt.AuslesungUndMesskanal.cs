/*
 * Handles menu and toolbar actions of the main form for the node chosen in treeView_Main:
 * measurement channels, sites, and the automatic readout of the two receiver kinds named TTR and
 * LVR. Nearly every handler first checks the type of treeView_Main.SelectedNode, returns silently
 * when it does not match, and otherwise casts the node and works on that object. LVR settings are
 * read from the site's T_Standorte row, opened through DB.RsOpen by the site ID, and shown in
 * Form_FtpPollConfiguration. The confirmed values then go back to the site object, to Global.lvr
 * and to the row. DoKonfigurationAuslesen reads a receiver's tables and creates missing projects,
 * sites and modules from them, then stores the receiver settings on each site it touched.
 */
using ADODB;
using System;
using LocaleMelvador = Seldarel.AlnoNex;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.Office.Interop.Excel;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : System.Windows.Forms.Form
    {
		/// <summary>
		/// Deletes the logged data of the selected channel after a password prompt. The entered
		/// text must equal the "Password" value from Global.RegistryGetOption; otherwise a message
		/// is shown and nothing is deleted.
		/// </summary>
		private void MesskanalArchivLöschenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			String uhePw = "";

			// The empty then-branch followed by else return is a type guard: only a
			// Class_Messkanal node continues, and any other node ends the handler.
			if (treeView_Main.SelectedNode is Class_Messkanal)
			{
			}
			else
			{
				return;
			}
			Class_Messkanal messkanal;
			messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			// The prompt text has "<fullpath>" replaced by the channel's slash path. Any dialog
			// result other than OK ends the handler before the password is compared.
			if (InputBox.ShowPassword(LocaleMelvador.language.Form_LogIt_Archiv_löschen, LocaleMelvador.language.Form_LogIt_Archiv_löschen_warnung.Replace("<fullpath>", messkanal.FullSlashName), ref uhePw, 50, null) != DialogResult.OK)
			{ 	return; 	}
			if (uhePw != Global.RegistryGetOption("Password", null))
			{
				System.Windows.Forms.MessageBox.Show(LocaleMelvador.language.Form_LogIt_Archiv_löschen_abgelehnt, LocaleMelvador.language.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// After the deletion the visible screen is renewed and the wait cursor cleared, and
			// then the overview of the channel's module is rebuilt.
			messkanal.DeleteLogMessdaten();
			RenewVisibleScreen(500, true);
			Global.WaitCursor = false;
			UpdateÜbersicht(messkanal.Modul);
		}

		/// <summary>
		/// Runs when a site's CSV export is due and may be called from another thread. When the
		/// tree view needs marshaling, the same handler is queued with BeginInvoke on the UI thread
		/// and this call returns; a failure to queue is only logged through Global.Debug.
		/// </summary>
		public void Stn_ExportCsvEvent(object sender, Class_Standort.ExportCsv_EventArgs e)
		{
			if (treeView_Main.InvokeRequired)
			{
				try { treeView_Main.BeginInvoke(new stn_ExportCsvEvent_delgate(Stn_ExportCsvEvent), new object[] { sender, e }); }
				catch (Exception ex) { Global.Debug(this.Name + "::stn_ExportCsvEvent: " + ex.Message); }
				return;
			}

			Class_Standort standort = e.Standort;
			String fileNamebase;
			// The done time is read once before the export, so the file name and the later restore
			// both use the same value.
			DateTime CsvDataExportDoneDateTime = standort.CsvDataExportDoneDateTime;

			// The file name is the export path, a backslash, the project name, an underscore, the
			// site text, an underscore, and the done time written as year_month_day_hour_minute;
			// ".csv" is appended when exporting.
			fileNamebase = e.Standort.CsvDataExportPath + "\\";
			fileNamebase += e.Standort.Projekt.Bezeichnung + "_" + e.Standort.Text +
				"_" + CsvDataExportDoneDateTime.ToString("yyyy_MM_dd_HH_mm");

			DoExportieren(e.Standort, fileNamebase + ".csv");
			standort.CsvDataExportDoneDateTime = CsvDataExportDoneDateTime;  // Restore CsvDataExportDoneDateTime back, as Save may have changed the value (e.g. when Standort was fetched from standortList!) 
		}

		/// <summary>
		/// Adds a new temperature channel to a TCHECKMODUL module, using the first free tcc slot
		/// and a unique name that the user may edit.
		/// </summary>
		private void MesskanalanlegenToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Modul)
			{
			}
			else
			{
				return;
			}
			Class_Modul m;
			m = (Class_Modul)treeView_Main.SelectedNode;
			if (m.Modultyp != Class_Modul.MODULTYP.TCHECKMODUL)
			{ return; }
			// The search starts at tcc00 and steps through the enum while the slot already has a
			// real channel, stopping at an offset of 99 from tcc00. If that last slot is also
			// taken, the check below shows the maximum-reached message and nothing is added.
			Class_TTP.TTX_DATA tcc = Class_TTP.TTX_DATA.tcc00;
			while ((m.GetRealenMesskanal(tcc) != null) && (tcc - Class_TTP.TTX_DATA.tcc00 < 99))
			{ tcc = (Class_TTP.TTX_DATA)((int)tcc + 1); }
			if (m.GetRealenMesskanal(tcc) != null)
			{
				System.Windows.Forms.MessageBox.Show(this,
				   LocaleMelvador.language.Max_TCC_Messkanal_text,
				   LocaleMelvador.language.Max_TCC_Messkanal_caption,
				  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The default name is the enum name of the free slot. If that name is taken, suffixes
			// _0, _1 and so on are tried: when name N and N_0 both exist, the loop yields N_1.
			String kBez;
			kBez = tcc.ToString();
			Int32 Zähler;
			for (Zähler = 0; m.GetMesskanal(kBez) != null; Zähler += 1)
			{
				kBez = tcc.ToString() + "_" + Zähler.ToString();
			}
			// Repeats until the user enters a name not yet used in the module. Cancel in the input
			// box ends the handler. A taken name shows a Retry/Cancel warning, where Retry reopens
			// the input with the same text and Cancel ends the handler.
			while (true)
			{
				if (InputBox.Show(LocaleMelvador.language.Bezeichnung, LocaleMelvador.language.TCC_Messkanal_Bezeichnung, ref kBez, 32, Global.NameExclusionList) == System.Windows.Forms.DialogResult.Cancel)
				{ return; }
				if (m.GetMesskanal(kBez) != null)
				{
					if (System.Windows.Forms.MessageBox.Show(LocaleMelvador.language.TCC_Messkanalbezeichnung_vergeben_text.Replace("<bezeichnung>", kBez),
						LocaleMelvador.language.TCC_Messkanalbezeichnung_vergeben_caption,
						MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Cancel)
					{
						continue;
					}
					return;
				}
				break;
			}

			// The channel is created as TEMPERATUR in GradCelsius, with -1 for the two trailing
			// arguments, then added to the module's list and saved.
			Class_RealerMesskanal mk = new Class_RealerMesskanal(m, kBez, tcc, Class_Messkanal.KANALTYP.TEMPERATUR, Class_Messkanal.EINHEIT.GradCelsius, -1, -1);
			m.Messkanäle.Add(mk); // es muss noch die Datenbank aktualisiert werden
			mk.Save();
		}

		/// <summary>
		/// Forwards to GrenzwerteToolStripMenuItem_Click with the same sender and arguments.
		/// </summary>
		private void GrenzwerteEingebenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			GrenzwerteToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Builds the TTR target. An empty IP text together with a COM port index above 0 gives the
		/// selected port item followed by a colon. In every other case the IP text is returned as
		/// it is, even when empty, so index 0 never yields a port.
		/// </summary>
		private String GetTTR_URL_From_automatischeTTRAuslesungToolStripMenuItem()
		{
			if ((toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text == "") && (toolStripComboBox_automatischeTTRAuslesungCOMPort.SelectedIndex > 0))
			{
				return ((string)toolStripComboBox_automatischeTTRAuslesungCOMPort.SelectedItem) + ":";
			}
			else
			{
				return toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text;
			}
		}

		private String GetLVR_URL_From_automatischeLVRAuslesungToolStripMenuItem()
		{
			return toolStripTextBox_automatischeLVRAuslesungIpAdresse.Text;
		}

		/// <summary>
		/// Typing an IP disables the serial settings (COM port, baud rate, Modbus address), and
		/// clearing the IP enables them again; the IP box itself stays enabled either way.
		/// </summary>
		private void ToolStripTextBox_automatischeTTRAuslesungIpAdresse_TextChanged(System.Object sender, System.EventArgs e)
		{
			toolStripComboBox_automatischeTTRAuslesungCOMPort.Enabled = toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text == "";
			toolStripComboBox_automatischeTTRAuslesungBaudrate.Enabled = toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text == "";
			toolStripComboBox_automatischeTTRAuslesungModbusadresse.Enabled = toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text == "";
			toolStripTextBox_automatischeTTRAuslesungIpAdresse.Enabled = true;
			// Unless prevent_SetTTRLogdatenEchtzeitabfrageToolStripMenuItemChecked is set, the
			// real-time query item is checked exactly when an IP is present.
			if (!prevent_SetTTRLogdatenEchtzeitabfrageToolStripMenuItemChecked)
			{
				TTRLogdatenEchtzeitabfrageToolStripMenuItem.Checked = toolStripTextBox_automatischeTTRAuslesungIpAdresse.Text != "";
			}
		}

		/// <summary>
		/// Choosing a COM port enables all serial settings; the IP box stays enabled only while
		/// index 0 is selected.
		/// </summary>
		private void ToolStripComboBox_automatischeTTRAuslesungCOMPort_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			toolStripComboBox_automatischeTTRAuslesungCOMPort.Enabled = true;
			toolStripComboBox_automatischeTTRAuslesungBaudrate.Enabled = true;
			toolStripComboBox_automatischeTTRAuslesungModbusadresse.Enabled = true;
			toolStripTextBox_automatischeTTRAuslesungIpAdresse.Enabled = toolStripComboBox_automatischeTTRAuslesungCOMPort.SelectedIndex == 0;
		}

		/// <summary>
		/// Applies the baud rate in the combo box to the selected site's TTR object. Text that does
		/// not parse as an integer is ignored. The exact GetType comparison lets only
		/// Class_Standort itself through, not a derived type.
		/// </summary>
		private void ToolStripComboBox_automatischeTTRAuslesungBaudrate_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{ return; }
			Class_Standort standortNode;
			standortNode = (Class_Standort)treeView_Main.SelectedNode;
			Int32 baud;
			if ((Int32.TryParse(toolStripComboBox_automatischeTTRAuslesungBaudrate.Text, out baud)))
			{
				standortNode.TTR.BaudRate = baud;
			}
		}

		private void ToolStripComboBox_automatischeTTRAuslesungModbusadresse_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{ return; }
			Class_Standort standortNode;
			standortNode = (Class_Standort)treeView_Main.SelectedNode;
			// The Modbus address is the combo index plus one, so index 0 maps to address 1. It is
			// assigned and saved under "TTRComModbusAdresse" only when it differs from the current
			// address.
			if (standortNode.TTR.modbus.ModbusAddress != (byte)(toolStripComboBox_automatischeTTRAuslesungModbusadresse.SelectedIndex + 1))
			{
				standortNode.TTR.modbus.ModbusAddress = (byte)(toolStripComboBox_automatischeTTRAuslesungModbusadresse.SelectedIndex + 1);
				((Class_Standort)treeView_Main.SelectedNode).Save("TTRComModbusAdresse",
				((Class_Standort)treeView_Main.SelectedNode).TTR.modbus.ModbusAddress);
			}
		}

		/// <summary>
		/// Resets the LVR poll date of the selected site through Global.lvr and runs the normal LVR
		/// readout only when that reset returns true.
		/// </summary>
		private void InitialauslesungToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Standort)
			{
			}
			else
			{
				return;
			}
			if (Global.lvr.ResetPollDate((Class_Standort)treeView_Main.SelectedNode) == true)
			{
				LvrWerteAuslesenToolStripMenuItem_Click(sender, e);
			}
		}

		/// <summary>
		/// Polls the selected site's LVR by FTP. When the site has no receiver URL yet, the
		/// configuration dialog is shown first and its values are stored; otherwise the row is
		/// closed and the poll starts at once.
		/// </summary>
		private void LvrWerteAuslesenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Standort)
			{
			}
			else
			{
				return;
			}
			Class_Standort Standort;
			Standort = (Class_Standort)treeView_Main.SelectedNode;
			Recordset rst = new Recordset();
			Form_FtpPollConfiguration dialog = new Form_FtpPollConfiguration();
			// The site's T_Standorte row supplies ConfigPort and LvrMaschinenTyp and later
			// receives FtpPort and Pollzyklus.
			DB.RsOpen(Standort.Datenbank, rst, "T_Standorte where ID = " + Standort.ID.ToString());
			if (Standort.Receiver.DeltaUrl == "")
			{
				// Es ist derzeit keine IP Addresse verknüpft: Fenster bietet das Anfordern einer neuen IP Adresse an
				dialog.LVRsetScreen(Standort.Receiver.DeltaUrl, Standort.FtpPort, 
					Standort.LVRPollzyklus, Standort.FtpUser, Standort.FtpPassword, Standort.LVRPollDoneDate, Standort.LVRMaschinenTyp,
					Standort.Receiver.CsvExportFolder, Standort.Receiver.ModuleAutoDefine, Standort.Receiver.DeleteArchFiles, Standort.Receiver.AutoReduce);
				// Cancel closes the recordset and ends the handler without polling.
				if (dialog.ShowDialog() == DialogResult.Cancel)
				{ rst.Close(); return; }
				// ConfigPort defaults to 5050 and the machine type to Delta2000. Each is taken
				// from the row only when the field holds an Int32 or a String, respectively; any
				// other field type keeps the default.
				System.UInt16 cPort = 5050;
				if (rst.Fields["ConfigPort"].Value.GetType() == typeof(System.Int32))
				{ cPort = (UInt16)(int)rst.Fields["ConfigPort"].Value; }
				Class_LVR.MaschinenTypen MTyp;
				MTyp = Class_LVR.MaschinenTypen.Delta2000;
				if (rst.Fields["LvrMaschinenTyp"].Value.GetType() == typeof(String))
				{ MTyp = Class_LVR.String2Maschinentyp((string)rst.Fields["LvrMaschinenTyp"].Value); }
				// The dialog values go to the site object and to Global.lvr.AddOrUpdate. The
				// machine type passed there is the one read from the row, not one chosen in this
				// dialog.
				Standort.Receiver.DeltaUrl = dialog.IP;
				Standort.FtpPort = dialog.Port;
				Global.lvr.AddOrUpdate(Standort, dialog.Pollzyklus, dialog.UserName, dialog.Password, cPort, MTyp, dialog.ExportFolder,
					dialog.ModuleAutoDefine);
				Standort.Receiver.CsvExportFolder = dialog.ExportFolder;
				Standort.LVRPollzyklus = dialog.Pollzyklus;
				Standort.FtpUser = dialog.UserName;
				Standort.FtpPassword = dialog.Password;
				Standort.Receiver.ModuleAutoDefine = dialog.ModuleAutoDefine;
				if (dialog.AuslesedatumChanged)
				{ Standort.SetAuslesedatum(dialog.Auslesedatum); }
				// Only FtpPort and Pollzyklus are written back to the row; the remaining values
				// are kept on the site object.
				rst.Update(new object[] {"FtpPort", "Pollzyklus"},
					new object[] {dialog.Port, dialog.Pollzyklus});
				rst.Close();
			}
			else
			{
				rst.Close();
			}
			// The wait cursor is shown around the DoFtpPoll call and cleared afterwards.
			Global.WaitCursor = true;
			Global.lvr.DoFtpPoll(Standort);
			Global.WaitCursor = false;
		}

		/// <summary>
		/// Deletes the LVR CSV log of the selected site only when Global.CheckPassword passes. The
		/// prompt has "&lt;standort&gt;" replaced by the site's backslash path, and true is passed
		/// as DeleteCsvLog's second argument.
		/// </summary>
		private void LvrLogdatenLöschenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Standort)
			{ }
			else return;
			Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;
			if (!Global.CheckPassword(LocaleMelvador.language.Form_LogIt_LVR_CsvLogDelete, 
				LocaleMelvador.language.Form_LogIt_LVR_CsvLogDeletePassword.Replace("<standort>", standort.FullBackslashName),
				LocaleMelvador.language.Form_LogIt_Logdatenspeicher_löschen_abgelehnt))
			{ return; }
			Global.lvr.DeleteCsvLog(standort, true);
		}

		/// <summary>
		/// Copies the check state of the test-mail item to the selected site's MakeTestMails.
		/// </summary>
		private void ErzeugeTestMailsToolStripMenuItem_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Standort)
			{ }
			else return;
			((Class_Standort)treeView_Main.SelectedNode).MakeTestMails = erzeugeTestMailsToolStripMenuItem.Checked;
		}

		/// <summary>
		/// Opens the poll dialog prefilled from the site for TTR and copies the confirmed values to
		/// the site. Only the poll cycle is saved explicitly, under "TTRFtpPollzyklus". The FTP
		/// poll is started only when the site's project is active.
		/// </summary>
		private void AutomatischeAuslesungTTRToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}
			Class_Standort Standort;
			Standort = (Class_Standort)treeView_Main.SelectedNode;
			Form_FtpPollConfiguration dialog = new Form_FtpPollConfiguration();
			dialog.TTRsetScreen(Standort);
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
			Standort.Receiver.TTRUrl = dialog.IP;
			Standort.Receiver.ModuleAutoDefine = dialog.ModuleAutoDefine;
			Standort.Receiver.DeleteArchFiles = dialog.DeleteArchFiles;
			Standort.Receiver.AutoReduce = dialog.AutoReduce;
			Standort.TTRFtpPollzyklus = dialog.Pollzyklus;
			Standort.Save("TTRFtpPollzyklus", Standort.TTRFtpPollzyklus);
			Standort.Receiver.CsvExportFolder = dialog.ExportFolder;
			Standort.FtpUser = dialog.UserName;
			Standort.FtpPassword = dialog.Password;
			if (dialog.AuslesedatumChanged)
			{ Standort.SetAuslesedatum(dialog.Auslesedatum); }
			if (Standort.Projekt.Active == true)
			{ Standort.PollTTRFtp(dialog.IP, dialog.Pollzyklus); }
		}

		/// <summary>
		/// Edits the LVR poll settings of the selected site without starting a poll. When the row
		/// fields are not Int32 or String, the FTP port defaults to 21, the poll cycle to 0 and the
		/// machine type to Delta2000. If the row cannot be opened, the handler ends at once.
		/// </summary>
		private void AutomatischeAuslesungLVRToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{
				return;
			}
			Class_Standort Standort;
			Standort = (Class_Standort)treeView_Main.SelectedNode;
			Recordset rst = new Recordset();
			Form_FtpPollConfiguration dialog = new Form_FtpPollConfiguration();
			if ((DB.RsOpen(Standort.Datenbank, rst, "T_Standorte where ID = " + Standort.ID.ToString())) == false)
			{ return; }
			UInt16 uFtpPort = 21;
			if (rst.Fields["FtpPort"].Value.GetType() == typeof(System.Int32))
			{ uFtpPort = (UInt16)(int)rst.Fields["FtpPort"].Value; }
			UInt32 uPollzyklus = 0;
			if (rst.Fields["Pollzyklus"].Value.GetType() == typeof(System.Int32))
			{ uPollzyklus = (UInt32)(int)rst.Fields["Pollzyklus"].Value; }
			Class_LVR.MaschinenTypen MTyp;
			MTyp = Class_LVR.MaschinenTypen.Delta2000;
			if (rst.Fields["LvrMaschinenTyp"].Value.GetType() == typeof(String))
			{ MTyp = Class_LVR.String2Maschinentyp((string)rst.Fields["LvrMaschinenTyp"].Value); }
			dialog.LVRsetScreen(Standort.Receiver.DeltaUrl, uFtpPort, uPollzyklus, Standort.FtpUser, Standort.FtpPassword,
				Standort.LVRPollDoneDate, MTyp, Standort.Receiver.CsvExportFolder,
				Standort.Receiver.ModuleAutoDefine, Standort.Receiver.DeleteArchFiles, Standort.Receiver.AutoReduce);
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				rst.Close();
				return;
			}
			// ConfigPort is read after the dialog, with 5050 as its default, and passed to
			// Global.lvr.AddOrUpdate along with the machine type chosen in the dialog.
			System.UInt16 cPort = 5050;
			if (rst.Fields["ConfigPort"].Value.GetType() == typeof(System.Int32))
			{ cPort = (UInt16)(int)rst.Fields["ConfigPort"].Value; }

			Standort.Receiver.DeltaUrl = dialog.IP;
			Standort.FtpPort = dialog.Port;
			Global.lvr.AddOrUpdate(Standort, dialog.Pollzyklus, dialog.UserName, dialog.Password, cPort, dialog.Maschinentyp, dialog.ExportFolder, 
				dialog.ModuleAutoDefine);
			Standort.Receiver.ModuleAutoDefine = dialog.ModuleAutoDefine;
			Standort.Receiver.CsvExportFolder = dialog.ExportFolder;
			Standort.LVRPollzyklus = dialog.Pollzyklus;
			Standort.FtpUser = dialog.UserName;
			Standort.FtpPassword = dialog.Password;
			Standort.LVRMaschinenTyp = dialog.Maschinentyp;
			// Unlike the readout handler, this also writes the machine type into LvrMaschinenTyp
			// as its enum name text.
			rst.Update(new object[] { "FtpPort", "Pollzyklus", "LvrMaschinenTyp" } ,
				new object[] { dialog.Port, dialog.Pollzyklus, dialog.Maschinentyp.ToString() });
			rst.Close();
			// The readout date is set after the row is closed, and only when the dialog reports it
			// as changed.
			if (dialog.AuslesedatumChanged)
			{ Standort.SetAuslesedatum(dialog.Auslesedatum); }
		}

		private void MailboxabfrageToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{ return; }
			Class_Standort standortNode;
			standortNode = (Class_Standort)treeView_Main.SelectedNode;
			// Hands the selected site to its own LVR mailbox settings routine.
			standortNode.DoLvrMailboxEinstellungen();
		}

		private void LVRkonfigurierenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{ return; }
			Class_Standort standortNode;
			standortNode = (Class_Standort)treeView_Main.SelectedNode;
			// Cancel or No ends the handler here. Any other result starts the transfer, with true
			// passed only for Yes.
			DialogResult result = standortNode.DoLvrConfiguration();
			if (result == DialogResult.Cancel || result == DialogResult.No)
			{ return; }
			standortNode.DoLvrÜbertragung(result == DialogResult.Yes);
		}

		private void KonfigurationAuslesenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
			{ return; }
			DoKonfigurationAuslesen((Class_Standort)treeView_Main.SelectedNode);
		}

		/// <summary>
		/// Reads an LVR receiver's configuration and builds the tree from it. With a site given,
		/// that site's receiver URL, FTP user, password and ConfigPort are the start values;
		/// without one, the fixed defaults and port 5050 are used. The method returns early when
		/// the site's row cannot be opened or the record count is not exactly one.
		/// </summary>
		private void DoKonfigurationAuslesen(Class_Standort standortNode = null)
		{
			String uIP = "";
			String uLog = "seldarel";
			String uPw = "admin";
			System.Int32 ulPort = 5050;
			if (standortNode != null)
			{
				ADODB.Recordset rst = new ADODB.Recordset();
				if (DB.RsOpen(standortNode.Datenbank, rst, "T_Standorte where ID = " + standortNode.ID.ToString()) == false)
				{ return; }
				if (rst.RecordCount != 1)
				{ return; }
				uIP = standortNode.Receiver.DeltaUrl;
				uLog = standortNode.FtpUser;
				uPw = standortNode.FtpPassword;
				if (rst.Fields["ConfigPort"].Value.GetType() == typeof(System.Int32))
				{ ulPort = (int)rst.Fields["ConfigPort"].Value; }
			}
			// The user may change address, login and password. With a site given, the entered
			// values are stored on it before anything is read.
			if (Form_ReadDelta.Show(this, ref uIP, ref uLog, ref uPw) == DialogResult.Cancel)
			{ return; }
			if (standortNode != null)
			{
				standortNode.Receiver.DeltaUrl = uIP;
				standortNode.FtpUser = uLog;
				standortNode.FtpPassword = uPw;
			}
			String[][] Zeilen;
			// Global.lvr.ShowConfig delivers the module rows in Zeilen, and Cancel there stops
			// before any table is read. The five tables read next feed the repeater, node and site
			// helpers below.
			if (Global.lvr.ShowConfig(uIP, (UInt16)ulPort, out Zeilen) == DialogResult.Cancel)
			{ return; }
			String[][] GS_Tabelle = Class_LVR.ReadGS_Channel(uIP, (UInt16)ulPort);
			String[][] GW_Tabelle = Class_LVR.ReadGW(uIP, (UInt16)ulPort);
			String[][] Sub_Tabelle = Class_LVR.ReadSubSys(uIP, (UInt16)ulPort);
			String[][] GSR_Tabelle = Class_LVR.ReadGS_Repeater(uIP, (UInt16)ulPort);
			String[][] IP_Tabelle = Class_LVR.ReadIP(uIP, (UInt16)ulPort);
			List<Class_Standort> AktualisierungListe = new List<Class_Standort>();
			// In each row, column 0 holds the module ID and column 3 the repeater ID. A row is
			// skipped when it has no project name, when its project still cannot be found after
			// DoProjektNeu, or when its repeater ID does not parse.
			foreach (String[] Zeile in Zeilen)
			{   // Projektknoten anzeigen falls es ihn nicht gibt
				String Projekt, GSR_Standort, Db;
				Class_LVR.SplitModulPath(Zeile, out Projekt, out GSR_Standort, out Db);   // Projekt enthält das GSR Feld, Standort den GSR Namen,

				if (Projekt != "")
				{
					if (!treeView_Main.Nodes.ContainsKey(Projekt))
					{
						DoProjektNeu(Projekt);
					}
					if (treeView_Main.Nodes.ContainsKey(Projekt))
					{
						// The selected project node is passed to StandortNeu as the parent. After
						// a successful call, the selected node is read back as the site.
						treeView_Main.SelectedNode = treeView_Main.Nodes[Projekt];
						treeView_Main.SelectedNode.ExpandAll();
						uint repeaterId;
						if (uint.TryParse(Zeile[3], out repeaterId))
						{
							uint rep_minus, rep_plus;
							int repTLSFormat;
							Class_LVR.GetRepeaterInfo(repeaterId, Sub_Tabelle, GSR_Tabelle, out rep_minus, out rep_plus, out repTLSFormat);
							ushort repeaterPort, repeaterConfigPort;
							Class_LVR.GetRepeaterConfig(IP_Tabelle, out repeaterPort, out repeaterConfigPort);
							// Each site for which StandortNeu reports success is added to
							// AktualisierungListe once, so a site named by several rows is updated
							// only once at the end.
							if (Class_Standort.StandortNeu(this, (Class_Projekt)treeView_Main.SelectedNode,
								ref GSR_Standort, false, true, rep_plus, rep_minus, "", uIP, repTLSFormat, repeaterPort, repeaterConfigPort: repeaterConfigPort))
							{
								Class_Standort stn;
								stn = treeView_Main.SelectedNode as Class_Standort;
								if (stn != null)
								{
									if (!AktualisierungListe.Contains(stn))
									{
										AktualisierungListe.Add(stn);
									}
								}
								String moduleIDstr;
								// A module is created through DoModulNeu only when column 0 parses
								// as an unsigned number. It is then configured from the GS and GW
								// tables, and UpdateÜbersicht stores its overview.
								if ((moduleIDstr = Zeile[0]) != null)
								{
									uint moduleID;
									if (UInt32.TryParse(moduleIDstr, out moduleID))
									{
										Class_Modul modul;
										modul = DoModulNeu(Db, moduleID, false, true);
										if (modul != null)
										{
											Class_LVR.ConfigNode(GS_Tabelle, GW_Tabelle, Zeile, modul);
											modul.ExpandAll();
											UpdateÜbersicht(modul);    // sichert auch Config-Daten zum Modul ab
										}
									}
								}
							}
						}
					}
				}
			}
			// Maps each project to the ID text of the first collected site of that project.
			Dictionary<Class_Projekt, String> setScreenIP = new Dictionary<Class_Projekt, String>();
			// Every collected site gets receiver type DELTA and the entered login, reads its
			// attributes back from the GW table and is saved. For example, if a project's first
			// site has ID 7, each later site of that project gets the URL "<assigned>7".
			foreach (Class_Standort beAktualisierenderStandort in AktualisierungListe)
			{
				beAktualisierenderStandort.ReceiverTyp = Class_Standort.ReceiverType.DELTA;
				beAktualisierenderStandort.FtpUser = uLog;
				beAktualisierenderStandort.FtpPassword = uPw;
				// Only the first site of each project keeps the real receiver address. Every later
				// site of that project gets "<assigned>" followed by the first site's ID, which marks
				// that it shares that receiver (resolved inside its own project).
				if (!setScreenIP.ContainsKey(beAktualisierenderStandort.Projekt))
				{ beAktualisierenderStandort.Receiver.DeltaUrl = uIP;
					beAktualisierenderStandort.ReadBackStandortAttributsFromLVR(GW_Tabelle);
					setScreenIP[beAktualisierenderStandort.Projekt] = beAktualisierenderStandort.ID.ToString();
				}
				else
				{
					beAktualisierenderStandort.ReadBackStandortAttributsFromLVR(GW_Tabelle);
					beAktualisierenderStandort.Receiver.DeltaUrl = "<assigned>" + setScreenIP[beAktualisierenderStandort.Projekt];
				}
				beAktualisierenderStandort.Save();
			}
		}

		private void MesskanalAktivToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Messkanal)
			{
			}
			else
			{
				return;
			}
			Class_Messkanal messkanal;
			messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			// Each click switches the channel's active state to the opposite value.
			// Any further effect depends on what the Aktiv setter does.
			messkanal.Aktiv = !messkanal.Aktiv;
		}

		/// <summary>
		/// Prepares the channel context menu. With no channel selected the menu is closed, and for
		/// a channel in an archived project the opening is cancelled; otherwise items are shown or
		/// hidden by the channel's kind.
		/// </summary>
		private void ContextMenuStrip_Messkanal_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Messkanal)
			{
			}
			else
			{
				contextMenuStrip_Messkanal.Close();
				return;
			}
			Class_Messkanal messkanal;
			messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			if (messkanal.Modul.Standort.Projekt.IsArchiv == true)
			{
				e.Cancel = true;
				return;
			}
			aktivToolStripMenuItem.Checked = messkanal.Aktiv;
			// Counter setup is offered for counters except BETRIEBSSTUNDENZAEHLER, analog setup
			// only for ANALOGWERT, and creating a virtual channel only from a real ZÄHLER or
			// TEMPERATUR channel.
			ZaehlerParametrierenToolStripMenuItem.Visible = messkanal.IsCounter && (messkanal.Kanaltyp != Class_Messkanal.KANALTYP.BETRIEBSSTUNDENZAEHLER);
			analogeingangParametrierenToolStripMenuItem.Visible = messkanal.Kanaltyp == Class_Messkanal.KANALTYP.ANALOGWERT;
			virtuellenKanalAnlegenToolStripMenuItem.Visible = messkanal.IsRealerMesskanal() && ((messkanal.Kanaltyp == Class_Messkanal.KANALTYP.ZÄHLER) || (messkanal.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR));
			// Editing and deleting are offered only for non-real channels whose module is not a
			// TCHECKMODUL.
			var virtuelleMessungMöglich = (!messkanal.IsRealerMesskanal()) && (!(messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL));
			virtuellenKanalEditierenToolStripMenuItem.Visible = virtuelleMessungMöglich;
			MesskanalLoeschenToolStripMenuItem.Visible = virtuelleMessungMöglich;
			// Paste appears when the clipboard holds a channel other than this one. The cast to
			// Class_VirtuellerMesskanal for the copy item is evaluated only when
			// virtuelleMessungMöglich is true, because && stops at the first false operand.
			virtuelleParameterEinfügenToolStripMenuItem.Visible = ((Class_VirtuellerMesskanal.Zwischenablage != null) && (Class_VirtuellerMesskanal.Zwischenablage != messkanal));
			virtuelleParameterKopierenToolStripMenuItem.Visible = (virtuelleMessungMöglich && (((Class_VirtuellerMesskanal)messkanal).Wertebildung == Class_VirtuellerMesskanal.WERTEBILDUNG.Tiefpass));
			MesskanalZeitplanZuordnenToolStripMenuItem.Visible = messkanal.IsRealerMesskanal();

			CloseAdminRights();
		}

		private void MesskanalZeitplanZuordnenToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Messkanal)
			{
			}
			else
			{
				return;
			}
			Class_Messkanal messkanal;
			messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			// Fills the schedule submenu from the project of the channel's site and passes the
			// channel's avoidWeekTimeTable.
			SetZeitplanZuordnenToolStripMenuItem(messkanal.Modul.Standort.Projekt, MesskanalZeitplanZuordnenToolStripMenuItem, messkanal.avoidWeekTimeTable);
		}

		private void MesskanalLoeschenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (treeView_Main.SelectedNode is Class_Messkanal)
			{
			}
			else
			{
				return;
			}
			Class_Messkanal messkanal;
			messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			// Deletes the selected channel after an OK/Cancel confirmation naming its slash path;
			// Cancel keeps the channel.
			if (System.Windows.Forms.MessageBox.Show(LocaleMelvador.language.Form_LogIt_Messkanal_löschen.Replace("<bezeichnung>", messkanal.FullSlashName),
				LocaleMelvador.language.Form_LogIt_löschen_bestätigen,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
			{ return; }
			messkanal.Delete();
		}

	}

}
