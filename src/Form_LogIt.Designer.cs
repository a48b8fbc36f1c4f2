// Designer part of the main window: creates the controls that Form_LogIt.cs declares, in a plain
// layout (menu, tree left, tabs right, status bars). Tree icons are blank placeholders.
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Seldarel.AlnoNex
{
    partial class Form_LogIt
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // Hauptmenü, Kontextmenüs und Statusleisten
            // 
            this.menuStrip_Main = new MenuStrip { Name = "menuStrip_Main" };
            this.dateiToolStripMenuItem = new ToolStripMenuItem { Name = "dateiToolStripMenuItem", Text = "&Datei" };
            this.projektToolStripMenuItem = new ToolStripMenuItem { Name = "projektToolStripMenuItem", Text = "Projekt" };
            this.ProjektNeuToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektNeuToolStripMenuItem", Text = "Neu..." };
            this.ProjektLoeschenToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektLoeschenToolStripMenuItem", Text = "Löschen" };
            this.einlagernToolStripMenuItem = new ToolStripMenuItem { Name = "einlagernToolStripMenuItem", Text = "Einlagern..." };
            this.auslagernToolStripMenuItem = new ToolStripMenuItem { Name = "auslagernToolStripMenuItem", Text = "Auslagern..." };
            this.importierenToolStripMenuItem = new ToolStripMenuItem { Name = "importierenToolStripMenuItem", Text = "Importieren..." };
            this.ProjektExportierenMenue = new ToolStripMenuItem { Name = "ProjektExportierenMenue", Text = "Exportieren" };
            this.projektExportierenToolStripMenuItem = new ToolStripMenuItem { Name = "projektExportierenToolStripMenuItem", Text = "Projektdatenbank exportieren..." };
            this.erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem = new ToolStripMenuItem { Name = "erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem", Text = "Erstellen durch Auslesung aus Delta-Rechner..." };
            this.exportFürDenAlnoNexAnalyzerToolStripMenuItem = new ToolStripMenuItem { Name = "exportFürDenAlnoNexAnalyzerToolStripMenuItem", Text = "Export für den AlnoNex Analyzer" };
            this.datenbankverzeichnisToolStripMenuItem = new ToolStripMenuItem { Name = "datenbankverzeichnisToolStripMenuItem", Text = "Datenbankverzeichnis" };
            this.toolStripTextBox_Datenbankverzeichnis = new ToolStripTextBox { Name = "toolStripTextBox_Datenbankverzeichnis", DoubleClickEnabled = true, Size = new Size(300, 23) };
            this.standortToolStripMenuItem = new ToolStripMenuItem { Name = "standortToolStripMenuItem", Text = "Standort" };
            this.StandortNeuToolStripMenuItem = new ToolStripMenuItem { Name = "StandortNeuToolStripMenuItem", Text = "Neu..." };
            this.StandortLoeschenToolStripMenuItem = new ToolStripMenuItem { Name = "StandortLoeschenToolStripMenuItem", Text = "Löschen" };
            this.modulToolStripMenuItem = new ToolStripMenuItem { Name = "modulToolStripMenuItem", Text = "Modul" };
            this.modulNeuToolStripMenuItem = new ToolStripMenuItem { Name = "modulNeuToolStripMenuItem", Text = "Neu..." };
            this.neuAbfrageToolStripMenuItem = new ToolStripMenuItem { Name = "neuAbfrageToolStripMenuItem", Text = "Neu durch Abfrage..." };
            this.modulLoeschenToolStripMenuItem = new ToolStripMenuItem { Name = "modulLoeschenToolStripMenuItem", Text = "Löschen" };
            this.umbenennenToolStripMenuItem = new ToolStripMenuItem { Name = "umbenennenToolStripMenuItem", Text = "Umbenennen..." };
            this.toolStripMenuItem_trenn1 = new ToolStripSeparator { Name = "toolStripMenuItem_trenn1" };
            this.grafikDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "grafikDruckenToolStripMenuItem", Text = "Grafik drucken..." };
            this.tabelleDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "tabelleDruckenToolStripMenuItem", Text = "Tabelle drucken..." };
            this.übersichtDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "übersichtDruckenToolStripMenuItem", Text = "Übersicht drucken..." };
            this.erweiterteÜbersichtDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "erweiterteÜbersichtDruckenToolStripMenuItem", Text = "Erweiterte Übersicht drucken..." };
            this.meldungenDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "meldungenDruckenToolStripMenuItem", Text = "Meldungen drucken..." };
            this.grafikspeichernToolStripMenuItem = new ToolStripMenuItem { Name = "grafikspeichernToolStripMenuItem", Text = "Grafik speichern" };
            this.grafikSpeichernunterToolStripMenuItem = new ToolStripMenuItem { Name = "grafikSpeichernunterToolStripMenuItem", Text = "Grafik speichern unter..." };
            this.meldungenSpeichernToolStripMenuItem = new ToolStripMenuItem { Name = "meldungenSpeichernToolStripMenuItem", Text = "Meldungen speichern..." };
            this.analyseSpeichernToolStripMenuItem = new ToolStripMenuItem { Name = "analyseSpeichernToolStripMenuItem", Text = "Analyse speichern...", Visible = false };
            this.toolStripMenuItem_trenn2 = new ToolStripSeparator { Name = "toolStripMenuItem_trenn2" };
            this.passwortÄndernToolStripMenuItem = new ToolStripMenuItem { Name = "passwortÄndernToolStripMenuItem", Text = "Passwort ändern..." };
            this.beendenToolStripMenuItem = new ToolStripMenuItem { Name = "beendenToolStripMenuItem", Text = "Beenden" };
            this.messdatenToolStripMenuItem = new ToolStripMenuItem { Name = "messdatenToolStripMenuItem", Text = "&Messdaten" };
            this.exportierenToolStripMenuItem = new ToolStripMenuItem { Name = "exportierenToolStripMenuItem", Text = "Exportieren..." };
            this.reduzierenToolStripMenuItem = new ToolStripMenuItem { Name = "reduzierenToolStripMenuItem", Text = "Reduzieren..." };
            this.logspeicherLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "logspeicherLöschenToolStripMenuItem", Text = "Logspeicher löschen" };
            this.debugauslesungToolStripMenuItem = new ToolStripMenuItem { Name = "debugauslesungToolStripMenuItem", Text = "Debugauslesung" };
            this.alarmmeldungenErzeugenToolStripMenuItem = new ToolStripMenuItem { Name = "alarmmeldungenErzeugenToolStripMenuItem", Text = "Alarmmeldungen erzeugen" };
            this.moduleinstellungenZwischenspeichernToolStripMenuItem = new ToolStripMenuItem { Name = "moduleinstellungenZwischenspeichernToolStripMenuItem", Text = "Moduleinstellungen zwischenspeichern..." };
            this.importStartdatenToolStripMenuItem = new ToolStripMenuItem { Name = "importStartdatenToolStripMenuItem", Text = "Startdaten importieren..." };
            this.feiertagslisteToolStripMenuItem = new ToolStripMenuItem { Name = "feiertagslisteToolStripMenuItem", Text = "Feiertagsliste..." };
            this.ausreißerLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "ausreißerLöschenToolStripMenuItem", Text = "Ausreißer löschen" };
            this.messdatenAnalysierenToolStripMenuItem = new ToolStripMenuItem { Name = "messdatenAnalysierenToolStripMenuItem", Text = "Messdaten analysieren" };
            this.ausfallanalyseToolStripMenuItem = new ToolStripMenuItem { Name = "ausfallanalyseToolStripMenuItem", Text = "Ausfallanalyse" };
            this.resetanalyseToolStripMenuItem = new ToolStripMenuItem { Name = "resetanalyseToolStripMenuItem", Text = "Resetanalyse", Enabled = false };
            this.anzeigeToolStripMenuItem = new ToolStripMenuItem { Name = "anzeigeToolStripMenuItem", Text = "&Anzeige" };
            this.übersichtToolStripMenuItem = new ToolStripMenuItem { Name = "übersichtToolStripMenuItem", Text = "Übersicht" };
            this.AnzeigeÜbersichtPlatziertToolStripMenuItem = new ToolStripMenuItem { Name = "AnzeigeÜbersichtPlatziertToolStripMenuItem", Text = "Nicht platzierte Module", Checked = true };
            this.unbekanntToolStripMenuItem = new ToolStripMenuItem { Name = "unbekanntToolStripMenuItem", Text = "Unbekannte Module", Checked = true };
            this.nuraufgeklapptToolStripMenuItem = new ToolStripMenuItem { Name = "nuraufgeklapptToolStripMenuItem", Text = "Nur aufgeklappte Module", Checked = true, CheckOnClick = true };
            this.ZeigeStammdatenToolStripMenuItem = new ToolStripMenuItem { Name = "ZeigeStammdatenToolStripMenuItem", Text = "Stammdaten", CheckOnClick = true };
            this.vergleichsgrafikToolStripMenuItem = new ToolStripMenuItem { Name = "vergleichsgrafikToolStripMenuItem", Text = "Vergleichsgrafik..." };
            this.vergleichstabelleToolStripMenuItem = new ToolStripMenuItem { Name = "vergleichstabelleToolStripMenuItem", Text = "Vergleichstabelle..." };
            this.zoomToolStripMenuItem = new ToolStripMenuItem { Name = "zoomToolStripMenuItem", Text = "Zoom" };
            this.ZoomTag = new ToolStripMenuItem { Name = "ZoomTag", Text = "Tag" };
            this.ZoomWoche = new ToolStripMenuItem { Name = "ZoomWoche", Text = "Woche" };
            this.ZoomMonat = new ToolStripMenuItem { Name = "ZoomMonat", Text = "Monat" };
            this.quarterZoomToolStripMenuItem = new ToolStripMenuItem { Name = "quarterZoomToolStripMenuItem", Text = "Quartal" };
            this.ZoomAlles = new ToolStripMenuItem { Name = "ZoomAlles", Text = "Alles" };
            this.carpetPlotToolStripMenuItem = new ToolStripMenuItem { Name = "carpetPlotToolStripMenuItem", Text = "Teppichdiagramm", CheckOnClick = true };
            this.anzeigenskalaToolStripMenuItem = new ToolStripMenuItem { Name = "anzeigenskalaToolStripMenuItem", Text = "Anzeigenskala" };
            this.grenzwertskalaToolStripMenuItem = new ToolStripMenuItem { Name = "grenzwertskalaToolStripMenuItem", Text = "Grenzwertskala" };
            this.farbGrenzSchärfeToolStripMenuItem = new ToolStripMenuItem { Name = "farbGrenzSchärfeToolStripMenuItem", Text = "Farbgrenzschärfe" };
            this.toolStripComboBox_CarpetSharpen = new ToolStripComboBox { Name = "toolStripComboBox_CarpetSharpen", DropDownStyle = ComboBoxStyle.DropDownList };
            this.gradFahrenheitToolStripMenuItem = new ToolStripMenuItem { Name = "gradFahrenheitToolStripMenuItem", Text = "Grad Fahrenheit", CheckOnClick = true };
            this.toolStripComboBox_Sprache = new ToolStripComboBox { Name = "toolStripComboBox_Sprache", DropDownStyle = ComboBoxStyle.DropDownList };
            this.modusToolStripMenuItem = new ToolStripMenuItem { Name = "modusToolStripMenuItem", Text = "M&odus" };
            this.onlineToolStripMenuItem = new ToolStripMenuItem { Name = "onlineToolStripMenuItem", Text = "Online", CheckOnClick = true };
            this.receiverToolStripMenuItem = new ToolStripMenuItem { Name = "receiverToolStripMenuItem", Text = "Receiver", CheckOnClick = true };
            this.receiverüberwachungToolStripMenuItem = new ToolStripMenuItem { Name = "receiverüberwachungToolStripMenuItem", Text = "Receiverüberwachung", CheckOnClick = true };
            this.alarmToolStripMenuItem = new ToolStripMenuItem { Name = "alarmToolStripMenuItem", Text = "Alarm" };
            this.alarmweiterleitungToolStripMenuItem = new ToolStripMenuItem { Name = "alarmweiterleitungToolStripMenuItem", Text = "Alarmweiterleitung" };
            this.manupulationsprüfungToolStripMenuItem = new ToolStripMenuItem { Name = "manupulationsprüfungToolStripMenuItem", Text = "Manipulationsprüfung" };
            this.repeaterToolStripMenuItem = new ToolStripMenuItem { Name = "repeaterToolStripMenuItem", Text = "Repeater...", Enabled = false };
            this.inbetriebnahmeToolStripMenuItem = new ToolStripMenuItem { Name = "inbetriebnahmeToolStripMenuItem", Text = "Inbetriebnahme", Visible = false };
            this.toolStripTextBox_Inbetriebnahmeintervall = new ToolStripTextBox { Name = "toolStripTextBox_Inbetriebnahmeintervall", Text = "Inbetriebnahmeintervall:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripComboBox_Inbetriebnahmeintervall = new ToolStripComboBox { Name = "toolStripComboBox_Inbetriebnahmeintervall", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripTextBox_Funkkanal = new ToolStripTextBox { Name = "toolStripTextBox_Funkkanal", Text = "Funkkanal:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripComboBox_Funkkanal = new ToolStripComboBox { Name = "toolStripComboBox_Funkkanal", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripComboBox_Boost = new ToolStripComboBox { Name = "toolStripComboBox_Boost", DropDownStyle = ComboBoxStyle.DropDownList };
            this.updateToolStripMenuItem = new ToolStripMenuItem { Name = "updateToolStripMenuItem", Text = "&Update" };
            this.firmwareReceiverUndRepeaterToolStripMenuItem = new ToolStripMenuItem { Name = "firmwareReceiverUndRepeaterToolStripMenuItem", Text = "Firmware Receiver und Repeater..." };
            this.firmwareConfiguratorToolStripMenuItem = new ToolStripMenuItem { Name = "firmwareConfiguratorToolStripMenuItem", Text = "Firmware Configurator..." };
            this.firmwareTCheckerToolStripMenuItem = new ToolStripMenuItem { Name = "firmwareTCheckerToolStripMenuItem", Text = "Firmware T-Checker..." };
            this.softwareAlnoNexLogItToolStripMenuItem = new ToolStripMenuItem { Name = "softwareAlnoNexLogItToolStripMenuItem", Text = "Software AlnoNex LogIt..." };
            this.helpToolStripMenuItem = new ToolStripMenuItem { Name = "helpToolStripMenuItem", Text = "&Info" };
            this.contextMenuStrip_treeViewMain_Projekt = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_treeViewMain_Projekt" };
            this.ProjektAktivToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektAktivToolStripMenuItem", Text = "Projekt aktiv" };
            this.neuerStandortToolStripMenuItem = new ToolStripMenuItem { Name = "neuerStandortToolStripMenuItem", Text = "Neuer Standort..." };
            this.neuerStandortWieSchabloneToolStripMenuItem = new ToolStripMenuItem { Name = "neuerStandortWieSchabloneToolStripMenuItem", Text = "Neuer Standort wie Schablone..." };
            this.standortImportierenToolStripMenuItem = new ToolStripMenuItem { Name = "standortImportierenToolStripMenuItem", Text = "Standort importieren..." };
            this.löschenToolStripMenuItem = new ToolStripMenuItem { Name = "löschenToolStripMenuItem", Text = "Löschen" };
            this.auslagernToolStripMenuItem1 = new ToolStripMenuItem { Name = "auslagernToolStripMenuItem1", Text = "Auslagern..." };
            this.ProjektArchivLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektArchivLöschenToolStripMenuItem", Text = "Archiv löschen" };
            this.datenReduzierenToolStripMenuItem = new ToolStripMenuItem { Name = "datenReduzierenToolStripMenuItem", Text = "Daten reduzieren..." };
            this.datenbankReduzierenToolStripMenuItem = new ToolStripMenuItem { Name = "datenbankReduzierenToolStripMenuItem", Text = "Datenbank reduzieren" };
            this.messdatenExportierenToolStripMenuItem = new ToolStripMenuItem { Name = "messdatenExportierenToolStripMenuItem", Text = "Messdaten exportieren..." };
            this.regelparameterToolStripMenuItemProjekt = new ToolStripMenuItem { Name = "regelparameterToolStripMenuItemProjekt", Text = "Regelparameter..." };
            this.AlarmKonfigurationToolStripMenuItem = new ToolStripMenuItem { Name = "AlarmKonfigurationToolStripMenuItem", Text = "Alarmkonfiguration..." };
            this.StammdatenToolStripMenuItem = new ToolStripMenuItem { Name = "StammdatenToolStripMenuItem", Text = "Stammdaten..." };
            this.virtuelleParameterToolStripMenuItem = new ToolStripMenuItem { Name = "virtuelleParameterToolStripMenuItem", Text = "Virtuelle Parameter" };
            this.virtuelleTPexportierenToolStripMenuItem = new ToolStripMenuItem { Name = "virtuelleTPexportierenToolStripMenuItem", Text = "Tiefpassparameter exportieren..." };
            this.virtuelleTPimportierenToolStripMenuItem = new ToolStripMenuItem { Name = "virtuelleTPimportierenToolStripMenuItem", Text = "Tiefpassparameter importieren..." };
            this.ZeitplanToolStripMenuItem = new ToolStripMenuItem { Name = "ZeitplanToolStripMenuItem", Text = "Zeitplan" };
            this.ZeitplanAnlegenToolStripMenuItem = new ToolStripMenuItem { Name = "ZeitplanAnlegenToolStripMenuItem", Text = "Anlegen..." };
            this.ZeitplanBearbeitenToolStripMenuItem = new ToolStripMenuItem { Name = "ZeitplanBearbeitenToolStripMenuItem", Text = "Bearbeiten" };
            this.ZeitplanÜbersichtToolStripMenuItem = new ToolStripMenuItem { Name = "ZeitplanÜbersichtToolStripMenuItem", Text = "Übersicht..." };
            this.ProjektZeitplanZuordnenToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektZeitplanZuordnenToolStripMenuItem", Text = "Zuordnen" };
            this.datenbankToolStripMenuItem = new ToolStripMenuItem { Name = "datenbankToolStripMenuItem", Text = "Datenbank" };
            this.backupAnlegenToolStripMenuItem = new ToolStripMenuItem { Name = "backupAnlegenToolStripMenuItem", Text = "Backup anlegen" };
            this.projektdatenArchivierenToolStripMenuItem = new ToolStripMenuItem { Name = "projektdatenArchivierenToolStripMenuItem", Text = "Projektdaten archivieren..." };
            this.toolStripTextBox_DeleteOlderData = new ToolStripTextBox { Name = "toolStripTextBox_DeleteOlderData", Text = "Daten löschen, die älter sind als:", ReadOnly = true, Size = new Size(200, 23) };
            this.toolStripComboBox_DeleteOlderData = new ToolStripComboBox { Name = "toolStripComboBox_DeleteOlderData", DropDownStyle = ComboBoxStyle.DropDownList };
            this.createStartDatesFileToolStripMenuItem = new ToolStripMenuItem { Name = "createStartDatesFileToolStripMenuItem", Text = "Startdatendatei erzeugen..." };
            this.berichtToolStripMenuItem = new ToolStripMenuItem { Name = "berichtToolStripMenuItem", Text = "Bericht..." };
            this.vergleichsgrafikVorlageToolStripMenuItem = new ToolStripMenuItem { Name = "vergleichsgrafikVorlageToolStripMenuItem", Text = "Vergleichsgrafik-Vorlagen" };
            this.vergleichstabelleVorlageToolStripMenuItem = new ToolStripMenuItem { Name = "vergleichstabelleVorlageToolStripMenuItem", Text = "Vergleichstabellen-Vorlagen" };
            this.ProjektmedlungenDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektmedlungenDruckenToolStripMenuItem", Text = "Meldungen drucken..." };
            this.ProjektAlleAufklappenToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektAlleAufklappenToolStripMenuItem", Text = "Alle aufklappen" };
            this.ProjektAlleZuklappenToolStripMenuItem = new ToolStripMenuItem { Name = "ProjektAlleZuklappenToolStripMenuItem", Text = "Alle zuklappen" };
            this.installationToolToolStripMenuItem = new ToolStripMenuItem { Name = "installationToolToolStripMenuItem", Text = "Installationstool" };
            this.installationToolExportToolStripMenuItem = new ToolStripMenuItem { Name = "installationToolExportToolStripMenuItem", Text = "Export" };
            this.etikettenFürAlleStandorteDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "etikettenFürAlleStandorteDruckenToolStripMenuItem", Text = "Etiketten für alle Standorte drucken" };
            this.etikettenDirektruckToolStripMenuItemProjekt = new ToolStripMenuItem { Name = "etikettenDirektruckToolStripMenuItemProjekt", Text = "Etiketten direkt drucken", CheckOnClick = true };
            this.toolStripSeparator1 = new ToolStripSeparator { Name = "toolStripSeparator1" };
            this.contextMenuStrip_treeViewMain_Standort = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_treeViewMain_Standort" };
            this.standortUmbenennenToolStripMenuItem = new ToolStripMenuItem { Name = "standortUmbenennenToolStripMenuItem", Text = "Umbenennen..." };
            this.standortLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "standortLöschenToolStripMenuItem", Text = "Löschen" };
            this.StandortArchivlöschenToolStripMenuItem = new ToolStripMenuItem { Name = "StandortArchivlöschenToolStripMenuItem", Text = "Archiv löschen" };
            this.datenReduzierenToolStripMenuItem2 = new ToolStripMenuItem { Name = "datenReduzierenToolStripMenuItem2", Text = "Daten reduzieren..." };
            this.messdatenExportierenToolStripMenuItem1 = new ToolStripMenuItem { Name = "messdatenExportierenToolStripMenuItem1", Text = "Messdaten exportieren..." };
            this.modulAnlegenToolStripMenuItem = new ToolStripMenuItem { Name = "modulAnlegenToolStripMenuItem", Text = "Modul anlegen..." };
            this.modulAnlegenAbfrageToolStripMenuItem = new ToolStripMenuItem { Name = "modulAnlegenAbfrageToolStripMenuItem", Text = "Modul durch Abfrage anlegen..." };
            this.alsSchabloneVerwendenToolStripMenuItem = new ToolStripMenuItem { Name = "alsSchabloneVerwendenToolStripMenuItem", Text = "Als Schablone verwenden" };
            this.regelparameterToolStripMenuItemStandort = new ToolStripMenuItem { Name = "regelparameterToolStripMenuItemStandort", Text = "Regelparameter..." };
            this.TCBProfildefinitionToolStripMenuItem = new ToolStripMenuItem { Name = "TCBProfildefinitionToolStripMenuItem", Text = "TCB-Profildefinition..." };
            this.berichtToolStripMenuItem1 = new ToolStripMenuItem { Name = "berichtToolStripMenuItem1", Text = "Bericht..." };
            this.StandortZeitplanZuordnenToolStripMenuItem = new ToolStripMenuItem { Name = "StandortZeitplanZuordnenToolStripMenuItem", Text = "Zeitplan zuordnen" };
            this.StandortmeldungenDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "StandortmeldungenDruckenToolStripMenuItem", Text = "Meldungen drucken..." };
            this.StandortAlleAufklappenToolStripMenuItem = new ToolStripMenuItem { Name = "StandortAlleAufklappenToolStripMenuItem", Text = "Alle aufklappen" };
            this.StandortAlleZuklappenToolStripMenuItem = new ToolStripMenuItem { Name = "StandortAlleZuklappenToolStripMenuItem", Text = "Alle zuklappen" };
            this.toolStripMenuItem_SiteInstalllTool = new ToolStripMenuItem { Name = "toolStripMenuItem_SiteInstalllTool", Text = "Installationstool" };
            this.exportFürInstallationstoolToolStripMenuItem = new ToolStripMenuItem { Name = "exportFürInstallationstoolToolStripMenuItem", Text = "Export für das Installationstool..." };
            this.etikettenDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "etikettenDruckenToolStripMenuItem", Text = "Etiketten drucken" };
            this.etikettenDirektruckToolStripMenuItem = new ToolStripMenuItem { Name = "etikettenDirektruckToolStripMenuItem", Text = "Etiketten direkt drucken", CheckOnClick = true };
            this.lVRToolStripMenuItem = new ToolStripMenuItem { Name = "lVRToolStripMenuItem", Text = "Delta-Rechner (LVR)", CheckOnClick = true };
            this.automatischeAuslesungToolStripMenuItem = new ToolStripMenuItem { Name = "automatischeAuslesungToolStripMenuItem", Text = "Automatische Auslesung..." };
            this.LVRkonfigurierenToolStripMenuItem = new ToolStripMenuItem { Name = "LVRkonfigurierenToolStripMenuItem", Text = "LVR konfigurieren..." };
            this.konfigurationAuslesenToolStripMenuItem = new ToolStripMenuItem { Name = "konfigurationAuslesenToolStripMenuItem", Text = "Konfiguration auslesen" };
            this.werteAuslesenToolStripMenuItem = new ToolStripMenuItem { Name = "werteAuslesenToolStripMenuItem", Text = "Werte auslesen" };
            this.initialauslesungToolStripMenuItem = new ToolStripMenuItem { Name = "initialauslesungToolStripMenuItem", Text = "Initialauslesung" };
            this.logdatenLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "logdatenLöschenToolStripMenuItem", Text = "Logdaten löschen" };
            this.erzeugeTestMailsToolStripMenuItem = new ToolStripMenuItem { Name = "erzeugeTestMailsToolStripMenuItem", Text = "Testmails erzeugen", CheckOnClick = true };
            this.mailboxabfrageToolStripMenuItem = new ToolStripMenuItem { Name = "mailboxabfrageToolStripMenuItem", Text = "Mailboxabfrage" };
            this.LVRLogdatenEchtzeitabfrageToolStripMenuItem = new ToolStripMenuItem { Name = "LVRLogdatenEchtzeitabfrageToolStripMenuItem", Text = "Logdaten-Echtzeitabfrage", CheckOnClick = true };
            this.toolStripTextBox_HilfstextLVRIpAdresse = new ToolStripTextBox { Name = "toolStripTextBox_HilfstextLVRIpAdresse", Text = "IP-Adresse:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripTextBox_automatischeLVRAuslesungIpAdresse = new ToolStripTextBox { Name = "toolStripTextBox_automatischeLVRAuslesungIpAdresse" };
            this.empfangsstationToolStripMenuItem = new ToolStripMenuItem { Name = "empfangsstationToolStripMenuItem", Text = "Empfangsstation (TTR)", CheckOnClick = true };
            this.TTRkonfigurierenToolStripMenuItem = new ToolStripMenuItem { Name = "TTRkonfigurierenToolStripMenuItem", Text = "TTR konfigurieren..." };
            this.automatischeAuslesungTTRToolStripMenuItem1 = new ToolStripMenuItem { Name = "automatischeAuslesungTTRToolStripMenuItem1", Text = "Automatische Auslesung..." };
            this.speicherkarteEinlesenToolStripMenuItem = new ToolStripMenuItem { Name = "speicherkarteEinlesenToolStripMenuItem", Text = "Speicherkarte einlesen..." };
            this.initialeinlesungToolStripMenuItem = new ToolStripMenuItem { Name = "initialeinlesungToolStripMenuItem", Text = "Initialeinlesung..." };
            this.logdatenabfrageanalyseToolStripMenuItem = new ToolStripMenuItem { Name = "logdatenabfrageanalyseToolStripMenuItem", Text = "Logdatenabfrageanalyse" };
            this.TTRLogdatenEchtzeitabfrageToolStripMenuItem = new ToolStripMenuItem { Name = "TTRLogdatenEchtzeitabfrageToolStripMenuItem", Text = "Logdaten-Echtzeitabfrage", CheckOnClick = true };
            this.modbusregisterToolStripMenuItem = new ToolStripMenuItem { Name = "modbusregisterToolStripMenuItem", Text = "Modbusregister..." };
            this.toolStripTextBox_HilfstextComPort = new ToolStripTextBox { Name = "toolStripTextBox_HilfstextComPort", Text = "COM-Port:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripComboBox_automatischeTTRAuslesungCOMPort = new ToolStripComboBox { Name = "toolStripComboBox_automatischeTTRAuslesungCOMPort", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripTextBox_HilfstextBaudrate = new ToolStripTextBox { Name = "toolStripTextBox_HilfstextBaudrate", Text = "Baudrate:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripComboBox_automatischeTTRAuslesungBaudrate = new ToolStripComboBox { Name = "toolStripComboBox_automatischeTTRAuslesungBaudrate", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripTextBox_HilfstextModbusAdresse = new ToolStripTextBox { Name = "toolStripTextBox_HilfstextModbusAdresse", Text = "Modbusadresse:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripComboBox_automatischeTTRAuslesungModbusadresse = new ToolStripComboBox { Name = "toolStripComboBox_automatischeTTRAuslesungModbusadresse", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripTextBox_HilfstextIpAdresse = new ToolStripTextBox { Name = "toolStripTextBox_HilfstextIpAdresse", Text = "IP-Adresse:", ReadOnly = true, Size = new Size(180, 23) };
            this.toolStripTextBox_automatischeTTRAuslesungIpAdresse = new ToolStripTextBox { Name = "toolStripTextBox_automatischeTTRAuslesungIpAdresse" };
            this.contextMenuStrip_Modul = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_Modul" };
            this.platziertToolStripMenuItem = new ToolStripMenuItem { Name = "platziertToolStripMenuItem", Text = "Platziert" };
            this.statusanzeigeToolStripMenuItem = new ToolStripMenuItem { Name = "statusanzeigeToolStripMenuItem", Text = "Statusanzeige..." };
            this.modulzustandToolStripMenuItem = new ToolStripMenuItem { Name = "modulzustandToolStripMenuItem", Text = "Modulzustand" };
            this.ModulRunToolStripMenuItem = new ToolStripMenuItem { Name = "ModulRunToolStripMenuItem", Text = "Run" };
            this.ModulStopToolStripMenuItem = new ToolStripMenuItem { Name = "ModulStopToolStripMenuItem", Text = "Stop" };
            this.logOnToolStripMenuItem = new ToolStripMenuItem { Name = "logOnToolStripMenuItem", Text = "Logging ein" };
            this.logOffToolStripMenuItem = new ToolStripMenuItem { Name = "logOffToolStripMenuItem", Text = "Logging aus" };
            this.toolStripTextBox_Sendeintervall = new ToolStripTextBox { Name = "toolStripTextBox_Sendeintervall", Text = "Sendeintervall:", ReadOnly = true, Size = new Size(180, 23) };
            this.sendeintervallToolStripMenuItem = new ToolStripComboBox { Name = "sendeintervallToolStripMenuItem", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripTextBox_Spontanmeldung = new ToolStripTextBox { Name = "toolStripTextBox_Spontanmeldung", Text = "Spontanmeldung:", ReadOnly = true, Size = new Size(180, 23) };
            this.spontanmeldungToolStripMenuItem = new ToolStripComboBox { Name = "spontanmeldungToolStripMenuItem", DropDownStyle = ComboBoxStyle.DropDownList };
            this.rTCSetzenToolStripMenuItem = new ToolStripMenuItem { Name = "rTCSetzenToolStripMenuItem", Text = "RTC setzen" };
            this.schreibeZusatzinformationenToolStripMenuItem = new ToolStripMenuItem { Name = "schreibeZusatzinformationenToolStripMenuItem", Text = "Zusatzinformationen schreiben..." };
            this.schreibeBenutzerinformationenToolStripMenuItem = new ToolStripMenuItem { Name = "schreibeBenutzerinformationenToolStripMenuItem", Text = "Benutzerinformationen schreiben..." };
            this.kalibriedatumToolStripMenuItem = new ToolStripMenuItem { Name = "kalibriedatumToolStripMenuItem", Text = "Kalibrierdatum" };
            this.logdatenspeicherEinlsesenToolStripMenuItem = new ToolStripMenuItem { Name = "logdatenspeicherEinlsesenToolStripMenuItem", Text = "Logdatenspeicher einlesen" };
            this.logdatenspeicherLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "logdatenspeicherLöschenToolStripMenuItem", Text = "Logdatenspeicher löschen" };
            this.zeitkorrekturDerMessdatenToolStripMenuItem = new ToolStripMenuItem { Name = "zeitkorrekturDerMessdatenToolStripMenuItem", Text = "Zeitkorrektur der Messdaten..." };
            this.datenReduzierenToolStripMenuItem1 = new ToolStripMenuItem { Name = "datenReduzierenToolStripMenuItem1", Text = "Daten reduzieren..." };
            this.datenbankpflegeToolStripMenuItem = new ToolStripMenuItem { Name = "datenbankpflegeToolStripMenuItem", Text = "Datenbankpflege" };
            this.messkanalanlegenToolStripMenuItem = new ToolStripMenuItem { Name = "messkanalanlegenToolStripMenuItem", Text = "Messkanal anlegen..." };
            this.regelparameterToolStripMenuItem = new ToolStripMenuItem { Name = "regelparameterToolStripMenuItem", Text = "Regelparameter..." };
            this.templateAnwendenToolStripMenuItem = new ToolStripMenuItem { Name = "templateAnwendenToolStripMenuItem", Text = "Template anwenden..." };
            this.profiluebertragenToolStripMenuItem = new ToolStripMenuItem { Name = "profiluebertragenToolStripMenuItem", Text = "Profil übertragen" };
            this.firmwareÜbertragenToolStripMenuItem = new ToolStripMenuItem { Name = "firmwareÜbertragenToolStripMenuItem", Text = "Firmware übertragen..." };
            this.toolStripComboBox_Repeater = new ToolStripComboBox { Name = "toolStripComboBox_Repeater", DropDownStyle = ComboBoxStyle.DropDownList };
            this.toolStripMenuItem_InternalStartDate = new ToolStripMenuItem { Name = "toolStripMenuItem_InternalStartDate", Text = "Internes Startdatum..." };
            this.toolStripMenuItem_Modul_Batteriewechsel = new ToolStripMenuItem { Name = "toolStripMenuItem_Modul_Batteriewechsel", Text = "Batteriewechsel..." };
            this.ModulVergleichsgrafikToolStripMenuItem = new ToolStripMenuItem { Name = "ModulVergleichsgrafikToolStripMenuItem", Text = "Vergleichsgrafik..." };
            this.KontextVergleichstabelleToolStripMenuItem = new ToolStripMenuItem { Name = "KontextVergleichstabelleToolStripMenuItem", Text = "Vergleichstabelle..." };
            this.ModulBerichtToolStripMenuItem = new ToolStripMenuItem { Name = "ModulBerichtToolStripMenuItem", Text = "Bericht..." };
            this.ModulmeldungenDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "ModulmeldungenDruckenToolStripMenuItem", Text = "Meldungen drucken..." };
            this.messdatenExportierenToolStripMenuItem2 = new ToolStripMenuItem { Name = "messdatenExportierenToolStripMenuItem2", Text = "Messdaten exportieren..." };
            this.ModulArchivLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "ModulArchivLöschenToolStripMenuItem", Text = "Archiv löschen" };
            this.ModulZeitplanZuordnenToolStripMenuItem = new ToolStripMenuItem { Name = "ModulZeitplanZuordnenToolStripMenuItem", Text = "Zeitplan zuordnen" };
            this.modulumbenennenToolStripMenuItem = new ToolStripMenuItem { Name = "modulumbenennenToolStripMenuItem", Text = "Umbenennen..." };
            this.modulAustauschenToolStripMenuItem = new ToolStripMenuItem { Name = "modulAustauschenToolStripMenuItem", Text = "Austauschen..." };
            this.verschiebenToolStripMenuItem = new ToolStripMenuItem { Name = "verschiebenToolStripMenuItem", Text = "Verschieben..." };
            this.modulLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "modulLöschenToolStripMenuItem", Text = "Löschen" };
            this.etikettDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "etikettDruckenToolStripMenuItem", Text = "Etikett drucken" };
            this.contextMenuStrip_Messkanal = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_Messkanal" };
            this.aktivToolStripMenuItem = new ToolStripMenuItem { Name = "aktivToolStripMenuItem", Text = "Aktiv" };
            this.grenzwerteEingebenToolStripMenuItem3 = new ToolStripMenuItem { Name = "grenzwerteEingebenToolStripMenuItem3", Text = "Grenzwerte eingeben..." };
            this.ZaehlerParametrierenToolStripMenuItem = new ToolStripMenuItem { Name = "ZaehlerParametrierenToolStripMenuItem", Text = "Zähler parametrieren..." };
            this.analogeingangParametrierenToolStripMenuItem = new ToolStripMenuItem { Name = "analogeingangParametrierenToolStripMenuItem", Text = "Analogeingang parametrieren..." };
            this.ordinatenachseParametrierenToolStripMenuItem = new ToolStripMenuItem { Name = "ordinatenachseParametrierenToolStripMenuItem", Text = "Ordinatenachse parametrieren..." };
            this.virtuellenKanalAnlegenToolStripMenuItem = new ToolStripMenuItem { Name = "virtuellenKanalAnlegenToolStripMenuItem", Text = "Virtuellen Kanal anlegen..." };
            this.virtuellenKanalEditierenToolStripMenuItem = new ToolStripMenuItem { Name = "virtuellenKanalEditierenToolStripMenuItem", Text = "Virtuellen Kanal bearbeiten..." };
            this.virtuelleParameterKopierenToolStripMenuItem = new ToolStripMenuItem { Name = "virtuelleParameterKopierenToolStripMenuItem", Text = "Virtuelle Parameter kopieren" };
            this.virtuelleParameterEinfügenToolStripMenuItem = new ToolStripMenuItem { Name = "virtuelleParameterEinfügenToolStripMenuItem", Text = "Virtuelle Parameter einfügen" };
            this.MesskanalUmbenennenToolStripMenuItem = new ToolStripMenuItem { Name = "MesskanalUmbenennenToolStripMenuItem", Text = "Umbenennen..." };
            this.MesskanalLoeschenToolStripMenuItem = new ToolStripMenuItem { Name = "MesskanalLoeschenToolStripMenuItem", Text = "Löschen" };
            this.MesskanalArchivLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "MesskanalArchivLöschenToolStripMenuItem", Text = "Archiv löschen" };
            this.nullwerteLöschenToolStripMenuItem = new ToolStripMenuItem { Name = "nullwerteLöschenToolStripMenuItem", Text = "Nullwerte löschen", Visible = false };
            this.mioMessdatenErzeugenToolStripMenuItem = new ToolStripMenuItem { Name = "mioMessdatenErzeugenToolStripMenuItem", Text = "Eine Million Messdaten erzeugen" };
            this.MesskanalZeitplanZuordnenToolStripMenuItem = new ToolStripMenuItem { Name = "MesskanalZeitplanZuordnenToolStripMenuItem", Text = "Zeitplan zuordnen" };
            this.messdatenExportierenToolStripMenuItem3 = new ToolStripMenuItem { Name = "messdatenExportierenToolStripMenuItem3", Text = "Messdaten exportieren..." };
            this.MesskanalmeldungenDruckenToolStripMenuItem = new ToolStripMenuItem { Name = "MesskanalmeldungenDruckenToolStripMenuItem", Text = "Meldungen drucken..." };
            this.BerichtToolStripMenuItem3 = new ToolStripMenuItem { Name = "BerichtToolStripMenuItem3", Text = "Bericht..." };
            this.contextMenuStrip_Meldungen = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_Meldungen" };
            this.ToolStripMenuItem_Meldungen_Quittieren = new ToolStripMenuItem { Name = "ToolStripMenuItem_Meldungen_Quittieren", Text = "Quittieren" };
            this.toolStripMenuItem_Meldungen_Loeschen = new ToolStripMenuItem { Name = "toolStripMenuItem_Meldungen_Loeschen", Text = "Löschen" };
            this.contextMenuStrip_Tabelle = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_Tabelle" };
            this.TabelleLoeschenToolStripMenuItem = new ToolStripMenuItem { Name = "TabelleLoeschenToolStripMenuItem", Text = "Löschen" };
            this.contextMenuStrip_VergleichsVorlage = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_VergleichsVorlage" };
            this.toolStripMenuItem_DeleteVorlage = new ToolStripMenuItem { Name = "toolStripMenuItem_DeleteVorlage", Text = "Vorlage löschen" };
            this.abbrechenToolStripMenuItem = new ToolStripMenuItem { Name = "abbrechenToolStripMenuItem", Text = "Abbrechen" };
            this.statusStrip_main = new StatusStrip { Name = "statusStrip_main" };
            this.toolStripStatusLabel_Infos = new ToolStripStatusLabel { Name = "toolStripStatusLabel_Infos", Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            this.toolStripStatusLabel_online = new ToolStripStatusLabel { Name = "toolStripStatusLabel_online", Text = "Online", ForeColor = SystemColors.GrayText };
            this.toolStripStatusLabel_alarm = new ToolStripStatusLabel { Name = "toolStripStatusLabel_alarm", Text = "Alarm", ForeColor = SystemColors.GrayText };
            this.toolStripStatusLabel_Manupulationsprüfung = new ToolStripStatusLabel { Name = "toolStripStatusLabel_Manupulationsprüfung", Text = "Manipulationsprüfung", ForeColor = SystemColors.GrayText };
            this.toolStripStatusLabel_TTPstatus = new ToolStripStatusLabel { Name = "toolStripStatusLabel_TTPstatus", Text = "TTP", DoubleClickEnabled = true };
            this.toolStripStatusLabel_TTRPoll = new ToolStripStatusLabel { Name = "toolStripStatusLabel_TTRPoll", Text = "TTR-Poll", ForeColor = SystemColors.GrayText };
            this.toolStripStatusLabel_DeltaRechnerPoll = new ToolStripStatusLabel { Name = "toolStripStatusLabel_DeltaRechnerPoll", Text = "Delta-Rechner-Poll", ForeColor = SystemColors.GrayText };
            this.toolStripStatusLabel_Timeplan = new ToolStripStatusLabel { Name = "toolStripStatusLabel_Timeplan", Text = "Zeitplan", ForeColor = SystemColors.GrayText };
            this.toolStripSplitButton_Zoom = new ToolStripSplitButton { Name = "toolStripSplitButton_Zoom", Text = "Zoom", Visible = false };
            this.tagToolStripMenuItem = new ToolStripMenuItem { Name = "tagToolStripMenuItem", Text = "Tag" };
            this.wocheToolStripMenuItem = new ToolStripMenuItem { Name = "wocheToolStripMenuItem", Text = "Woche" };
            this.monatToolStripMenuItem = new ToolStripMenuItem { Name = "monatToolStripMenuItem", Text = "Monat" };
            this.quarterToolStripMenuItem = new ToolStripMenuItem { Name = "quarterToolStripMenuItem", Text = "Quartal" };
            this.allesToolStripMenuItem = new ToolStripMenuItem { Name = "allesToolStripMenuItem", Text = "Alles" };
            this.toolStripSplitButton_Aktualisieren = new ToolStripSplitButton { Name = "toolStripSplitButton_Aktualisieren", Text = "Aktualisieren", Visible = false };
            this.statusStrip_Action = new StatusStrip { Name = "statusStrip_Action" };
            this.toolStripStatusLabel_space1 = new ToolStripStatusLabel { Name = "toolStripStatusLabel_space1", Spring = true };
            this.toolStripStatusLabel_action = new ToolStripStatusLabel { Name = "toolStripStatusLabel_action" };
            this.progressBar_main = new ToolStripProgressBar { Name = "progressBar_main" };
            this.menuStrip_Main.Items.AddRange(new ToolStripItem[] {
                this.dateiToolStripMenuItem, this.messdatenToolStripMenuItem, this.anzeigeToolStripMenuItem, this.modusToolStripMenuItem,
                this.updateToolStripMenuItem, this.helpToolStripMenuItem });
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.projektToolStripMenuItem, this.standortToolStripMenuItem, this.modulToolStripMenuItem, this.toolStripMenuItem_trenn1,
                this.grafikDruckenToolStripMenuItem, this.tabelleDruckenToolStripMenuItem, this.übersichtDruckenToolStripMenuItem,
                this.erweiterteÜbersichtDruckenToolStripMenuItem, this.meldungenDruckenToolStripMenuItem, this.grafikspeichernToolStripMenuItem,
                this.grafikSpeichernunterToolStripMenuItem, this.meldungenSpeichernToolStripMenuItem, this.analyseSpeichernToolStripMenuItem,
                this.toolStripMenuItem_trenn2, this.passwortÄndernToolStripMenuItem, this.beendenToolStripMenuItem });
            this.projektToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ProjektNeuToolStripMenuItem, this.ProjektLoeschenToolStripMenuItem, this.einlagernToolStripMenuItem, this.auslagernToolStripMenuItem,
                this.importierenToolStripMenuItem, this.ProjektExportierenMenue, this.erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem,
                this.exportFürDenAlnoNexAnalyzerToolStripMenuItem, this.datenbankverzeichnisToolStripMenuItem });
            this.ProjektExportierenMenue.DropDownItems.AddRange(new ToolStripItem[] { this.projektExportierenToolStripMenuItem });
            this.datenbankverzeichnisToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripTextBox_Datenbankverzeichnis });
            this.standortToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.StandortNeuToolStripMenuItem, this.StandortLoeschenToolStripMenuItem });
            this.modulToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.modulNeuToolStripMenuItem, this.neuAbfrageToolStripMenuItem, this.modulLoeschenToolStripMenuItem, this.umbenennenToolStripMenuItem });
            this.messdatenToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.exportierenToolStripMenuItem, this.reduzierenToolStripMenuItem, this.logspeicherLöschenToolStripMenuItem, this.debugauslesungToolStripMenuItem,
                this.alarmmeldungenErzeugenToolStripMenuItem, this.moduleinstellungenZwischenspeichernToolStripMenuItem, this.importStartdatenToolStripMenuItem,
                this.feiertagslisteToolStripMenuItem, this.ausreißerLöschenToolStripMenuItem, this.messdatenAnalysierenToolStripMenuItem });
            this.messdatenAnalysierenToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ausfallanalyseToolStripMenuItem, this.resetanalyseToolStripMenuItem });
            this.anzeigeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.übersichtToolStripMenuItem, this.vergleichsgrafikToolStripMenuItem, this.vergleichstabelleToolStripMenuItem, this.zoomToolStripMenuItem,
                this.carpetPlotToolStripMenuItem, this.gradFahrenheitToolStripMenuItem, this.toolStripComboBox_Sprache });
            this.übersichtToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.AnzeigeÜbersichtPlatziertToolStripMenuItem, this.unbekanntToolStripMenuItem, this.nuraufgeklapptToolStripMenuItem,
                this.ZeigeStammdatenToolStripMenuItem });
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ZoomTag, this.ZoomWoche, this.ZoomMonat, this.quarterZoomToolStripMenuItem, this.ZoomAlles });
            this.carpetPlotToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.anzeigenskalaToolStripMenuItem, this.grenzwertskalaToolStripMenuItem, this.farbGrenzSchärfeToolStripMenuItem });
            this.farbGrenzSchärfeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripComboBox_CarpetSharpen });
            this.modusToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.onlineToolStripMenuItem, this.receiverToolStripMenuItem, this.receiverüberwachungToolStripMenuItem, this.alarmToolStripMenuItem,
                this.alarmweiterleitungToolStripMenuItem, this.manupulationsprüfungToolStripMenuItem, this.repeaterToolStripMenuItem,
                this.inbetriebnahmeToolStripMenuItem, this.toolStripTextBox_Inbetriebnahmeintervall, this.toolStripComboBox_Inbetriebnahmeintervall,
                this.toolStripTextBox_Funkkanal, this.toolStripComboBox_Funkkanal, this.toolStripComboBox_Boost });
            this.updateToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.firmwareReceiverUndRepeaterToolStripMenuItem, this.firmwareConfiguratorToolStripMenuItem, this.firmwareTCheckerToolStripMenuItem,
                this.softwareAlnoNexLogItToolStripMenuItem });
            this.contextMenuStrip_treeViewMain_Projekt.Items.AddRange(new ToolStripItem[] {
                this.ProjektAktivToolStripMenuItem, this.neuerStandortToolStripMenuItem, this.neuerStandortWieSchabloneToolStripMenuItem,
                this.standortImportierenToolStripMenuItem, this.löschenToolStripMenuItem, this.auslagernToolStripMenuItem1,
                this.ProjektArchivLöschenToolStripMenuItem, this.datenReduzierenToolStripMenuItem, this.datenbankReduzierenToolStripMenuItem,
                this.messdatenExportierenToolStripMenuItem, this.regelparameterToolStripMenuItemProjekt, this.AlarmKonfigurationToolStripMenuItem,
                this.StammdatenToolStripMenuItem, this.virtuelleParameterToolStripMenuItem, this.ZeitplanToolStripMenuItem, this.datenbankToolStripMenuItem,
                this.berichtToolStripMenuItem, this.vergleichsgrafikVorlageToolStripMenuItem, this.vergleichstabelleVorlageToolStripMenuItem,
                this.ProjektmedlungenDruckenToolStripMenuItem, this.ProjektAlleAufklappenToolStripMenuItem, this.ProjektAlleZuklappenToolStripMenuItem,
                this.installationToolToolStripMenuItem });
            this.virtuelleParameterToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.virtuelleTPexportierenToolStripMenuItem, this.virtuelleTPimportierenToolStripMenuItem });
            this.ZeitplanToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ZeitplanAnlegenToolStripMenuItem, this.ZeitplanBearbeitenToolStripMenuItem, this.ZeitplanÜbersichtToolStripMenuItem,
                this.ProjektZeitplanZuordnenToolStripMenuItem });
            this.datenbankToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.backupAnlegenToolStripMenuItem, this.projektdatenArchivierenToolStripMenuItem, this.toolStripTextBox_DeleteOlderData,
                this.toolStripComboBox_DeleteOlderData, this.createStartDatesFileToolStripMenuItem });
            this.installationToolToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.installationToolExportToolStripMenuItem, this.etikettenFürAlleStandorteDruckenToolStripMenuItem,
                this.etikettenDirektruckToolStripMenuItemProjekt, this.toolStripSeparator1 });
            this.contextMenuStrip_treeViewMain_Standort.Items.AddRange(new ToolStripItem[] {
                this.standortUmbenennenToolStripMenuItem, this.standortLöschenToolStripMenuItem, this.StandortArchivlöschenToolStripMenuItem,
                this.datenReduzierenToolStripMenuItem2, this.messdatenExportierenToolStripMenuItem1, this.modulAnlegenToolStripMenuItem,
                this.modulAnlegenAbfrageToolStripMenuItem, this.alsSchabloneVerwendenToolStripMenuItem, this.regelparameterToolStripMenuItemStandort,
                this.TCBProfildefinitionToolStripMenuItem, this.berichtToolStripMenuItem1, this.StandortZeitplanZuordnenToolStripMenuItem,
                this.StandortmeldungenDruckenToolStripMenuItem, this.StandortAlleAufklappenToolStripMenuItem, this.StandortAlleZuklappenToolStripMenuItem,
                this.toolStripMenuItem_SiteInstalllTool, this.lVRToolStripMenuItem, this.empfangsstationToolStripMenuItem });
            this.toolStripMenuItem_SiteInstalllTool.DropDownItems.AddRange(new ToolStripItem[] {
                this.exportFürInstallationstoolToolStripMenuItem, this.etikettenDruckenToolStripMenuItem, this.etikettenDirektruckToolStripMenuItem });
            this.lVRToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.automatischeAuslesungToolStripMenuItem, this.LVRkonfigurierenToolStripMenuItem, this.konfigurationAuslesenToolStripMenuItem,
                this.werteAuslesenToolStripMenuItem, this.initialauslesungToolStripMenuItem, this.logdatenLöschenToolStripMenuItem,
                this.erzeugeTestMailsToolStripMenuItem, this.mailboxabfrageToolStripMenuItem, this.LVRLogdatenEchtzeitabfrageToolStripMenuItem,
                this.toolStripTextBox_HilfstextLVRIpAdresse, this.toolStripTextBox_automatischeLVRAuslesungIpAdresse });
            this.empfangsstationToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.TTRkonfigurierenToolStripMenuItem, this.automatischeAuslesungTTRToolStripMenuItem1, this.speicherkarteEinlesenToolStripMenuItem,
                this.initialeinlesungToolStripMenuItem, this.logdatenabfrageanalyseToolStripMenuItem, this.TTRLogdatenEchtzeitabfrageToolStripMenuItem,
                this.modbusregisterToolStripMenuItem, this.toolStripTextBox_HilfstextComPort, this.toolStripComboBox_automatischeTTRAuslesungCOMPort,
                this.toolStripTextBox_HilfstextBaudrate, this.toolStripComboBox_automatischeTTRAuslesungBaudrate, this.toolStripTextBox_HilfstextModbusAdresse,
                this.toolStripComboBox_automatischeTTRAuslesungModbusadresse, this.toolStripTextBox_HilfstextIpAdresse,
                this.toolStripTextBox_automatischeTTRAuslesungIpAdresse });
            this.contextMenuStrip_Modul.Items.AddRange(new ToolStripItem[] {
                this.platziertToolStripMenuItem, this.statusanzeigeToolStripMenuItem, this.modulzustandToolStripMenuItem, this.rTCSetzenToolStripMenuItem,
                this.schreibeZusatzinformationenToolStripMenuItem, this.schreibeBenutzerinformationenToolStripMenuItem, this.kalibriedatumToolStripMenuItem,
                this.logdatenspeicherEinlsesenToolStripMenuItem, this.logdatenspeicherLöschenToolStripMenuItem, this.zeitkorrekturDerMessdatenToolStripMenuItem,
                this.datenReduzierenToolStripMenuItem1, this.datenbankpflegeToolStripMenuItem, this.messkanalanlegenToolStripMenuItem,
                this.regelparameterToolStripMenuItem, this.templateAnwendenToolStripMenuItem, this.profiluebertragenToolStripMenuItem,
                this.firmwareÜbertragenToolStripMenuItem, this.toolStripComboBox_Repeater, this.toolStripMenuItem_InternalStartDate,
                this.toolStripMenuItem_Modul_Batteriewechsel, this.ModulVergleichsgrafikToolStripMenuItem, this.KontextVergleichstabelleToolStripMenuItem,
                this.ModulBerichtToolStripMenuItem, this.ModulmeldungenDruckenToolStripMenuItem, this.messdatenExportierenToolStripMenuItem2,
                this.ModulArchivLöschenToolStripMenuItem, this.ModulZeitplanZuordnenToolStripMenuItem, this.modulumbenennenToolStripMenuItem,
                this.modulAustauschenToolStripMenuItem, this.verschiebenToolStripMenuItem, this.modulLöschenToolStripMenuItem, this.etikettDruckenToolStripMenuItem });
            this.modulzustandToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ModulRunToolStripMenuItem, this.ModulStopToolStripMenuItem, this.logOnToolStripMenuItem, this.logOffToolStripMenuItem,
                this.toolStripTextBox_Sendeintervall, this.sendeintervallToolStripMenuItem, this.toolStripTextBox_Spontanmeldung, this.spontanmeldungToolStripMenuItem });
            this.contextMenuStrip_Messkanal.Items.AddRange(new ToolStripItem[] {
                this.aktivToolStripMenuItem, this.grenzwerteEingebenToolStripMenuItem3, this.ZaehlerParametrierenToolStripMenuItem,
                this.analogeingangParametrierenToolStripMenuItem, this.ordinatenachseParametrierenToolStripMenuItem, this.virtuellenKanalAnlegenToolStripMenuItem,
                this.virtuellenKanalEditierenToolStripMenuItem, this.virtuelleParameterKopierenToolStripMenuItem, this.virtuelleParameterEinfügenToolStripMenuItem,
                this.MesskanalUmbenennenToolStripMenuItem, this.MesskanalLoeschenToolStripMenuItem, this.MesskanalArchivLöschenToolStripMenuItem,
                this.nullwerteLöschenToolStripMenuItem, this.mioMessdatenErzeugenToolStripMenuItem, this.MesskanalZeitplanZuordnenToolStripMenuItem,
                this.messdatenExportierenToolStripMenuItem3, this.MesskanalmeldungenDruckenToolStripMenuItem, this.BerichtToolStripMenuItem3 });
            // A placeholder each, so these submenus open; their DropDownOpening handlers replace it by the project's time plans.
            this.StandortZeitplanZuordnenToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            this.ModulZeitplanZuordnenToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            this.MesskanalZeitplanZuordnenToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            this.contextMenuStrip_Meldungen.Items.AddRange(new ToolStripItem[] { this.ToolStripMenuItem_Meldungen_Quittieren, this.toolStripMenuItem_Meldungen_Loeschen });
            this.contextMenuStrip_Tabelle.Items.AddRange(new ToolStripItem[] { this.TabelleLoeschenToolStripMenuItem });
            this.contextMenuStrip_VergleichsVorlage.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem_DeleteVorlage, this.abbrechenToolStripMenuItem });
            this.statusStrip_main.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel_Infos, this.toolStripStatusLabel_online, this.toolStripStatusLabel_alarm, this.toolStripStatusLabel_Manupulationsprüfung,
                this.toolStripStatusLabel_TTPstatus, this.toolStripStatusLabel_TTRPoll, this.toolStripStatusLabel_DeltaRechnerPoll,
                this.toolStripStatusLabel_Timeplan, this.toolStripSplitButton_Zoom, this.toolStripSplitButton_Aktualisieren });
            this.toolStripSplitButton_Zoom.DropDownItems.AddRange(new ToolStripItem[] {
                this.tagToolStripMenuItem, this.wocheToolStripMenuItem, this.monatToolStripMenuItem, this.quarterToolStripMenuItem, this.allesToolStripMenuItem });
            this.statusStrip_Action.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel_space1, this.toolStripStatusLabel_action, this.progressBar_main });
            // 
            // Komponenten
            // 
            this.toolTip_Main = new ToolTip(this.components);
            this.imageList_treeView = new ImageList(this.components);
            // Tree icons 0–7 (ImageIndex of the nodes): blank placeholders.
            for (int i = 0; i < 8; i++)
                this.imageList_treeView.Images.Add(new Bitmap(16, 16));
            this.timer_StartApplication = new Timer(this.components) { Interval = 100 };
            this.timer_renewVisibleScreen = new Timer(this.components) { Interval = 100 };
            this.timer_Sort_Uebersicht = new Timer(this.components) { Interval = 500 };
            this.timerAddChartToolTip = new Timer(this.components) { Interval = 500 };
            this.timer_scrollToEnd = new Timer(this.components) { Interval = 100 };
            this.timer_Grenzwertcheck = new Timer(this.components) { Interval = 1000 };
            this.timer_signalqualität = new Timer(this.components) { Interval = 10000 };
            this.timer_pollLVR = new Timer(this.components) { Interval = 1000, Enabled = true };
            this.timer_dbCheckFillLevel = new Timer(this.components) { Interval = 10000, Enabled = true };
            this.BackgroundShowTable = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this.BackgroundShowGraph = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this.openFileDialog_DB_Import = new OpenFileDialog();
            this.openFileDialog_Einlagerung = new OpenFileDialog { Multiselect = true };
            this.openFileDialog_Speicherkarte = new OpenFileDialog { Title = "Speicherkarte einlesen" };
            this.openFileDialog_TCBFirmware = new OpenFileDialog { Title = "T-Checker-Firmware" };
            this.openFileDialog_TCBtemplate = new OpenFileDialog { Title = "TCB-Profildefinition" };
            this.saveFileDialog_Main = new SaveFileDialog();
            this.saveFileDialog_Analyse = new SaveFileDialog { Filter = "CSV-Datei|*.csv" };
            this.printPreviewDialog = new PrintPreviewDialog { Name = "printPreviewDialog" };
            // 
            // Baum links, Reiter rechts
            // 
            this.treeView_Main = new TreeView { Name = "treeView_Main", Dock = DockStyle.Fill, AllowDrop = true, ImageList = this.imageList_treeView, TabIndex = 0 };
            this.tabControl_Main = new TabControl { Name = "tabControl_Main", Dock = DockStyle.Fill, TabIndex = 1 };
            this.tabPage_Übersicht = new TabPage { Name = "tabPage_Übersicht", Text = "Übersicht" };
            this.tabPage_Graph = new TabPage { Name = "tabPage_Graph", Text = "Grafik" };
            this.tabPage_Tabelle = new TabPage { Name = "tabPage_Tabelle", Text = "Tabelle" };
            this.tabPage_Meldungen = new TabPage { Name = "tabPage_Meldungen", Text = "Meldungen" };
            this.tabPage_Statistik = new TabPage { Name = "tabPage_Statistik", Text = "Statistik", Padding = new Padding(3, 36, 3, 3) };
            this.tabPage_TTRE = new TabPage { Name = "tabPage_TTRE", Text = "Receiver und Repeater" };
            this.tabPage_Debug = new TabPage { Name = "tabPage_Debug", Text = "Debug" };
            this.splitContainer_Main = new SplitContainer { Name = "splitContainer_Main", Dock = DockStyle.Fill, Size = new Size(1200, 680) };
            this.splitContainer_Main.SplitterDistance = 280;
            this.splitContainer_Main.Panel1.Controls.Add(this.treeView_Main);
            this.splitContainer_Main.Panel2.Controls.Add(this.tabControl_Main);
            this.tabControl_Main.TabPages.AddRange(new TabPage[] {
                this.tabPage_Übersicht, this.tabPage_Graph, this.tabPage_Tabelle, this.tabPage_Meldungen, this.tabPage_Statistik, this.tabPage_TTRE, this.tabPage_Debug });
            // 
            // Übersicht: 13 Spalten in dieser Reihenfolge (Spalte 4, 11 und 12 werden über den Index gelesen)
            // 
            this.dataGridView_Übersicht = new DataGridView { Name = "dataGridView_Übersicht", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.Projekt = new DataGridViewTextBoxColumn { Name = "Projekt", HeaderText = "Projekt" };
            this.Standort = new DataGridViewTextBoxColumn { Name = "Standort", HeaderText = "Standort" };
            this.Seriennummer = new DataGridViewTextBoxColumn { Name = "Seriennummer", HeaderText = "Seriennummer" };
            this.Modulbezeichnung = new DataGridViewTextBoxColumn { Name = "Modulbezeichnung", HeaderText = "Modulbezeichnung" };
            this.Zeitstempel = new DataGridViewTextBoxColumn { Name = "Zeitstempel", HeaderText = "Zeitstempel" };
            this.Messwert_Kanal_0 = new DataGridViewTextBoxColumn { Name = "Messwert_Kanal_0", HeaderText = "Messwert Kanal 0" };
            this.Messwert_Kanal_1 = new DataGridViewTextBoxColumn { Name = "Messwert_Kanal_1", HeaderText = "Messwert Kanal 1" };
            this.Feldstärke = new DataGridViewTextBoxColumn { Name = "Feldstärke", HeaderText = "Feldstärke" };
            this.Column_Grenzwerte = new DataGridViewTextBoxColumn { Name = "Column_Grenzwerte", HeaderText = "Grenzwerte" };
            this.Column_Startdatum = new DataGridViewTextBoxColumn { Name = "Column_Startdatum", HeaderText = "Startdatum" };
            this.Column_Batterie = new DataGridViewTextBoxColumn { Name = "Column_Batterie", HeaderText = "Batterie" };
            this.Column_Übertragungsqualität = new DataGridViewTextBoxColumn { Name = "Column_Übertragungsqualität", HeaderText = "Übertragungsqualität", Visible = false };
            this.Column_ModulID = new DataGridViewTextBoxColumn { Name = "Column_ModulID", HeaderText = "Modul-ID", Visible = false };
            this.dataGridView_Übersicht.Columns.AddRange(new DataGridViewColumn[] {
                this.Projekt, this.Standort, this.Seriennummer, this.Modulbezeichnung, this.Zeitstempel, this.Messwert_Kanal_0, this.Messwert_Kanal_1,
                this.Feldstärke, this.Column_Grenzwerte, this.Column_Startdatum, this.Column_Batterie, this.Column_Übertragungsqualität, this.Column_ModulID });
            this.tabPage_Übersicht.Controls.Add(this.dataGridView_Übersicht);
            // 
            // Grafik (die Reihen legt der Code an)
            // 
            this.chart_main = new Chart { Name = "chart_main", Dock = DockStyle.Fill };
            this.chart_main.ChartAreas.Add("ChartArea1");
            this.chart_main.Legends.Add(new Legend { Name = "Legend1" });
            this.chart_main.Titles.Add(new Title { Name = "Title_modulinfo", Visible = false });
            this.tabPage_Graph.Controls.Add(this.chart_main);
            // 
            // Tabelle (Spalten aus Class_Tabelle_Row.SetColumns)
            // 
            this.dataGridView_Tabellenansicht = new DataGridView { Name = "dataGridView_Tabellenansicht", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, ContextMenuStrip = this.contextMenuStrip_Tabelle };
            this.tabPage_Tabelle.Controls.Add(this.dataGridView_Tabellenansicht);
            // 
            // Meldungen: 16 Spalten in dieser Reihenfolge (nach Spalte 0 sortiert); nur die Bemerkung ist editierbar
            // 
            this.dataGridView_meldungen = new DataGridView { Name = "dataGridView_meldungen", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            this.Column_Meldung_Zeitstempel = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Zeitstempel", HeaderText = "Zeitstempel", ReadOnly = true };
            this.Column_Meldung_Projekt = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Projekt", HeaderText = "Projekt", ReadOnly = true };
            this.Column_Meldung_Standort = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Standort", HeaderText = "Standort", ReadOnly = true };
            this.Column_Meldung_Modulbezeichnung = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Modulbezeichnung", HeaderText = "Modulbezeichnung", ReadOnly = true };
            this.Column_Meldung_Seriennummer = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Seriennummer", HeaderText = "Seriennummer", ReadOnly = true };
            this.Column_Meldung_Kanal = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Kanal", HeaderText = "Kanal", ReadOnly = true };
            this.Column_Meldung_Meldung = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Meldung", HeaderText = "Meldung", ReadOnly = true };
            this.Column_Meldung_Wert = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Wert", HeaderText = "Wert", ReadOnly = true };
            this.Column_Einheit = new DataGridViewTextBoxColumn { Name = "Column_Einheit", HeaderText = "Einheit", ReadOnly = true };
            this.Column_Meldung_GwMin = new DataGridViewTextBoxColumn { Name = "Column_Meldung_GwMin", HeaderText = "Grenzwert min.", ReadOnly = true };
            this.Column_Meldung_GwMax = new DataGridViewTextBoxColumn { Name = "Column_Meldung_GwMax", HeaderText = "Grenzwert max.", ReadOnly = true };
            this.Column_Meldung_Quittiert = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Quittiert", HeaderText = "Quittiert", ReadOnly = true };
            this.Column_Meldung_Quittieren = new DataGridViewButtonColumn { Name = "Column_Meldung_Quittieren", HeaderText = "Quittieren" };
            this.Column_Meldung_Bemerkung = new DataGridViewTextBoxColumn { Name = "Column_Meldung_Bemerkung", HeaderText = "Bemerkung" };
            this.Column_ID = new DataGridViewTextBoxColumn { Name = "Column_ID", HeaderText = "ID", ReadOnly = true, Visible = false };
            this.Column_Alarm = new DataGridViewCheckBoxColumn { Name = "Column_Alarm", HeaderText = "Alarm", ReadOnly = true, Visible = false };
            this.dataGridView_meldungen.Columns.AddRange(new DataGridViewColumn[] {
                this.Column_Meldung_Zeitstempel, this.Column_Meldung_Projekt, this.Column_Meldung_Standort, this.Column_Meldung_Modulbezeichnung,
                this.Column_Meldung_Seriennummer, this.Column_Meldung_Kanal, this.Column_Meldung_Meldung, this.Column_Meldung_Wert, this.Column_Einheit,
                this.Column_Meldung_GwMin, this.Column_Meldung_GwMax, this.Column_Meldung_Quittiert, this.Column_Meldung_Quittieren,
                this.Column_Meldung_Bemerkung, this.Column_ID, this.Column_Alarm });
            this.tabPage_Meldungen.Controls.Add(this.dataGridView_meldungen);
            // 
            // Statistik: Betrachtungszeitraum oben, Tabelle darunter (5 Spalten)
            // 
            this.label_Betrachtungszeitraum_von = new Label { Name = "label_Betrachtungszeitraum_von", Text = "Betrachtungszeitraum von:", AutoSize = true, Location = new Point(8, 12) };
            this.dateTimePicker_Statistik_von = new DateTimePicker { Name = "dateTimePicker_Statistik_von", Location = new Point(180, 8), Width = 110, TabIndex = 0 };
            this.label_Betrachtungszeitraum_bis = new Label { Name = "label_Betrachtungszeitraum_bis", Text = "bis:", AutoSize = true, Location = new Point(305, 12) };
            this.dateTimePicker_Statistik_bis = new DateTimePicker { Name = "dateTimePicker_Statistik_bis", Location = new Point(340, 8), Width = 110, TabIndex = 1 };
            this.dataGridView_Statistic = new DataGridView { Name = "dataGridView_Statistic", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, TabIndex = 2 };
            this.Column_Statistik_Projekt = new DataGridViewTextBoxColumn { Name = "Column_Statistik_Projekt", HeaderText = "Projekt" };
            this.Column_Statistik_Standort = new DataGridViewTextBoxColumn { Name = "Column_Statistik_Standort", HeaderText = "Standort" };
            this.Column_Statistik_Modul = new DataGridViewTextBoxColumn { Name = "Column_Statistik_Modul", HeaderText = "Modul" };
            this.Column_Statistik_Signalstärke = new DataGridViewTextBoxColumn { Name = "Column_Statistik_Signalstärke", HeaderText = "Signalstärke" };
            this.Column_Statistik_Telegrammanalyse = new DataGridViewTextBoxColumn { Name = "Column_Statistik_Telegrammanalyse", HeaderText = "Telegrammanalyse" };
            this.dataGridView_Statistic.Columns.AddRange(new DataGridViewColumn[] {
                this.Column_Statistik_Projekt, this.Column_Statistik_Standort, this.Column_Statistik_Modul, this.Column_Statistik_Signalstärke, this.Column_Statistik_Telegrammanalyse });
            this.tabPage_Statistik.Controls.AddRange(new Control[] {
                this.dataGridView_Statistic, this.label_Betrachtungszeitraum_von, this.dateTimePicker_Statistik_von, this.label_Betrachtungszeitraum_bis, this.dateTimePicker_Statistik_bis });
            // 
            // Receiver & Repeater: Modultabelle oben (10 Spalten), Verbindung, Befehle und Konsolenausgabe unten
            // 
            this.splitContainer_TTRE = new SplitContainer { Name = "splitContainer_TTRE", Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2, Size = new Size(800, 560) };
            this.splitContainer_TTRE.SplitterDistance = 266;
            this.dataGridView_TTRE = new DataGridView { Name = "dataGridView_TTRE", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true };
            this.Column_Seriennummer = new DataGridViewTextBoxColumn { Name = "Column_Seriennummer", HeaderText = "Seriennummer" };
            this.Column_Modulbezeichnung = new DataGridViewTextBoxColumn { Name = "Column_Modulbezeichnung", HeaderText = "Modulbezeichnung" };
            this.Column_Empfanfsstation = new DataGridViewTextBoxColumn { Name = "Column_Empfanfsstation", HeaderText = "Empfangsstation" };
            this.Column_Repeater1 = new DataGridViewTextBoxColumn { Name = "Column_Repeater1", HeaderText = "Repeater 1" };
            this.Column_Repeater2 = new DataGridViewTextBoxColumn { Name = "Column_Repeater2", HeaderText = "Repeater 2" };
            this.ColumnRepeater3 = new DataGridViewTextBoxColumn { Name = "ColumnRepeater3", HeaderText = "Repeater 3" };
            this.Column_Repeater4 = new DataGridViewTextBoxColumn { Name = "Column_Repeater4", HeaderText = "Repeater 4" };
            this.Column_Repeater5 = new DataGridViewTextBoxColumn { Name = "Column_Repeater5", HeaderText = "Repeater 5" };
            this.Column_Repeater6 = new DataGridViewTextBoxColumn { Name = "Column_Repeater6", HeaderText = "Repeater 6" };
            this.Column_Repeater7 = new DataGridViewTextBoxColumn { Name = "Column_Repeater7", HeaderText = "Repeater 7" };
            this.dataGridView_TTRE.Columns.AddRange(new DataGridViewColumn[] {
                this.Column_Seriennummer, this.Column_Modulbezeichnung, this.Column_Empfanfsstation, this.Column_Repeater1, this.Column_Repeater2,
                this.ColumnRepeater3, this.Column_Repeater4, this.Column_Repeater5, this.Column_Repeater6, this.Column_Repeater7 });
            this.label_COMport = new Label { Name = "label_COMport", Text = "Schnittstelle:", AutoSize = true, Location = new Point(8, 13) };
            this.comboBox_Ports = new ComboBox { Name = "comboBox_Ports", Location = new Point(110, 10), Width = 160, TabIndex = 0 };
            this.label_URL = new Label { Name = "label_URL", Text = "URL:", AutoSize = true, Location = new Point(285, 13) };
            this.textBox_TTR_URL = new TextBox { Name = "textBox_TTR_URL", Location = new Point(330, 10), Width = 200, TabIndex = 1 };
            this.label_Baud = new Label { Name = "label_Baud", Text = "Baud:", AutoSize = true, Location = new Point(545, 13), Visible = false };
            this.comboBox_TTR_Baud = new ComboBox { Name = "comboBox_TTR_Baud", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(590, 10), Width = 90, TabIndex = 2, Visible = false };
            this.radioButton_open = new RadioButton { Name = "radioButton_open", Text = "Öffnen", AutoSize = true, Location = new Point(700, 11), TabIndex = 3 };
            this.radioButton_Close = new RadioButton { Name = "radioButton_Close", Text = "Schließen", AutoSize = true, Location = new Point(790, 11), TabIndex = 4, Checked = true };
            this.label_Befehl = new Label { Name = "label_Befehl", Text = "Befehl:", AutoSize = true, Location = new Point(8, 45) };
            this.comboBox_Befehl = new ComboBox { Name = "comboBox_Befehl", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 42), Width = 160, TabIndex = 5, Enabled = false };
            this.textBox_TTRCommand = new TextBox { Name = "textBox_TTRCommand", Location = new Point(285, 42), Width = 245, TabIndex = 6 };
            this.button_SendTTRCommand = new Button { Name = "button_SendTTRCommand", Text = "Senden", Location = new Point(545, 41), Size = new Size(90, 25), TabIndex = 7, Enabled = false };
            this.button_Übertragung_abbrechen = new Button { Name = "button_Übertragung_abbrechen", Text = "Abbrechen", Location = new Point(645, 41), Size = new Size(110, 25), TabIndex = 8, Enabled = false };
            this.checkBox_Telegram = new CheckBox { Name = "checkBox_Telegram", Text = "Telegramme", AutoSize = true, Location = new Point(8, 75), TabIndex = 9, Enabled = false };
            this.checkBox_mitschnitt = new CheckBox { Name = "checkBox_mitschnitt", Text = "Mitschnitt", AutoSize = true, Location = new Point(130, 75), TabIndex = 10, Enabled = false };
            this.checkBox_Analyse = new CheckBox { Name = "checkBox_Analyse", Text = "Analyse", AutoSize = true, Location = new Point(240, 75), TabIndex = 11, Enabled = false };
            this.checkBox_Analyse_Unbekannt = new CheckBox { Name = "checkBox_Analyse_Unbekannt", Text = "Unbekannte Module analysieren", AutoSize = true, Location = new Point(340, 75), TabIndex = 12, Enabled = false };
            this.checkBox_ModbusDebug = new CheckBox { Name = "checkBox_ModbusDebug", Text = "Modbus-Debug", AutoSize = true, Location = new Point(590, 75), TabIndex = 13 };
            this.label_Analysestandort = new Label { Name = "label_Analysestandort", Text = "Analysestandort:", AutoSize = true, Location = new Point(8, 108) };
            this.textBox_Analysestandort = new TextBox { Name = "textBox_Analysestandort", Location = new Point(110, 105), Width = 200, TabIndex = 14 };
            this.button_AnalyseSpeichern = new Button { Name = "button_AnalyseSpeichern", Text = "Analyse speichern", Location = new Point(325, 104), Size = new Size(140, 25), TabIndex = 15, Enabled = false };
            this.button_ResetNettest = new Button { Name = "button_ResetNettest", Text = "Nettest zurücksetzen", Location = new Point(475, 104), Size = new Size(150, 25), TabIndex = 16, Enabled = false };
            this.textBox_Konfigurationsdebug = new TextBox { Name = "textBox_Konfigurationsdebug", Multiline = true, Dock = DockStyle.Bottom, Height = 150, ScrollBars = ScrollBars.Both, WordWrap = false };
            this.splitContainer_TTRE.Panel1.Controls.Add(this.dataGridView_TTRE);
            this.splitContainer_TTRE.Panel2.Controls.AddRange(new Control[] {
                this.label_COMport, this.comboBox_Ports, this.label_URL, this.textBox_TTR_URL, this.label_Baud, this.comboBox_TTR_Baud, this.radioButton_open,
                this.radioButton_Close, this.label_Befehl, this.comboBox_Befehl, this.textBox_TTRCommand, this.button_SendTTRCommand,
                this.button_Übertragung_abbrechen, this.checkBox_Telegram, this.checkBox_mitschnitt, this.checkBox_Analyse, this.checkBox_Analyse_Unbekannt,
                this.checkBox_ModbusDebug, this.label_Analysestandort, this.textBox_Analysestandort, this.button_AnalyseSpeichern, this.button_ResetNettest,
                this.textBox_Konfigurationsdebug });
            this.tabPage_TTRE.Controls.Add(this.splitContainer_TTRE);
            // 
            // Debug
            // 
            this.textBox_debug = new TextBox { Name = "textBox_debug", Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, WordWrap = false };
            this.linkLabel_debugreport = new LinkLabel { Name = "linkLabel_debugreport", Dock = DockStyle.Top, Text = "Debugbericht" };
            this.tabPage_Debug.Controls.AddRange(new Control[] { this.textBox_debug, this.linkLabel_debugreport });
            // 
            // Feste Einträge der Auswahllisten (die Code-Stellen lesen sie über den Index)
            // 
            this.toolStripComboBox_CarpetSharpen.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5" });
            for (int i = 0; i <= 24; i++)
                this.toolStripComboBox_Inbetriebnahmeintervall.Items.Add(i + " h");
            this.toolStripComboBox_Funkkanal.Items.AddRange(new object[] { "Kanal 0", "Kanal 1", "Kanal 7" });
            this.toolStripComboBox_Boost.Items.AddRange(new object[] { "Alle Messdaten", "Letzte Woche", "Letzter Monat", "Letzte 3 Monate", "Letztes Jahr" });
            this.toolStripComboBox_DeleteOlderData.Items.AddRange(new object[] { "nie", "1 Jahr", "2 Jahre", "3 Jahre", "4 Jahre", "5 Jahre", "6 Jahre", "7 Jahre", "8 Jahre", "9 Jahre", "10 Jahre" });
            this.toolStripComboBox_automatischeTTRAuslesungBaudrate.Items.AddRange(new object[] { "9600", "19200", "38400", "115200" });
            this.toolStripComboBox_automatischeTTRAuslesungModbusadresse.Items.Add("1");
            this.sendeintervallToolStripMenuItem.Items.AddRange(new object[] {
                "unverändert", "15 s", "30 s", "1 min", "2 min", "3 min", "4 min", "4:30 min", "5 min", "10 min", "15 min", "20 min", "30 min", "45 min", "60 min" });
            this.spontanmeldungToolStripMenuItem.Items.AddRange(new object[] { "aus", "  1 " + language.Sekunden });
            this.comboBox_Befehl.Items.AddRange(new object[] {
                "Modbus-Parameter", "TTR konfigurieren", "TTR-Konfiguration auslesen", "TTR-RTC stellen", "NVP", "VER", "ERV", "Modbustest",
                "NVW 6,0", "NVW 6,1", "NVW 6,2", "NVW 6,3", "NVW 6,4", "NVW 6,5", "NVW 6,6", "NVW 6,7", "TTR-Reset" });
            this.comboBox_Ports.Items.AddRange(new object[] { "URL (Modbus/TCP)", "URL (Telnet)", "Logdatei analysieren" });
            this.comboBox_TTR_Baud.Items.AddRange(new object[] { "38400", "115200" });
            // 
            // Form_LogIt
            // 
            this.ClientSize = new Size(1200, 750);
            this.Controls.Add(this.splitContainer_Main);
            this.Controls.Add(this.statusStrip_Action);
            this.Controls.Add(this.statusStrip_main);
            this.Controls.Add(this.menuStrip_Main);
            this.MainMenuStrip = this.menuStrip_Main;
            this.Name = "Form_LogIt";
            this.Text = "AlnoNex LogIt";
            // 
            // Ereignisse (ohne die, die der Code selbst anhängt)
            // 
            this.ProjektNeuToolStripMenuItem.Click += this.ProjektNeuToolStripMenuItem_Click;
            this.ProjektLoeschenToolStripMenuItem.Click += this.ProjektLoeschenToolStripMenuItem_Click;
            this.einlagernToolStripMenuItem.Click += this.EinlagernToolStripMenuItem_Click;
            this.auslagernToolStripMenuItem.Click += this.AuslagernToolStripMenuItem_Click;
            this.importierenToolStripMenuItem.Click += this.ImportierenToolStripMenuItem_Click;
            this.projektExportierenToolStripMenuItem.Click += this.ProjektExportierenToolStripMenuItem_Click;
            this.erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem.Click += this.ErstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem_Click;
            this.exportFürDenAlnoNexAnalyzerToolStripMenuItem.Click += this.ExportFürDenAlnoNexAnalyzerToolStripMenuItem_Click;
            this.datenbankverzeichnisToolStripMenuItem.DropDownOpening += this.DatenbankverzeichnisToolStripMenuItem_DropDownOpening;
            this.datenbankverzeichnisToolStripMenuItem.DropDownClosed += this.DatenbankverzeichnisToolStripMenuItem_DropDownClosed;
            this.toolStripTextBox_Datenbankverzeichnis.DoubleClick += this.ToolStripTextBox_Datenbankverzeichnis_DoubleClick;
            this.toolStripTextBox_Datenbankverzeichnis.KeyPress += this.ToolStripTextBox_Datenbankverzeichnis_KeyPress;
            this.StandortNeuToolStripMenuItem.Click += this.StandortNeuToolStripMenuItem_Click;
            this.StandortLoeschenToolStripMenuItem.Click += this.StandortLoeschenToolStripMenuItem_Click;
            this.modulNeuToolStripMenuItem.Click += this.ModulNeuToolStripMenuItem_Click;
            this.neuAbfrageToolStripMenuItem.Click += this.NeuAbfrageToolStripMenuItem_Click;
            this.modulLoeschenToolStripMenuItem.Click += this.ModulLoeschenToolStripMenuItem_Click;
            this.umbenennenToolStripMenuItem.Click += this.UmbenennenToolStripMenuItem_Click;
            this.grafikDruckenToolStripMenuItem.Click += this.GrafikDruckenToolStripMenuItem_Click;
            this.tabelleDruckenToolStripMenuItem.Click += this.TabelleDruckenToolStripMenuItem_Click;
            this.übersichtDruckenToolStripMenuItem.Click += this.ÜbersichtDruckenToolStripMenuItem_Click;
            this.erweiterteÜbersichtDruckenToolStripMenuItem.Click += this.ErweiterteÜbersichtDruckenToolStripMenuItem_Click;
            this.meldungenDruckenToolStripMenuItem.Click += this.MeldungenDruckenToolStripMenuItem_Click;
            this.grafikspeichernToolStripMenuItem.Click += this.GrafikspeichernToolStripMenuItem_Click;
            this.grafikSpeichernunterToolStripMenuItem.Click += this.GrafikSpeichernunterToolStripMenuItem_Click;
            this.meldungenSpeichernToolStripMenuItem.Click += this.MeldungenSpeichernToolStripMenuItem_Click;
            this.analyseSpeichernToolStripMenuItem.Click += this.AnalyseSpeichernToolStripMenuItem_Click;
            this.passwortÄndernToolStripMenuItem.Click += this.PasswortÄndernToolStripMenuItem_Click;
            this.beendenToolStripMenuItem.Click += this.BeendenToolStripMenuItem_Click;
            this.exportierenToolStripMenuItem.Click += this.Exportieren_Click;
            this.reduzierenToolStripMenuItem.Click += this.ReduzierenToolStripMenuItem_Click;
            this.logspeicherLöschenToolStripMenuItem.Click += this.LogspeicherLöschenToolStripMenuItem_Click;
            this.debugauslesungToolStripMenuItem.Click += this.DebugauslesungToolStripMenuItem_Click;
            this.alarmmeldungenErzeugenToolStripMenuItem.Click += this.AlarmmeldungenErzeugenToolStripMenuItem_Click;
            this.moduleinstellungenZwischenspeichernToolStripMenuItem.Click += this.ModuleinstellungenZwischenspeichernToolStripMenuItem_Click;
            this.importStartdatenToolStripMenuItem.Click += this.ImportStartdatenToolStripMenuItem_Click;
            this.feiertagslisteToolStripMenuItem.Click += this.FeiertagslisteToolStripMenuItem_Click;
            this.ausreißerLöschenToolStripMenuItem.Click += this.AusreißerLöschenToolStripMenuItem_Click;
            this.ausfallanalyseToolStripMenuItem.Click += this.AusfallanalyseToolStripMenuItem_Click;
            this.resetanalyseToolStripMenuItem.Click += this.ResetanalyseToolStripMenuItem_Click;
            this.anzeigeToolStripMenuItem.DropDownOpening += this.AnzeigeToolStripMenuItem_DropDownOpening;
            this.AnzeigeÜbersichtPlatziertToolStripMenuItem.Click += this.AnzeigeÜbersichtPlatziertToolStripMenuItem_Click;
            this.unbekanntToolStripMenuItem.Click += this.UnbekanntToolStripMenuItem_Click;
            this.nuraufgeklapptToolStripMenuItem.Click += this.NuraufgeklapptToolStripMenuItem_Click;
            this.ZeigeStammdatenToolStripMenuItem.CheckedChanged += this.ZeigeStammdatenToolStripMenuItem_CheckedChanged;
            this.vergleichsgrafikToolStripMenuItem.Click += this.VergleichsgrafikToolStripMenuItem_Click;
            this.vergleichstabelleToolStripMenuItem.Click += this.VergleichstabelleToolStripMenuItem_Click;
            this.ZoomTag.Click += this.ZoomTag_Click;
            this.ZoomWoche.Click += this.ZoomWoche_Click;
            this.ZoomMonat.Click += this.ZoomMonat_Click;
            this.quarterZoomToolStripMenuItem.Click += this.ZoomQuarter_Click;
            this.ZoomAlles.Click += this.ZoomAlles_Click;
            this.carpetPlotToolStripMenuItem.Click += this.CarpetPlotToolStripMenuItem_Click;
            this.anzeigenskalaToolStripMenuItem.Click += this.AnzeigenskalaToolStripMenuItem_Click;
            this.grenzwertskalaToolStripMenuItem.Click += this.GrenzwertskalaToolStripMenuItem_Click;
            this.gradFahrenheitToolStripMenuItem.Click += this.GradFahrenheitToolStripMenuItem_Click;
            this.toolStripComboBox_Sprache.TextChanged += this.ToolStripComboBox_Sprache_TextChanged;
            this.onlineToolStripMenuItem.CheckedChanged += this.OnlineToolStripMenuItem_CheckedChanged;
            this.receiverToolStripMenuItem.CheckStateChanged += this.ReceiverToolStripMenuItem_CheckStateChanged;
            this.receiverüberwachungToolStripMenuItem.CheckedChanged += this.ReceiverüberwachungToolStripMenuItem_CheckedChanged;
            this.alarmToolStripMenuItem.Click += this.AlarmToolStripMenuItem_Click;
            this.alarmToolStripMenuItem.CheckedChanged += this.AlarmToolStripMenuItem_CheckedChanged;
            this.alarmweiterleitungToolStripMenuItem.Click += this.AlarmweiterleitungToolStripMenuItem_Click;
            this.manupulationsprüfungToolStripMenuItem.Click += this.ManupulationsprüfungToolStripMenuItem_Click;
            this.manupulationsprüfungToolStripMenuItem.CheckedChanged += this.ManupulationsprüfungToolStripMenuItem_CheckedChanged;
            this.repeaterToolStripMenuItem.Click += this.RepeaterToolStripMenuItem_Click;
            this.inbetriebnahmeToolStripMenuItem.Click += this.InbetriebnahmeToolStripMenuItem_Click;
            this.toolStripComboBox_Inbetriebnahmeintervall.SelectedIndexChanged += this.ToolStripComboBox_Inbetriebnahmeintervall_SelectedIndexChanged;
            this.toolStripComboBox_Boost.TextChanged += this.ToolStripComboBox_Boost_TextChanged;
            this.firmwareReceiverUndRepeaterToolStripMenuItem.Click += this.FirmwareReceiverUndRepeaterToolStripMenuItem_Click;
            this.firmwareConfiguratorToolStripMenuItem.Click += this.FirmwareConfiguratorToolStripMenuItem_Click;
            this.firmwareTCheckerToolStripMenuItem.Click += this.FirmwareTCheckerToolStripMenuItem_Click;
            this.softwareAlnoNexLogItToolStripMenuItem.Click += this.SoftwarePriroRoToolStripMenuItem_Click;
            this.helpToolStripMenuItem.Click += this.HelpToolStripMenuItem_Click;
            this.contextMenuStrip_treeViewMain_Projekt.Closing += this.ContextMenuStrip_treeViewMain_Projekt_Closing;
            this.contextMenuStrip_treeViewMain_Projekt.Opening += this.ContextMenuStrip_treeViewMain_Projekt_Opening;
            this.ProjektAktivToolStripMenuItem.Click += this.ProjektaktivToolStripMenuItem_Click;
            this.neuerStandortToolStripMenuItem.Click += this.NeuerStandortToolStripMenuItem_Click;
            this.neuerStandortWieSchabloneToolStripMenuItem.Click += this.NeuerStandortWieSchabloneToolStripMenuItem_Click;
            this.löschenToolStripMenuItem.Click += this.LöschenToolStripMenuItem_Click;
            this.auslagernToolStripMenuItem1.Click += this.AuslagernToolStripMenuItem_Click;
            this.ProjektArchivLöschenToolStripMenuItem.Click += this.ProjektArchivLöschenToolStripMenuItem_Click;
            this.datenReduzierenToolStripMenuItem.Click += this.DatenReduzierenToolStripMenuItem_Click;
            this.datenbankReduzierenToolStripMenuItem.Click += this.DatenbankReduzierenToolStripMenuItem_Click;
            this.messdatenExportierenToolStripMenuItem.Click += this.Exportieren_Click;
            this.regelparameterToolStripMenuItemProjekt.Click += this.RegelparameterToolStripMenuItemProjekt_Click;
            this.AlarmKonfigurationToolStripMenuItem.Click += this.AlarmkonfigurationToolStripMenuItem_Click;
            this.StammdatenToolStripMenuItem.Click += this.StammdatenToolStripMenuItem_Click;
            this.virtuelleTPexportierenToolStripMenuItem.Click += this.VirtuelleTPexportierenToolStripMenuItem_Click;
            this.virtuelleTPimportierenToolStripMenuItem.Click += this.VirtuelleTPimportierenToolStripMenuItem_Click;
            this.ZeitplanToolStripMenuItem.DropDownOpening += this.ProjektZeitplanToolStripMenuItem_DropDownOpening;
            this.ZeitplanAnlegenToolStripMenuItem.Click += this.ZeitplanAnlegenToolStripMenuItem_Click;
            this.ZeitplanÜbersichtToolStripMenuItem.Click += this.ZeitplanÜbersichtToolStripMenuItem_Click;
            this.datenbankToolStripMenuItem.DropDownOpening += this.DatenbankToolStripMenuItem_DropDownOpening;
            this.backupAnlegenToolStripMenuItem.Click += this.BackupAnlegenToolStripMenuItem_Click;
            this.projektdatenArchivierenToolStripMenuItem.Click += this.ProjektdatenArchivierenToolStripMenuItem_Click;
            this.toolStripComboBox_DeleteOlderData.SelectedIndexChanged += this.ToolStripComboBox_DeleteOlderData_SelectedIndexChanged;
            this.createStartDatesFileToolStripMenuItem.Click += this.CreateStartDatesFileToolStripMenuItem_Click;
            this.berichtToolStripMenuItem.Click += this.BerichtToolStripMenuItem_Click;
            this.vergleichsgrafikVorlageToolStripMenuItem.DropDownOpening += this.VergleichsgrafikVorlageToolStripMenuItem_DropDownOpening;
            this.vergleichstabelleVorlageToolStripMenuItem.DropDownOpening += this.VergleichstabelleVorlageToolStripMenuItem_DropDownOpening;
            this.ProjektmedlungenDruckenToolStripMenuItem.Click += this.MeldungenDruckenToolStripMenuItem_Click;
            this.ProjektAlleAufklappenToolStripMenuItem.Click += this.ProjektAlleAufklappenToolStripMenuItem_Click;
            this.ProjektAlleZuklappenToolStripMenuItem.Click += this.ProjektAlleZuklappenToolStripMenuItem_Click;
            this.installationToolToolStripMenuItem.DropDownOpening += this.InstallationToolToolStripMenuItem_DropDownOpening;
            this.installationToolExportToolStripMenuItem.Click += this.InstallationToolExportToolStripMenuItem_Click;
            this.etikettenFürAlleStandorteDruckenToolStripMenuItem.Click += this.EtikettenFürAlleStandorteDruckenToolStripMenuItem_Click;
            this.etikettenDirektruckToolStripMenuItemProjekt.CheckStateChanged += this.EtikettenDirektruckToolStripMenuItemProjekt_CheckStateChanged;
            this.contextMenuStrip_treeViewMain_Standort.Opening += this.ContextMenuStrip_treeViewMain_Standort_Opening;
            this.contextMenuStrip_treeViewMain_Standort.Closing += this.ContextMenuStrip_treeViewMain_Standort_Closing;
            this.standortUmbenennenToolStripMenuItem.Click += this.StandortUmbenennenToolStripMenuItem_Click;
            this.standortLöschenToolStripMenuItem.Click += this.StandortLöschenToolStripMenuItem_Click;
            this.StandortArchivlöschenToolStripMenuItem.Click += this.StandortArchivlöschenToolStripMenuItem_Click;
            this.datenReduzierenToolStripMenuItem2.Click += this.DatenReduzierenToolStripMenuItem2_Click;
            this.messdatenExportierenToolStripMenuItem1.Click += this.Exportieren_Click;
            this.modulAnlegenToolStripMenuItem.Click += this.ModulNeuToolStripMenuItem_Click;
            this.modulAnlegenAbfrageToolStripMenuItem.Click += this.NeuAbfrageToolStripMenuItem_Click;
            this.alsSchabloneVerwendenToolStripMenuItem.Click += this.AlsSchabloneVerwendenToolStripMenuItem_Click;
            this.regelparameterToolStripMenuItemStandort.Click += this.RegelparameterToolStripMenuItemStandort_Click;
            this.TCBProfildefinitionToolStripMenuItem.Click += this.TCBProfildefinitionToolStripMenuItem_Click;
            this.berichtToolStripMenuItem1.Click += this.BerichtToolStripMenuItem_Click;
            this.StandortZeitplanZuordnenToolStripMenuItem.DropDownOpening += this.StandortZeitplanZuordnenToolStripMenuItem_DropDownOpening;
            this.StandortmeldungenDruckenToolStripMenuItem.Click += this.MeldungenDruckenToolStripMenuItem_Click;
            this.StandortAlleAufklappenToolStripMenuItem.Click += this.StandortAlleAufklappenToolStripMenuItem_Click;
            this.StandortAlleZuklappenToolStripMenuItem.Click += this.StandortAlleZuklappenToolStripMenuItem_Click;
            this.exportFürInstallationstoolToolStripMenuItem.Click += this.ExportFürInstallationstoolToolStripMenuItem_Click;
            this.etikettenDruckenToolStripMenuItem.Click += this.EtikettenDruckenToolStripMenuItem_Click;
            this.etikettenDirektruckToolStripMenuItem.CheckStateChanged += this.EtikettenDirektruckToolStripMenuItem_CheckStateChanged;
            this.lVRToolStripMenuItem.CheckedChanged += this.LVRToolStripMenuItem_CheckedChanged;
            this.lVRToolStripMenuItem.Click += this.LVRToolStripMenuItem_Click;
            this.automatischeAuslesungToolStripMenuItem.Click += this.AutomatischeAuslesungLVRToolStripMenuItem_Click;
            this.LVRkonfigurierenToolStripMenuItem.Click += this.LVRkonfigurierenToolStripMenuItem_Click;
            this.konfigurationAuslesenToolStripMenuItem.Click += this.KonfigurationAuslesenToolStripMenuItem_Click;
            this.werteAuslesenToolStripMenuItem.Click += this.LvrWerteAuslesenToolStripMenuItem_Click;
            this.initialauslesungToolStripMenuItem.Click += this.InitialauslesungToolStripMenuItem_Click;
            this.logdatenLöschenToolStripMenuItem.Click += this.LvrLogdatenLöschenToolStripMenuItem_Click;
            this.erzeugeTestMailsToolStripMenuItem.CheckedChanged += this.ErzeugeTestMailsToolStripMenuItem_CheckedChanged;
            this.mailboxabfrageToolStripMenuItem.Click += this.MailboxabfrageToolStripMenuItem_Click;
            this.LVRLogdatenEchtzeitabfrageToolStripMenuItem.Click += this.LVRLogdatenEchtzeitabfrageToolStripMenuItem_Click;
            this.empfangsstationToolStripMenuItem.CheckedChanged += this.EmpfangsstationToolStripMenuItem_CheckedChanged;
            this.empfangsstationToolStripMenuItem.Click += this.EmpfangsstationToolStripMenuItem_Click;
            this.TTRkonfigurierenToolStripMenuItem.Click += this.TTRkonfigurierenToolStripMenuItem_Click;
            this.automatischeAuslesungTTRToolStripMenuItem1.Click += this.AutomatischeAuslesungTTRToolStripMenuItem_Click;
            this.speicherkarteEinlesenToolStripMenuItem.Click += this.SpeicherkarteEinlesenToolStripMenuItem_Click;
            this.initialeinlesungToolStripMenuItem.Click += this.InitialeinlesungToolStripMenuItem_Click;
            this.logdatenabfrageanalyseToolStripMenuItem.Click += this.LogdatenabfrageanalyseToolStripMenuItem_Click;
            this.TTRLogdatenEchtzeitabfrageToolStripMenuItem.CheckedChanged += this.TTRLogdatenEchtzeitabfrageToolStripMenuItem_CheckedChanged;
            this.modbusregisterToolStripMenuItem.Click += this.ModbusregisterToolStripMenuItem_Click;
            this.toolStripComboBox_automatischeTTRAuslesungCOMPort.SelectedIndexChanged += this.ToolStripComboBox_automatischeTTRAuslesungCOMPort_SelectedIndexChanged;
            this.toolStripComboBox_automatischeTTRAuslesungBaudrate.SelectedIndexChanged += this.ToolStripComboBox_automatischeTTRAuslesungBaudrate_SelectedIndexChanged;
            this.toolStripComboBox_automatischeTTRAuslesungModbusadresse.SelectedIndexChanged += this.ToolStripComboBox_automatischeTTRAuslesungModbusadresse_SelectedIndexChanged;
            this.toolStripTextBox_automatischeTTRAuslesungIpAdresse.TextChanged += this.ToolStripTextBox_automatischeTTRAuslesungIpAdresse_TextChanged;
            this.contextMenuStrip_Modul.Opening += this.ContextMenuStrip_treeViewMain_Modul_Opening;
            this.platziertToolStripMenuItem.Click += this.PlatziertToolStripMenuItem_Click;
            this.statusanzeigeToolStripMenuItem.Click += this.StatusanzeigeToolStripMenuItem_Click;
            this.ModulRunToolStripMenuItem.Click += this.ModulRunToolStripMenuItem_Click;
            this.ModulStopToolStripMenuItem.Click += this.ModulStopToolStripMenuItem_Click;
            this.logOnToolStripMenuItem.Click += this.LogOnToolStripMenuItem_Click;
            this.logOffToolStripMenuItem.Click += this.LogOffToolStripMenuItem_Click;
            this.sendeintervallToolStripMenuItem.DropDownClosed += this.SendeintervallToolStripMenuItem_DropDownClosed;
            this.spontanmeldungToolStripMenuItem.DropDownClosed += this.SpontanmeldungToolStripMenuItem_DropDownClosed;
            this.rTCSetzenToolStripMenuItem.Click += this.RTCSetzenToolStripMenuItem_Click;
            this.schreibeZusatzinformationenToolStripMenuItem.Click += this.SchreibeZusatzinformationenToolStripMenuItem_Click;
            this.schreibeBenutzerinformationenToolStripMenuItem.Click += this.SchreibeBenutzerinformationenToolStripMenuItem_Click;
            this.logdatenspeicherEinlsesenToolStripMenuItem.Click += this.LogdatenspeicherEinlsesenToolStripMenuItem_Click;
            this.logdatenspeicherLöschenToolStripMenuItem.Click += this.LogdatenspeicherLöschenToolStripMenuItem_Click;
            this.zeitkorrekturDerMessdatenToolStripMenuItem.Click += this.ZeitkorrekturDerMessdatenToolStripMenuItem_Click;
            this.datenReduzierenToolStripMenuItem1.Click += this.DatenReduzierenToolStripMenuItem1_Click;
            this.datenbankpflegeToolStripMenuItem.Click += this.DatenbankpflegeToolStripMenuItem_Click;
            this.messkanalanlegenToolStripMenuItem.Click += this.MesskanalanlegenToolStripMenuItem_Click;
            this.regelparameterToolStripMenuItem.Click += this.RegelparameterToolStripMenuItem_Click;
            this.templateAnwendenToolStripMenuItem.Click += this.TemplateAnwendenToolStripMenuItem_Click;
            this.profiluebertragenToolStripMenuItem.Click += this.ProfilübertragenToolStripMenuItem_Click;
            this.firmwareÜbertragenToolStripMenuItem.Click += this.FirmwareTCheckerToolStripMenuItem_Click;
            this.toolStripComboBox_Repeater.SelectedIndexChanged += this.ToolStripComboBox_Repeater_SelectedIndexChanged;
            this.toolStripMenuItem_InternalStartDate.Click += this.ToolStripMenuItem_InternalStartDate_Click;
            this.toolStripMenuItem_Modul_Batteriewechsel.Click += this.ToolStripMenuItem_Modul_Batteriewechsel_Click;
            this.ModulVergleichsgrafikToolStripMenuItem.Click += this.VergleichsgrafikToolStripMenuItem_Click;
            this.KontextVergleichstabelleToolStripMenuItem.Click += this.VergleichstabelleToolStripMenuItem_Click;
            this.ModulBerichtToolStripMenuItem.Click += this.BerichtToolStripMenuItem_Click;
            this.ModulmeldungenDruckenToolStripMenuItem.Click += this.MeldungenDruckenToolStripMenuItem_Click;
            this.messdatenExportierenToolStripMenuItem2.Click += this.Exportieren_Click;
            this.ModulArchivLöschenToolStripMenuItem.Click += this.ModulArchivLöschenToolStripMenuItem_Click;
            this.ModulZeitplanZuordnenToolStripMenuItem.DropDownOpening += this.ModulZeitplanZuordnenToolStripMenuItem_DropDownOpening;
            this.modulumbenennenToolStripMenuItem.Click += this.ModulumbenennenToolStripMenuItem_Click;
            this.modulAustauschenToolStripMenuItem.Click += this.ModulAustauschenToolStripMenuItem_Click;
            this.verschiebenToolStripMenuItem.Click += this.VerschiebenToolStripMenuItem_Click;
            this.modulLöschenToolStripMenuItem.Click += this.ModulLöschenToolStripMenuItem_Click;
            this.etikettDruckenToolStripMenuItem.Click += this.EtikettDruckenToolStripMenuItem_Click;
            this.contextMenuStrip_Messkanal.Opening += this.ContextMenuStrip_Messkanal_Opening;
            this.aktivToolStripMenuItem.Click += this.MesskanalAktivToolStripMenuItem_Click;
            this.grenzwerteEingebenToolStripMenuItem3.Click += this.GrenzwerteEingebenToolStripMenuItem3_Click;
            this.ZaehlerParametrierenToolStripMenuItem.Click += this.ZaehlerParametrierenToolStripMenuItem_Click;
            this.analogeingangParametrierenToolStripMenuItem.Click += this.AnalogeingangParametrierenToolStripMenuItem_Click;
            this.ordinatenachseParametrierenToolStripMenuItem.Click += this.OrdinatenachseParametrierenToolStripMenuItem_Click;
            this.virtuellenKanalAnlegenToolStripMenuItem.Click += this.VirtuellenKanalAnlegenToolStripMenuItem_Click;
            this.virtuellenKanalEditierenToolStripMenuItem.Click += this.VirtuellenKanalEditierenToolStripMenuItem_Click;
            this.virtuelleParameterKopierenToolStripMenuItem.Click += this.VirtuelleParameterKopierenToolStripMenuItem_Click;
            this.virtuelleParameterEinfügenToolStripMenuItem.Click += this.VirtuelleParameterEinfügenToolStripMenuItem_Click;
            this.MesskanalUmbenennenToolStripMenuItem.Click += this.UmbenennenToolStripMenuItem_Click;
            this.MesskanalLoeschenToolStripMenuItem.Click += this.MesskanalLoeschenToolStripMenuItem_Click;
            this.MesskanalArchivLöschenToolStripMenuItem.Click += this.MesskanalArchivLöschenToolStripMenuItem_Click;
            this.nullwerteLöschenToolStripMenuItem.Click += this.NullwerteLöschenToolStripMenuItem_Click;
            this.mioMessdatenErzeugenToolStripMenuItem.Click += this.MioMessdatenErzeugenToolStripMenuItem_Click;
            this.MesskanalZeitplanZuordnenToolStripMenuItem.DropDownOpening += this.MesskanalZeitplanZuordnenToolStripMenuItem_DropDownOpening;
            this.messdatenExportierenToolStripMenuItem3.Click += this.Exportieren_Click;
            this.MesskanalmeldungenDruckenToolStripMenuItem.Click += this.MeldungenDruckenToolStripMenuItem_Click;
            this.BerichtToolStripMenuItem3.Click += this.BerichtToolStripMenuItem_Click;
            this.ToolStripMenuItem_Meldungen_Quittieren.Click += this.ToolStripMenuItem_Meldungen_Quittieren_Click;
            this.toolStripMenuItem_Meldungen_Loeschen.Click += this.ToolStripMenuItem_Meldungen_Löschen_Click;
            this.TabelleLoeschenToolStripMenuItem.Click += this.TabelleLoeschenToolStripMenuItem_Click;
            this.toolStripMenuItem_DeleteVorlage.Click += this.ToolStripMenuItem_DeleteVorlage_Click;
            this.abbrechenToolStripMenuItem.Click += this.DeleteVorlageAbbrechenToolStripMenuItem_Click;
            this.toolStripStatusLabel_TTPstatus.DoubleClick += this.ToolStripStatusLabel_TTPstatus_DoubleClick;
            this.tagToolStripMenuItem.Click += this.ZoomTag_Click;
            this.wocheToolStripMenuItem.Click += this.ZoomWoche_Click;
            this.monatToolStripMenuItem.Click += this.ZoomMonat_Click;
            this.quarterToolStripMenuItem.Click += this.ZoomQuarter_Click;
            this.allesToolStripMenuItem.Click += this.ZoomAlles_Click;
            this.toolStripSplitButton_Aktualisieren.ButtonClick += this.ToolStripSplitButton_Aktualisieren_ButtonClick;
            this.timer_StartApplication.Tick += this.Timer_StartApplication_Tick;
            this.timer_renewVisibleScreen.Tick += this.Timer_renewVisibleScreen_Tick;
            this.timer_Sort_Uebersicht.Tick += this.Timer_Sort_Uebersicht_Tick;
            this.timerAddChartToolTip.Tick += this.TimerAddChartToolTip_Tick;
            this.timer_scrollToEnd.Tick += this.Timer_scrollToEnd_Tick;
            this.timer_Grenzwertcheck.Tick += this.Timer_Grenzwertcheck_Tick;
            this.timer_signalqualität.Tick += this.Timer_signalqualität_Tick;
            this.timer_pollLVR.Tick += this.Timer_pollLVR_Tick;
            this.timer_dbCheckFillLevel.Tick += this.Timer_dbCheckFillLevel_Tick;
            this.BackgroundShowTable.DoWork += this.BackgroundShowTable_DoWork;
            this.BackgroundShowTable.ProgressChanged += this.BackgroundShowTable_ProgressChanged;
            this.BackgroundShowTable.RunWorkerCompleted += this.BackgroundShowTable_RunWorkerCompleted;
            this.BackgroundShowGraph.DoWork += this.BackgroundShowGraph_DoWork;
            this.BackgroundShowGraph.ProgressChanged += this.BackgroundShowGraph_ProgressChanged;
            this.BackgroundShowGraph.RunWorkerCompleted += this.BackgroundShowGraph_RunWorkerCompleted;
            this.treeView_Main.DragOver += this.TreeView_Main_DragOver;
            this.treeView_Main.MouseMove += this.TreeView_Main_MouseMove;
            this.treeView_Main.BeforeSelect += this.TreeView_Main_BeforeSelect;
            this.treeView_Main.AfterExpand += this.TreeView_Main_AfterExpandChanded;
            this.treeView_Main.AfterCollapse += this.TreeView_Main_AfterExpandChanded;
            this.treeView_Main.AfterSelect += this.TreeView_Main_AfterSelect;
            this.treeView_Main.MouseDown += this.TreeView_Main_MouseDown;
            this.treeView_Main.MouseDoubleClick += this.TreeView_Main_MouseDoubleClick;
            this.treeView_Main.ItemDrag += this.TreeView_Main_ItemDrag;
            this.treeView_Main.DragDrop += this.TreeView_Main_DragDrop;
            this.treeView_Main.DragEnter += this.TreeView_Main_DragEnter;
            this.tabControl_Main.SelectedIndexChanged += this.TabControl_Main_SelectedIndexChanged;
            this.dataGridView_Übersicht.ColumnWidthChanged += this.ColumnWidthChanged;
            this.dataGridView_Übersicht.SortCompare += this.DataGridView_Übersicht_SortCompare;
            this.dataGridView_Übersicht.Sorted += this.DataGridView_Übersicht_Sorted;
            this.dataGridView_Übersicht.MouseClick += this.DataGridView_Übersicht_MouseClick;
            this.dataGridView_Übersicht.SelectionChanged += this.DataGridView_Übersicht_SelectionChanged;
            this.chart_main.MouseClick += this.Chart_main_MouseClick;
            this.chart_main.MouseDoubleClick += this.Chart_main_MouseDoubleClick;
            this.dataGridView_Tabellenansicht.ColumnWidthChanged += this.ColumnWidthChanged;
            this.dataGridView_Tabellenansicht.CellFormatting += this.DataGridView_Tabellenansicht_CellFormatting;
            this.dataGridView_Tabellenansicht.CellBeginEdit += this.DataGridView_Tabellenansicht_CellBeginEdit;
            this.dataGridView_Tabellenansicht.CellEndEdit += this.DataGridView_Tabellenansicht_CellEndEdit;
            this.dataGridView_meldungen.ColumnWidthChanged += this.ColumnWidthChanged;
            this.dataGridView_meldungen.CellEndEdit += this.DataGridView_meldungen_CellEndEdit;
            this.dataGridView_meldungen.MouseClick += this.DataGridView_meldungen_MouseClick;
            this.dataGridView_meldungen.Sorted += this.DataGridView_meldungen_Sorted;
            this.dataGridView_meldungen.SortCompare += this.DataGridView_meldungen_SortCompare;
            this.dateTimePicker_Statistik_von.ValueChanged += this.DateTimePicker_Statistik_von_ValueChanged;
            this.dateTimePicker_Statistik_bis.ValueChanged += this.DateTimePicker_Statistik_bis_ValueChanged;
            this.dataGridView_Statistic.ColumnWidthChanged += this.ColumnWidthChanged;
            this.dataGridView_Statistic.SortCompare += this.DataGridView_Statistic_SortCompare;
            this.dataGridView_TTRE.ColumnWidthChanged += this.ColumnWidthChanged;
            this.dataGridView_TTRE.SortCompare += this.DataGridView_TTRE_SortCompare;
            this.dataGridView_TTRE.Sorted += this.DataGridView_TTRE_Sorted;
            this.comboBox_Ports.SelectedIndexChanged += this.ComboBox_Ports_SelectedIndexChanged;
            this.textBox_TTR_URL.TextChanged += this.TextBox_TTR_URL_TextChanged;
            this.comboBox_TTR_Baud.SelectedIndexChanged += this.ComboBox_TTR_Baud_SelectedIndexChanged;
            this.radioButton_open.CheckedChanged += this.RadioButton_open_CheckedChanged;
            this.radioButton_Close.CheckedChanged += this.RadioButton_Close_CheckedChanged;
            this.comboBox_Befehl.SelectedIndexChanged += this.ComboBox_Befehl_SelectedIndexChanged;
            this.textBox_TTRCommand.KeyPress += this.TextBox_TTRCommand_KeyPress;
            this.button_SendTTRCommand.Click += this.Button_SendTTRCommand_Click;
            this.button_Übertragung_abbrechen.Click += this.Button_Übertragung_abbrechen_Click;
            this.checkBox_Telegram.CheckedChanged += this.CheckBox_Debug_CheckedChanged;
            this.checkBox_mitschnitt.CheckedChanged += this.CheckBox_mitschnitt_CheckedChanged;
            this.checkBox_Analyse.CheckedChanged += this.CheckBox_Analyse_CheckedChanged;
            this.checkBox_Analyse_Unbekannt.CheckedChanged += this.CheckBox_Analyse_Unbekannt_CheckedChanged;
            this.textBox_Analysestandort.TextChanged += this.TextBox_Analysestandort_TextChanged;
            this.button_AnalyseSpeichern.Click += this.Button_AnalyseSpeichern_Click;
            this.button_ResetNettest.Click += this.Button_ResetNettest_Click;
            this.linkLabel_debugreport.LinkClicked += this.LinkLabel_debugreport_LinkClicked;
            this.Load += this.Form_LogIt_Load;
            this.FormClosing += this.Form_LogIt_FormClosing;
            this.FormClosed += this.Form_LogIt_FormClosed;
            this.SizeChanged += this.Form_LogIt_SizeChanged;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
