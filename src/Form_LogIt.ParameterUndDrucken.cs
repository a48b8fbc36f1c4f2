/*
 * Menu and control handlers of the main LogIt form that edit channel and module parameters, write
 * data to connected devices, download an update installer, and save or print graphs, tables,
 * overviews and messages. Nearly every handler starts from the node selected in treeView_Main and
 * does nothing unless that node has the expected type. Device writes first ask for confirmation
 * through Form_Press_GO and, for wired modules, check the configurator placement, then report the
 * result through Global.TTPSignalState or a message box. The text printouts share printPages,
 * printPageNumber and fontSize: a handler fills printPages, resets the counter, and
 * PrintReceiptPage draws one string per page inside printPreviewDialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Design;

namespace Seldarel.AlnoNex;

public partial class Form_LogIt : Form
{
	/// <summary>
	/// Downloads two update files over FTP into the user's application data folder, the installer
	/// package first and then the setup program. If the user confirms, it starts the setup program
	/// and ends the application.
	/// </summary>
	private void SoftwarePriroRoToolStripMenuItem_Click(object sender, EventArgs e)
	{
		try
		{
			// The download blocks the UI thread, so the wait cursor is shown here and cleared on
			// both exit paths: in the catch block and after the try.
			Global.WaitCursor = true;
			// FileMode.Create overwrites any earlier download with the same name.
			FileStream myFileStream = new FileStream(System.Windows.Forms.Application.UserAppDataPath + "\\LogItSetup.msi", FileMode.Create);
			FtpWebRequest fTP_Request = (FtpWebRequest)WebRequest.Create("ftp://ftp.vendor.example/pub/AlnoNex/LogIt/Update/LogItSetup.msi");
			// "RETR" is the FTP download command, and binary mode passes the bytes through
			// unchanged.
			fTP_Request.Method = "RETR";
			fTP_Request.UseBinary = true;
			fTP_Request.Credentials = new NetworkCredential("anonymous", "update@vendor.example");
			FtpWebResponse fTP_Response = (FtpWebResponse)fTP_Request.GetResponse();
			Stream responseStream = fTP_Response.GetResponseStream();
			int bufferSize = 2048;
			byte[] buffer = new byte[bufferSize];
			// Read returns 0 only at end of stream, so each pass writes exactly bytesRead bytes; a
			// 5000-byte file is written as 2048, 2048 and 904.
			int bytesRead = responseStream.Read(buffer, 0, bufferSize);
			while (bytesRead > 0)
			{
				myFileStream.Write(buffer, 0, bytesRead);
				bytesRead = responseStream.Read(buffer, 0, bufferSize);
			}
			responseStream.Close();
			myFileStream.Close();
			fTP_Response.Close();
			// The second download reuses the buffer and variables and runs only after the first
			// one has finished without an exception.
			myFileStream = new FileStream(System.Windows.Forms.Application.UserAppDataPath + "\\Setup.exe", FileMode.Create);
			fTP_Request = (FtpWebRequest)WebRequest.Create("ftp://ftp.vendor.example/pub/AlnoNex/LogIt/Update/setup.exe");
			fTP_Request.Method = "RETR";
			fTP_Request.UseBinary = true;
			fTP_Request.Credentials = new NetworkCredential("anonymous", "update@vendor.example");
			fTP_Response = (FtpWebResponse)fTP_Request.GetResponse();
			responseStream = fTP_Response.GetResponseStream();
			bytesRead = responseStream.Read(buffer, 0, bufferSize);
			while (bytesRead > 0)
			{
				myFileStream.Write(buffer, 0, bytesRead);
				bytesRead = responseStream.Read(buffer, 0, bufferSize);
			}
			responseStream.Close();
			myFileStream.Close();
			fTP_Response.Close();
		}
		catch (Exception ex)
		{
			// A failure in either download ends here with the message, and no setup is started.
			Global.WaitCursor = false;
			MessageBox.Show(ex.Message, language.Form_LogIt_FTP_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		Global.WaitCursor = false;
		// Only OK starts the setup; Cancel leaves the downloaded files in place.
		if (MessageBox.Show(language.Form_LogIt_update_start, "Update", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.Cancel)
		{
			new Process
			{
				StartInfo = 
				{
					FileName = System.Windows.Forms.Application.UserAppDataPath + "\\Setup.exe"
				}
			}.Start();
			// The application ends right after the setup process is started, without waiting for
			// it.
			Global.EndApplication();
		}
	}

	/// <summary>
	/// Opens Form_GraphScale for the selected channel and, on OK, writes its GraphScale to
	/// T_Messkanal. Depending on the dialog's checkboxes, it then copies the same scale to matching
	/// channels at the same site, to matching channels in the same module group across the project,
	/// and to the master data module.
	/// </summary>
	private void OrdinatenachseParametrierenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (treeView_Main.SelectedNode is Class_Messkanal)
		{
			Class_Messkanal class_Messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			Form_GraphScale form_GraphScale = new Form_GraphScale(class_Messkanal);
			if (form_GraphScale.ShowDialog() != DialogResult.Cancel)
			{
				GraphScale graphScale = class_Messkanal.graphScale;
				// The six columns map one to one onto the GraphScale fields. The baseline is
				// stored as NaN when BaseYLineActive is false, so NaN in the table means no
				// baseline. Every copy below writes the same column list.
				DB.Update(class_Messkanal, "T_Messkanal where ID = " + class_Messkanal.ID, new string[6] { "GraphTextOff", "GraphTextOn", "GraphMin", "GraphMax", "GraphBaseline", "GraphInterval" }, new object[6] { graphScale.TextOff, graphScale.TextOn, graphScale.MinYValue, graphScale.MaxYValue, graphScale.BaseYLineActive ? graphScale.BaseYLine : double.NaN, graphScale.Interval });
				ShowGraphTable(ShowTab.Graph, force: true);
				// Clears any fixed Y zoom size so the chart fits its view to the new axis limits.
				chart_main.ChartAreas[0].AxisY.ScaleView.SizeType = DateTimeIntervalType.Auto;
				chart_main.ChartAreas[0].AxisY.ScaleView.Size = double.NaN;
				if (form_GraphScale.checkBox_doAllChannelInSite.Checked)
				{
					// Site-wide copy: visits every module at the channel's site.
					foreach (Class_Modul node in class_Messkanal.Modul.Standort.Nodes)
					{
						// When ModulTyp is set, the copy goes to other modules of the same type,
						// using the channel GetRealenMesskanal finds for the same Datentyp.
						// Otherwise it goes to every channel with the same Kanaltyp in every
						// module, including the source module, except the source channel itself.
						if (form_GraphScale.ModulTyp)
						{
							// The casts run only when both modules are MIXEDSIGNALMODUL, because
							// node.Modultyp must equal the source type. For that type the
							// Anwendungskonfiguration must also match.
							if (node != class_Messkanal.Modul && node.Modultyp == class_Messkanal.Modul.Modultyp && (node.Modultyp != Class_Modul.MODULTYP.MIXEDSIGNALMODUL || ((Class_Mixedsignalmodul)node).Anwendungskonfiguration == ((Class_Mixedsignalmodul)class_Messkanal.Modul).Anwendungskonfiguration))
							{
								Class_Messkanal realenMesskanal = node.GetRealenMesskanal(class_Messkanal.Datentyp, 0);
								if (realenMesskanal == null)
								{
									Global.Debug(class_Messkanal.Datentyp.ToString() + " not found in " + node.Bezeichnung);
								}
								else
								{
									// Each target is given graphScale.Clone() rather than the
									// source object. The target's row is then written from that
									// assigned value.
									GraphScale graphScale2 = (realenMesskanal.graphScale = graphScale.Clone());
									// The first argument stays the edited channel; only the ID in
									// the where clause selects the target row.
									DB.Update(class_Messkanal, "T_Messkanal where ID = " + realenMesskanal.ID, new string[6] { "GraphTextOff", "GraphTextOn", "GraphMin", "GraphMax", "GraphBaseline", "GraphInterval" }, new object[6] { graphScale2.TextOff, graphScale2.TextOn, graphScale2.MinYValue, graphScale2.MaxYValue, graphScale2.BaseYLineActive ? graphScale2.BaseYLine : double.NaN, graphScale2.Interval });
								}
							}
						}
						else
						{
							foreach (Class_Messkanal node2 in node.Nodes)
							{
								if (node2 != class_Messkanal && node2.Kanaltyp == class_Messkanal.Kanaltyp)
								{
									GraphScale graphScale3 = (node2.graphScale = graphScale.Clone());
									DB.Update(class_Messkanal, "T_Messkanal where ID = " + node2.ID, new string[6] { "GraphTextOff", "GraphTextOn", "GraphMin", "GraphMax", "GraphBaseline", "GraphInterval" }, new object[6] { graphScale3.TextOff, graphScale3.TextOn, graphScale3.MinYValue, graphScale3.MaxYValue, graphScale3.BaseYLineActive ? graphScale3.BaseYLine : double.NaN, graphScale3.Interval });
								}
							}
						}
					}
				}
				// Without the module-group option the method returns here, so the master data step
				// below is also skipped.
				if (!form_GraphScale.checkBox_doAllChannelInModuleGroup.Checked)
				{
					return;
				}
				// Project-wide copy: checks every module of every site and keeps those with the
				// same Modulgruppenbezeichnung. Modules at the own site that pass both filters are
				// written again with the same values.
				foreach (Class_Standort node3 in class_Messkanal.Modul.Standort.Projekt.Nodes)
				{
					foreach (Class_Modul node4 in node3.Nodes)
					{
						// The negated inequality is plain equality of the group names.
						if (!(node4.Modulgruppenbezeichnung != class_Messkanal.Modul.Modulgruppenbezeichnung))
						{
							if (form_GraphScale.ModulTyp)
							{
								if (node4 != class_Messkanal.Modul && node4.Modultyp == class_Messkanal.Modul.Modultyp && (node4.Modultyp != Class_Modul.MODULTYP.MIXEDSIGNALMODUL || ((Class_Mixedsignalmodul)node4).Anwendungskonfiguration == ((Class_Mixedsignalmodul)class_Messkanal.Modul).Anwendungskonfiguration))
								{
									Class_Messkanal realenMesskanal2 = node4.GetRealenMesskanal(class_Messkanal.Datentyp, 0);
									if (realenMesskanal2 == null)
									{
										Global.Debug(class_Messkanal.Datentyp.ToString() + " not found in " + node4.Bezeichnung);
									}
									else
									{
										GraphScale graphScale4 = (realenMesskanal2.graphScale = graphScale.Clone());
										DB.Update(class_Messkanal, "T_Messkanal where ID = " + realenMesskanal2.ID, new string[6] { "GraphTextOff", "GraphTextOn", "GraphMin", "GraphMax", "GraphBaseline", "GraphInterval" }, new object[6] { graphScale4.TextOff, graphScale4.TextOn, graphScale4.MinYValue, graphScale4.MaxYValue, graphScale4.BaseYLineActive ? graphScale4.BaseYLine : double.NaN, graphScale4.Interval });
									}
								}
							}
							else
							{
								foreach (Class_Messkanal node5 in node4.Nodes)
								{
									if (node5 != class_Messkanal && node5.Kanaltyp == class_Messkanal.Kanaltyp)
									{
										GraphScale graphScale5 = (node5.graphScale = graphScale.Clone());
										DB.Update(class_Messkanal, "T_Messkanal where ID = " + node5.ID, new string[6] { "GraphTextOff", "GraphTextOn", "GraphMin", "GraphMax", "GraphBaseline", "GraphInterval" }, new object[6] { graphScale5.TextOff, graphScale5.TextOn, graphScale5.MinYValue, graphScale5.MaxYValue, graphScale5.BaseYLineActive ? graphScale5.BaseYLine : double.NaN, graphScale5.Interval });
									}
								}
							}
						}
					}
				}
				// The master data module is looked up by StammdatenID, and its real channel with
				// the same Datentyp also receives the scale. If either is missing, only a debug
				// line is logged, and the updates already written stay in place.
				Class_Modul class_Modul = class_Messkanal.Modul.Standort.Projekt.Stammdatenmodul(class_Messkanal.Modul.StammdatenID);
				if (class_Modul == null)
				{
					Global.Debug("Set graphscale: Master data not found");
					return;
				}
				Class_Messkanal realenMesskanal3 = class_Modul.GetRealenMesskanal(class_Messkanal.Datentyp, 0);
				if (realenMesskanal3 == null)
				{
					Global.Debug("Set graphscale: Measuring channel of master data not found");
					return;
				}
				GraphScale graphScale6 = (realenMesskanal3.graphScale = graphScale.Clone());
				DB.Update(class_Messkanal, "T_Messkanal where ID = " + realenMesskanal3.ID, new string[6] { "GraphTextOff", "GraphTextOn", "GraphMin", "GraphMax", "GraphBaseline", "GraphInterval" }, new object[6] { graphScale6.TextOff, graphScale6.TextOn, graphScale6.MinYValue, graphScale6.MaxYValue, graphScale6.BaseYLineActive ? graphScale6.BaseYLine : double.NaN, graphScale6.Interval });
			}
		}
	}

	/// <summary>
	/// Edits the analog input of a real channel on an analog module. The dialog is prefilled with
	/// the module's Analogmodus and the channel's scaling, offset and unit.
	/// </summary>
	private void AnalogeingangParametrierenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		// This is an exact type comparison, so a node whose type derives from
		// Class_RealerMesskanal is also ignored.
		if (treeView_Main.SelectedNode.GetType() != typeof(Class_RealerMesskanal))
		{
			return;
		}
		Class_RealerMesskanal class_RealerMesskanal = (Class_RealerMesskanal)treeView_Main.SelectedNode;
		if (class_RealerMesskanal.Modul.Modultyp != Class_Modul.MODULTYP.ANALOGMODUL)
		{
			return;
		}
		Class_Analogmodul class_Analogmodul = (Class_Analogmodul)class_RealerMesskanal.Modul;
		Form_Analogmodulparameter form_Analogmodulparameter = new Form_Analogmodulparameter(class_Analogmodul.Analogmodus, class_RealerMesskanal.Skalierung, class_RealerMesskanal.Offset, class_RealerMesskanal.Einheit);
		if (form_Analogmodulparameter.ShowDialog() == DialogResult.Cancel)
		{
			return;
		}
		Form_Press_GO form_Press_GO = new Form_Press_GO("");
		// Yes writes the mode to the module and signals OK only if SetAnalogmodulmodus returns
		// true. Any other answer signals failure and discards all entries. If the write returns
		// false, no signal is given, but the values below are still stored.
		if (form_Press_GO.ShowDialog() == DialogResult.Yes)
		{
			if (class_Analogmodul.SetAnalogmodulmodus(form_Analogmodulparameter.AnalogModus))
			{
				Global.TTPSignalState(OK: true);
			}
		}
		else
		{
			Global.TTPSignalState(OK: false);
			return;
		}
		// Scaling, offset and unit are set on the channel object and written to its database row.
		// The module's Optionen are then saved and the screen is renewed.
		class_RealerMesskanal.Skalierung = form_Analogmodulparameter.Faktor;
		class_RealerMesskanal.Offset = form_Analogmodulparameter.Offset;
		class_RealerMesskanal.Einheit = form_Analogmodulparameter.Einheit;
		class_RealerMesskanal.UpdateDB(new object[3] { "Skalierung", "Offset", "Einheit" }, new object[3] { form_Analogmodulparameter.Faktor, form_Analogmodulparameter.Offset, form_Analogmodulparameter.Einheit });
		class_Analogmodul.Save(null, "Optionen", class_Analogmodul.Optionen);
		RenewVisibleScreen(1000);
	}

	/// <summary>
	/// Sets the counter value of the selected real channel, using the same exact type check, then
	/// refreshes the module's overview and the screen.
	/// </summary>
	private void ZaehlerParametrierenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (treeView_Main.SelectedNode.GetType() == typeof(Class_RealerMesskanal))
		{
			Class_RealerMesskanal obj = (Class_RealerMesskanal)treeView_Main.SelectedNode;
			obj.ZählermodulZählwertSetzen();
			UpdateÜbersicht(obj.Modul, true);
			RenewVisibleScreen(1000);
		}
	}

	/// <summary>
	/// Writes the real-time clock of the selected module.
	/// </summary>
	private void RTCSetzenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (treeView_Main.SelectedNode is Class_Modul)
		{
			Class_Modul obj = (Class_Modul)treeView_Main.SelectedNode;
			// For a radio-linked module (Funkverbindung) both conditions short-circuit to true, so
			// no confirmation or placement check is made. Wired modules need GO confirmation and a
			// configurator placed on the node.
			if ((obj.Funkverbindung || Form_Press_GO.GetGo("")) && (obj.Funkverbindung || ConfiguratorIsPlacedOnSelectedNode(showMessage: true)))
			{
				// Waits 200 ms before SetRTC is called.
				Thread.Sleep(200);
				if (obj.SetRTC())
				{
					Global.TTPSignalState(OK: true);
				}
				else
				{
					Global.TTPSignalState(OK: false);
					MessageBox.Show(language.Form_LogItRTC_schreiben_fehlgeschlagen, language.Form_LogIt_RTC_undefiniert, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
	}

	/// <summary>
	/// The requested state is the opposite of the current check mark, and the mark flips only when
	/// SetPlatziert returns true, so the menu follows the module's actual state.
	/// </summary>
	private void PlatziertToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (treeView_Main.SelectedNode is Class_Modul && ((Class_Modul)treeView_Main.SelectedNode).SetPlatziert(!platziertToolStripMenuItem.Checked, false))
		{
			platziertToolStripMenuItem.Checked = !platziertToolStripMenuItem.Checked;
		}
	}

	/// <summary>
	/// Sends the module's FullSlashName to the device as its additional info text, after
	/// confirmation and the placement check.
	/// </summary>
	private void SchreibeZusatzinformationenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (!(treeView_Main.SelectedNode is Class_Modul))
		{
			return;
		}
		Class_Modul class_Modul = (Class_Modul)treeView_Main.SelectedNode;
		if (Form_Press_GO.GetGo("") && ConfiguratorIsPlacedOnSelectedNode(showMessage: true))
		{
			string val = class_Modul.FullSlashName;
			// The actionList entry exists only while the send runs. It is removed using the same
			// string, built again.
			Global.actionList.Add(language.Form_LogIt_schreibe_Zusatzinformationen + class_Modul.FullSlashName);
			if (!class_Modul.SendInfoText(val))
			{
				Global.MessageBoxactionFailed(language.Schreibe_Zusatzinfo_Fehlgeschlagen);
			}
			Global.actionList.Remove(language.Form_LogIt_schreibe_Zusatzinformationen + class_Modul.FullSlashName);
		}
	}

	/// <summary>
	/// Lets the user edit the module's free user text in an InputBox prefilled with ModulUserInfo
	/// and limited by Global.NameExclusionList, then sends it to the device.
	/// </summary>
	private void SchreibeBenutzerinformationenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (!(treeView_Main.SelectedNode is Class_Modul))
		{
			return;
		}
		Class_Modul class_Modul = (Class_Modul)treeView_Main.SelectedNode;
		string strUserInfo = class_Modul.ModulUserInfo;
		// The conditions are evaluated left to right, so Cancel in the InputBox skips the
		// confirmation and the placement check.
		if (InputBox.Show(language.Form_LogIt_Freie_Benutzerinformationen, language.Form_LogIt_Benutzerinformation_eingeben, ref strUserInfo, 64, Global.NameExclusionList) != DialogResult.Cancel && Form_Press_GO.GetGo("") && ConfiguratorIsPlacedOnSelectedNode(showMessage: true))
		{
			Global.actionList.Add(language.Form_LogIt_schreibe_Benutzerinformationen + class_Modul.FullSlashName);
			if (!class_Modul.SendUserText(strUserInfo))
			{
				Global.MessageBoxactionFailed(language.Schreibe_Benutzerinfo_Fehlgeschlagen);
			}
			Global.actionList.Remove(language.Form_LogIt_schreibe_Benutzerinformationen + class_Modul.FullSlashName);
		}
	}

	/// <summary>
	/// Stores the chosen calibration date on the selected module; if another node type is selected,
	/// the change is ignored.
	/// </summary>
	private void DateTimePicker_modulKalibDate_ValueChanged(object sender, EventArgs e)
	{
		if (treeView_Main.SelectedNode is Class_Modul class_Modul)
		{
			class_Modul.Kalibrierdatum = dateTimePicker_modulKalibDate.Value;
		}
	}

	/// <summary>
	/// Switches to the graph tab, if needed, before printing. DoEvents lets the tab switch be
	/// processed before the carpet or line graph is printed.
	/// </summary>
	private void GrafikDruckenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if ((object)tabControl_Main.SelectedTab != tabControl_Main.TabPages["tabPage_Graph"])
		{
			tabControl_Main.SelectTab("tabPage_Graph");
			System.Windows.Forms.Application.DoEvents();
		}
		if (Carpet_plot)
		{
			CarpetPlotPrint();
		}
		else
		{
			LineGraphPrint();
		}
	}

	/// <summary>
	/// Saves the current graph into grafikSpeichernPath as Carpet_&lt;module&gt;_&lt;channel&gt; or
	/// as Graph_&lt;module&gt;_&lt;channel&gt;.jpg. If no folder has been chosen yet, the save-as
	/// handler runs instead; it asks for a folder and calls this method again. A carpet view with a
	/// null carpet saves nothing.
	/// </summary>
	private void GrafikspeichernToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (!(treeView_Main.SelectedNode is Class_Messkanal))
		{
			return;
		}
		Class_Messkanal class_Messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
		if ((object)tabControl_Main.SelectedTab != tabControl_Main.TabPages["tabPage_Graph"])
		{
			tabControl_Main.SelectTab("tabPage_Graph");
			System.Windows.Forms.Application.DoEvents();
		}
		if (grafikSpeichernPath == "")
		{
			GrafikSpeichernunterToolStripMenuItem_Click(sender, e);
		}
		else if (Carpet_plot && carpet != null)
		{
			carpet.Save(grafikSpeichernPath + "\\Carpet_" + class_Messkanal.Modul.Bezeichnung + "_" + class_Messkanal.Bezeichnung);
		}
		else if (!Carpet_plot)
		{
			chart_main.SaveImage(grafikSpeichernPath + "\\Graph_" + class_Messkanal.Modul.Bezeichnung + "_" + class_Messkanal.Bezeichnung + ".jpg", ChartImageFormat.Jpeg);
		}
	}

	/// <summary>
	/// Asks for a target folder, prefilled with the last folder stored as a project option. On OK
	/// it stores the folder, sets grafikSpeichernPath and calls the save handler, which now takes
	/// the non-empty path branch.
	/// </summary>
	private void GrafikSpeichernunterToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (!(treeView_Main.SelectedNode is Class_Messkanal))
		{
			return;
		}
		Class_Messkanal class_Messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
		FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
		string text = DB.DbGetOption(class_Messkanal.Modul.Standort.Projekt, "LastSaveGraph_folderBrowserDialog_SelectedPath");
		if (text != string.Empty)
		{
			folderBrowserDialog.SelectedPath = text;
		}
		if (folderBrowserDialog.ShowDialog(this) != DialogResult.Cancel)
		{
			DB.DbSetOption(class_Messkanal.Modul.Standort.Projekt.Bezeichnung, "LastSaveGraph_folderBrowserDialog_SelectedPath", folderBrowserDialog.SelectedPath);
			grafikSpeichernPath = folderBrowserDialog.SelectedPath;
			GrafikspeichernToolStripMenuItem_Click(sender, e);
		}
	}

	/// <summary>
	/// Printing the carpet plot is delegated to carpet.Print, using the shared preview dialog.
	/// </summary>
	private void CarpetPlotPrint()
	{
		carpet.Print(printPreviewDialog);
	}

	/// <summary>
	/// Prints the line graph. The chart is styled for printing first and restored afterwards.
	/// </summary>
	private void LineGraphPrint()
	{
		if (!(treeView_Main.SelectedNode is Class_Messkanal))
		{
			MessageBox.Show(language.Form_LogIt_bitte_Messkanal_selektieren, language.Form_LogIt_Kein_Messkanal_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		else
		{
			if (chart_main.Series.FindByName("Messwert") == null)
			{
				MessageBox.Show(language.Form_LogIt_PrintGraphEmpty, language.Form_LogIt_PrintGraphEmptyHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (!Carpet_plot)
			{
				// The range dialog is prefilled with the visible X range: the zoomed view when
				// zoomed, otherwise the full axis. Values are OLE Automation dates.
				DateTime dateTime = DateTime.FromOADate(chart_main.ChartAreas[0].AxisX.ScaleView.IsZoomed ? chart_main.ChartAreas[0].AxisX.ScaleView.ViewMinimum : chart_main.ChartAreas[0].AxisX.Minimum);
				DateTime dateTime2 = DateTime.FromOADate(chart_main.ChartAreas[0].AxisX.ScaleView.IsZoomed ? chart_main.ChartAreas[0].AxisX.ScaleView.ViewMaximum : chart_main.ChartAreas[0].AxisX.Maximum);
				if (Form_GrafikDrucken.ShowDialog(this, ref dateTime, ref dateTime2) == DialogResult.Cancel)
				{
					return;
				}
				// A zoom is applied only when the user changed either end of the range.
				if (dateTime != DateTime.FromOADate(chart_main.ChartAreas[0].AxisX.ScaleView.IsZoomed ? chart_main.ChartAreas[0].AxisX.ScaleView.ViewMinimum : chart_main.ChartAreas[0].AxisX.Minimum) || dateTime2 != DateTime.FromOADate(chart_main.ChartAreas[0].AxisX.ScaleView.IsZoomed ? chart_main.ChartAreas[0].AxisX.ScaleView.ViewMaximum : chart_main.ChartAreas[0].AxisX.Maximum))
				{
					chart_main.ChartAreas[0].AxisX.ScaleView.Zoom(dateTime.ToOADate(), dateTime2.ToOADate());
				}
			}
			// Checks again after zooming, now also for a series with no points.
			if (chart_main.Series.FindByName("Messwert") == null || chart_main.Series["Messwert"].Points.Count == 0)
			{
				MessageBox.Show(language.Form_LogIt_PrintGraphEmpty, language.Form_LogIt_PrintGraphEmptyHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			string text = "";
			Class_Messkanal class_Messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
			if (class_Messkanal.Modul.ModulzusatzInfo != "")
			{
				text = language.Form_LogIt_Modulzusatzinfo + ": " + class_Messkanal.Modul.ModulzusatzInfo;
			}
			if (class_Messkanal.Modul.ModulUserInfo != "")
			{
				text = text + "     " + language.Form_LogIt_Modulbenutzerinformationen + ": " + class_Messkanal.Modul.ModulUserInfo;
			}
			// Builds the interval text from ReduktionsIntervall as value/4, a colon, then
			// (value%4)*15 padded to two digits: 10 gives "2:30", 4 gives "1:00".
			text = text + "     " + language.Form_LogIt_Intervall + ": " + (class_Messkanal.ReduktionsIntervall / 4).ToString() + ":" + string.Format("{0:00}", class_Messkanal.ReduktionsIntervall % 4 * 15);
			chart_main.Titles["Title_modulinfo"].Text = language.Form_LogIt_Seriennummer + ": " + Class_Modul.SeriennummerToString(class_Messkanal.Modul.Seriennummer, leadZero: false) + "   " + language.Form_LogIt_Modulpfad + ": " + class_Messkanal.FullPath + "\n\r" + text;
			chart_main.Titles["Title_modulinfo"].Visible = true;
			// Print styling: module info title, thicker black line, and red markers for points
			// that violate a limit. The last three lines restore the screen styling.
			chart_main.Series["Messwert"].BorderWidth = 3;
			chart_main.Series["Messwert"].Color = Color.Black;
			Series series = new Series("Grenzwert")
			{
				ChartType = SeriesChartType.FastPoint,
				XValueType = ChartValueType.DateTime,
				MarkerStyle = MarkerStyle.Circle,
				IsVisibleInLegend = false,
				Color = Color.Red
			};
			// Empty points are skipped. Every other point for which Grenzwertverletzung is true is
			// added to the red series.
			foreach (DataPoint point in chart_main.Series["Messwert"].Points)
			{
				if (!point.IsEmpty && class_Messkanal.Grenzwertverletzung(point.YValues[0]))
				{
					series.Points.Add(point);
				}
			}
			chart_main.Series.Add(series);
			chart_main.Printing.Print(preview: true);
			// The red series and the title are removed once the print preview call returns.
			chart_main.Series.Remove(series);
			chart_main.Titles["Title_modulinfo"].Visible = false;
			chart_main.Series["Messwert"].BorderWidth = 2;
			chart_main.Series["Messwert"].Color = Color.Blue;
		}
	}

	/// <summary>
	/// Prints the measurement table of the selected channel after the background table load has
	/// finished.
	/// </summary>
	private void TabelleDruckenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (!(treeView_Main.SelectedNode is Class_Messkanal))
		{
			MessageBox.Show(language.Form_LogIt_bitte_Messkanal_selektieren, language.Form_LogIt_Kein_Messkanal_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		Class_Messkanal class_Messkanal = (Class_Messkanal)treeView_Main.SelectedNode;
		Global.WaitCursor = true;
		tabControl_Main.SelectedTab = tabPage_Tabelle;
		// Polls every 250 ms while BackgroundShowTable runs. DoEvents keeps the UI responsive, so
		// the user may select another node; the loop then stops, and the check below aborts the
		// print.
		while (BackgroundShowTable.IsBusy && (object)class_Messkanal == (Class_Messkanal)treeView_Main.SelectedNode)
		{
			Thread.Sleep(250);
			System.Windows.Forms.Application.DoEvents();
		}
		Global.WaitCursor = false;
		if ((object)class_Messkanal != (Class_Messkanal)treeView_Main.SelectedNode)
		{
			return;
		}
		if (Form_TabelleDrucken.Show(this, out var from, out var to, out var addDate, out var addDevice) == DialogResult.Cancel)
		{
			return;
		}
		// LogDataFromGrid returns the table text split into pages, one string per printed page.
		printPages = LogDataFromGrid(from, to, addDate, addDevice);
		printPageNumber = 0;
		PrintDocument printDocument = new PrintDocument
		{
			DocumentName = "Customer Receipt"
		};
		printDocument.PrintPage += PrintReceiptPage;
		printDocument.DefaultPageSettings.Landscape = false;
		printPreviewDialog.Document = printDocument;
		// The counter is reset before and after the preview because PrintReceiptPage advances it
		// while pages are rendered.
		printPageNumber = 0;
		printPreviewDialog.ShowDialog();
		printPageNumber = 0;
		printDocument.Dispose();
	}

	/// <summary>
	/// Draws printPages[printPageNumber] in Courier New at fontSize, at the top-left margin corner,
	/// then advances the counter. With three pages, calls draw 0, 1 and 2. The last call sets
	/// HasMorePages false and resets the counter to 0, so printing again from the preview starts at
	/// the first page.
	/// </summary>
	private void PrintReceiptPage(object sender, PrintPageEventArgs e)
	{
		e.Graphics.DrawString(printPages[printPageNumber], new Font("Courier New", fontSize, FontStyle.Regular), Brushes.Black, (float)e.MarginBounds.X, (float)e.MarginBounds.Y);
		printPageNumber++;
		if (printPageNumber < printPages.Length)
		{
			e.HasMorePages = true;
			return;
		}
		e.HasMorePages = false;
		printPageNumber = 0;
	}

	/// <summary>
	/// Prints the basic overview form.
	/// </summary>
	private void ÜbersichtDruckenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		printPages = ÜbersichtsFormularDaten(extended: false);
		DoÜbersichtDrucken();
	}

	/// <summary>
	/// Prints the extended overview form.
	/// </summary>
	private void ErweiterteÜbersichtDruckenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		printPages = ÜbersichtsFormularDaten(extended: true);
		DoÜbersichtDrucken();
	}

	/// <summary>
	/// Shows the pages already placed in printPages in a landscape print preview.
	/// </summary>
	private void DoÜbersichtDrucken()
	{
		printPageNumber = 0;
		PrintDocument printDocument = new PrintDocument
		{
			DocumentName = "Customer Receipt"
		};
		printDocument.PrintPage += PrintReceiptPage;
		printDocument.DefaultPageSettings.Landscape = true;
		printPreviewDialog.Document = printDocument;
		printPageNumber = 0;
		printPreviewDialog.ShowDialog();
		printPageNumber = 0;
		printDocument.Dispose();
	}

	/// <summary>
	/// Prints messages. When called from the main menu item, no tree filter applies; any other menu
	/// item filters by the selected tree node.
	/// </summary>
	private void MeldungenDruckenToolStripMenuItem_Click(object sender, EventArgs e)
	{
		TreeNode treeNode = null;
		if (((ToolStripMenuItem)sender).Name != "meldungenDruckenToolStripMenuItem")
		{
			treeNode = treeView_Main.SelectedNode;
		}
		// With fewer than two selected rows, or with a node filter, the user picks a date range
		// and the rows are selected here by range and node. Otherwise the user's own
		// multi-selection is kept. Rows whose timestamp does not parse are kept, unless the node
		// filter excludes them.
		if (dataGridView_meldungen.SelectedRows.Count < 2 || treeNode != null)
		{
			Form_MedlungenDrucken form_MedlungenDrucken = new Form_MedlungenDrucken(erweitert: false);
			if (form_MedlungenDrucken.ShowDialog(this) == DialogResult.Cancel)
			{
				return;
			}
			foreach (DataGridViewRow row in (IEnumerable)dataGridView_meldungen.Rows)
			{
				bool selected = true;
				if (treeNode != null && !IsChildNode(treeNode, row))
				{
					selected = false;
				}
				if (DateTime.TryParse((string)row.Cells["Column_Meldung_Zeitstempel"].Value, out var dateTime) && (dateTime < form_MedlungenDrucken.From || dateTime > form_MedlungenDrucken.To))
				{
					selected = false;
				}
				row.Selected = selected;
			}
		}
		printPages = MeldungenDruckDaten();
		printPageNumber = 0;
		PrintDocument printDocument = new PrintDocument
		{
			DocumentName = "Customer Receipt"
		};
		printDocument.PrintPage += PrintReceiptPage;
		printDocument.DefaultPageSettings.Landscape = true;
		// fontSize is a shared field and stays at 9 for later printouts through PrintReceiptPage.
		fontSize = 9f;
		printPreviewDialog.Document = printDocument;
		printPageNumber = 0;
		printPreviewDialog.ShowDialog();
		printPageNumber = 0;
		printDocument.Dispose();
		// Every row is deselected once the preview closes, including rows the user had selected.
		foreach (DataGridViewRow row2 in (IEnumerable)dataGridView_meldungen.Rows)
		{
			row2.Selected = false;
		}
	}
}
