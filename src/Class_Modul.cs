/*
 * Models a radio measuring module as a tree node under a site node, together with its channels,
 * its stored settings and the routines that talk to the hardware. The NewModul factories pick the
 * concrete subclass from the top four bits of the serial number, and Save, DbFields and DbValues
 * load the module from and store it to the T_Modul table. Commissioning (Inbetriebnahme) runs a
 * fixed order of reads and writes over the inductive interface before saving. ReadParameter,
 * WriteParameter and SendModulMessage route later traffic through a site gateway, Global.lvr or
 * the local configurator. Live and memory-card values flow through AddMesswert and
 * AddSpeicherkartenMesswert into the real channels, the log table and the virtual channels derived
 * from them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Diagnostics;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// Abstract base: each subclass supplies Modultyp and CreateChannels, and the static factories
	/// below decide which subclass is built.
	/// </summary>
	public abstract class Class_Modul : TreeNode
	{ 
		/// <summary>
		/// -1 marks a module without a T_Modul row; Save replaces it with the ID of the row it
		/// adds, and Delete refuses to run while it is still -1.
		/// </summary>
		private long mID = -1;
		public long ID
		{
			get { return mID; }
			set { mID = value; }
		}
		/// <summary>
		/// Per-module start times for the three global warnings, passed by ref to
		/// CheckGlobalWarnings so each warning keeps its own delay state.
		/// </summary>
		readonly ModulAlarmTime modulAlarmTime = new ModulAlarmTime();

        /// <summary>
        /// The top four bits hold the module class that GetModulTyp decodes; the lower bits form
        /// the number part that SeriennummerToString shows.
        /// </summary>
        public uint Seriennummer;

		public string mBezeichnung = "";
		public string Datenpunktkennung = "";
		public Class_Standort Standort;
		/// <summary>
		/// AddSpeicherkartenMesswert and NewModul write this field directly without saving; the
		/// Batteriekapazität property is the path that saves.
		/// </summary>
		byte mBatteriekapazität;
		public string mFirmwareversion = "";
		public ushort mOptionen;
		DateTime mStartdatum = DateTime.MinValue;
		/// <summary>
		/// Default calibration date, kept until NewModul parses a stored value.
		/// </summary>
		DateTime mKalibrierdatum = new DateTime(2010, 1, 1);
        
        byte mFeldstärke;
        byte mModbusAdresse;
		/// <summary>
		/// The site constructor and NewModul replace this list once the module is known; the empty
		/// list here covers modules built without a site.
		/// </summary>
		internal WeekTimeTableList avoidWeekTimeTable = new WeekTimeTableList();

		public long StammdatenID;

		public ushort Anwendungskonfiguration;
		public ushort Hardwarekonfiguration;
		public ushort Logkonfiguration;

		public bool DBAct = true;
		/// <summary>
		/// ShowInfo renders the low byte in quarter hours, so 18 shows as 04:30; Inbetriebnahme
		/// compares the module's own low byte against 18.
		/// </summary>
		public ushort Sendeintervall = 18;

		/// <summary>
		/// Unknown until the database or commissioning sets it; Binary_Mode then falls back to a
		/// rule based on the serial number.
		/// </summary>
		Global.Tribool mBinaryMode = Global.Tribool.Unknown;
		readonly List<Class_Messkanal> _Messkanäle = new List<Class_Messkanal>();

		/// <summary>
		/// valuesRejected counts all-zero memory-card rows between log lines, and
		/// lastValueRejectedShowTime limits those lines to one per second.
		/// </summary>
		uint valuesRejected;
		DateTime lastValueRejectedShowTime = DateTime.MinValue;
		/// <summary>
		/// Shared by all modules, so once 100 recordset insert failures have been logged anywhere,
		/// further ones stay silent.
		/// </summary>
		static int addSpeicherkartenMesswertExceptionCount;

		/// <summary>
		/// Starts true, so a newly built module counts as having unsynced configuration until
		/// NewModul reads the database value.
		/// </summary>
		private bool mDirtyConfig = true;


		public abstract MODULTYP Modultyp
		{
			get;
		}
		/// <summary>
		/// Subclasses build their channels here, optionally from an already open T_Messkanal
		/// recordset.
		/// </summary>
		public abstract bool CreateChannels(ADODB.Recordset T_Messkanal = null);


		/// <summary>
		/// Wraps a module type so that ToString yields its localized name instead of the enum name.
		/// </summary>
		public class Class_MODULTYP
		{
			MODULTYP mModultyp;
			public Class_MODULTYP(MODULTYP Modultyp)
			{
				this.mModultyp = Modultyp;
			}

			public MODULTYP Modultyp
			{
				get
				{
					return mModultyp;
				}
				set
				{
					mModultyp = value;
				}
			}



			public override string ToString()
			{
				return Class_Modul.ModultypenToString(mModultyp);
			}
		}

		/// <summary>
		/// Shared across all modules; assigning it through Last_eData_Modul also restarts contCount
		/// at 0.
		/// </summary>
		private static Class_Modul _last_eData_Modul = null;

		/// <summary>
		/// Zählt wie oft das letzte EAN Modul nicht angesprochen werden kann.
		/// </summary>
		public static int contCount = 0;

		public static Class_Modul Last_eData_Modul
		{
			get
			{
				return _last_eData_Modul;
			}
			set
			{
				_last_eData_Modul = value;
				contCount = 0;
			}
		}


		/// <summary>
		/// MODULTYP Aufzählung
		/// </summary>
		public enum MODULTYP
		{
			/// <summary>
			/// Ein unbekanntes Modul
			/// </summary>
			UNBEKANNT = 15,
			/// <summary>
			/// Ein Temperaturmodul
			/// </summary>
			TEMPERATURMODUL = 0,
			/// <summary>
			/// Ein Statusmodul
			/// </summary>
			STATUSMODUL = 1,
			/// <summary>
			/// Ein Zählermodul
			/// </summary>
			ZÄHLERMODUL = 2,
			/// <summary>
			/// Ein Analogmodul
			/// </summary>
			ANALOGMODUL = 3,
			/// <summary>
			/// Ein Temperaturlogmodul
			/// </summary>
			TEMPERATURLOGMODUL = 4,
			/// <summary>
			/// Ein Sensor Aktor Modul
			/// </summary>
			SENSORAKTORMODUL = 5,
			/// <summary>
			/// Universalmodul
			/// </summary>
			MIXEDSIGNALMODUL = 6,
			/// <summary>
			/// Temperaturmodul mit extenen Fühler
			/// </summary>
			TCHECKMODUL = 7,
			REPEATER = 8,
			RECEIVER = 24,
			/// <summary>
			/// GetModulTyp reads only four bits, so values of 16 and above never come from a serial
			/// number and can only be assigned directly.
			/// </summary>
			FAKTORISIERTE_ZÄHLER = 16,
			FAKTORISIERTE_ANALOGMODULE = 17,
			VIRTUELLE_KANÄLE = 18,
			TCHECKMODULKANAL = 19,
			MONITORING_RECEIVER = 88,
		}


		/// <summary>
		/// Backing field for ShowPlatziert and Platziert; a placed module is drawn black and an
		/// unplaced one gray.
		/// </summary>
		private bool mPlatziert;
		/// <summary>
		/// Delete sets this flag so that Save and SaveChannels stop writing rows for a module that
		/// is being removed.
		/// </summary>
		private bool isDeleted;

		/// <summary>
		/// Schaltet die Sichtbarkeit des Moduls ein oder aus
		/// </summary>
		private bool ShowPlatziert
		{
			set
			{
				mPlatziert = value;
				// This node and its direct child nodes change color together, so channel nodes
				// follow the placement state.
				ForeColor = mPlatziert ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
				foreach (TreeNode Node in Nodes)
				{
					Node.ForeColor = ForeColor;
				}
			}
			get
			{
				return mPlatziert;
			}

		}

		public Class_Logger logger;

		/// <summary>
		/// The setter writes only on a change and stores the tri-state as a byte through DB.Update,
		/// so the cached value and T_Modul stay in step; switching to false also writes a debug
		/// line naming the module.
		/// </summary>
		public bool Binary_Mode
		{
			get
			{
				// A stored true or false wins; only Unknown falls through to the serial rule
				// below, where a serial of 0 or any serial above 4250 counts as binary.
				if (mBinaryMode != Global.Tribool.Unknown)
					return (bool)mBinaryMode;
				return Seriennummer == 0 || Seriennummer > 4250; // everything above should be TSF 433 
			}
			set
			{
				if (mBinaryMode != (Global.Tribool)value)
				{
					if (!value) {
						Global.Debug("BinaryMode für " + FullSlashName + " = false !!!");
					}
					mBinaryMode = (Global.Tribool)value;
					DB.Update(this, "T_Modul where ID = " + ID, new[] { "BinaryMode" }, new object[] { (byte)(int)mBinaryMode });
				}
			}
		}


		/// <summary>
		/// Archivsendezeit holds minutes since midnight: 90 becomes 01:30 and 1439 becomes 23:59.
		/// </summary>
		public TimeSpan[] ArchivSendTimeSpan
		{
			get
			{
				return new[] { new TimeSpan(Archivsendezeit[0] / 60, Archivsendezeit[0] % 60, 0), new TimeSpan(Archivsendezeit[1] / 60, Archivsendezeit[1] % 60, 0) };
			}
		}
		/// <summary>
		/// Two entries: SetModulKonfiguration fills them, and WriteKonfigurationToModule writes
		/// them to module parameters 22 and 23.
		/// </summary>
		public ushort[] Archivsendezeit = new ushort[2];

		/// <summary>
		/// Die anzahl an 16 bit Datenwörtern, die pro Tag gelesen werden
		/// </summary>
		public virtual int LoggerWordsPerDay { get { return 96; } }

		/// <summary>
		/// The setter also sets the tree node's Text, so the displayed label always matches the
		/// stored name.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return mBezeichnung;
			}
			set
			{
				mBezeichnung = value;
				Text = value;
			}
		}


		public virtual List<Class_Messkanal> Messkanäle
		{
			get
			{
				return _Messkanäle;
			}
		}


		/// <summary>
		/// Builds a new list on each call, so callers may change it without touching Messkanäle;
		/// IsRealerMesskanal decides membership, and VirtuelleMesskanäle below takes the
		/// complement.
		/// </summary>
		public List<Class_RealerMesskanal> RealeMesskanäle
		{
			get
			{
				List<Class_RealerMesskanal> list = new List<Class_RealerMesskanal>();
				foreach (Class_Messkanal mk in Messkanäle)
				{
					if (mk.IsRealerMesskanal()) list.Add((Class_RealerMesskanal)mk);
				}
				return list;
			}
		}

		public List<Class_VirtuellerMesskanal> VirtuelleMesskanäle
		{
			get
			{
				List<Class_VirtuellerMesskanal> list = new List<Class_VirtuellerMesskanal>();
				foreach (Class_Messkanal mk in Messkanäle)
				{
					if (!mk.IsRealerMesskanal()) list.Add((Class_VirtuellerMesskanal)mk);
				}
				return list;
			}
		}



		/// <summary>
		/// Used for modules without a site: it only sets the icons, because Standort is still null
		/// and no context menu can be found.
		/// </summary>
		public Class_Modul()
		{
			InitModul();
		}

		/// <summary>
		/// Null while the node is outside a TreeView or the form holding it is not a Form_LogIt.
		/// </summary>
		public Form_LogIt Main
		{
			get
			{
				if (TreeView == null) return null;
				Form_LogIt ret = TreeView.FindForm() as Form_LogIt;
				if (ret == null) return null;
				return ret;
			}
		}

		
		/// <summary>
		/// Name is set to the decimal serial so tree lookups by key can find the module; only when
		/// a site is given is the module attached to that site's nodes and given a week time table
		/// and a context menu.
		/// </summary>
		public Class_Modul(Class_Standort Standort, string Bezeichnung, uint Seriennummer, ushort Sendeintervall, bool DbAct) : base(Bezeichnung)
		{
			this.DBAct = DbAct;
			this.Bezeichnung = Bezeichnung;
			this.Standort = Standort;
			this.Seriennummer = Seriennummer;
			this.Sendeintervall = Sendeintervall;

			Name = Seriennummer.ToString();
			SetToolTipText();

			if (Standort != null)
			{
				avoidWeekTimeTable = new WeekTimeTableList(this, "");
				Standort.Nodes.Add(this);
				InitModul();
			}
		}

		/// <summary>
		/// The group name is added as a third line only when the project returns one for
		/// StammdatenID.
		/// </summary>
		public void SetToolTipText()
		{
			if (Modulgruppenbezeichnung == "") ToolTipText = (Bezeichnung + "\n\r" + SeriennummerToString());
			else ToolTipText = (Bezeichnung + "\n\r" + SeriennummerToString() + "\n\r" + Modulgruppenbezeichnung);
		}

		/// <summary>
		/// Image indexes 2 and 3 select the normal and the selected icon in the tree's image list;
		/// the context menu comes from the project's main form when one exists.
		/// </summary>
		private void InitModul()
		{
			ImageIndex = 2;
			SelectedImageIndex = 3;
			if ((Standort != null) && (Standort.Projekt.Form_LogIt != null))
			{
				ContextMenuStrip = Standort.Projekt.Form_LogIt.contextMenuStrip_Modul;
			}
		}


		public string ModultypToString()
		{
			return ModultypenToString(this.Modultyp);
		}
		/// <summary>
		/// Types without a case here, such as REPEATER or the values from 16 up, yield an empty
		/// string.
		/// </summary>
		public static string ModultypenToString(MODULTYP Modultyp)
		{
			switch (Modultyp)
			{
				case MODULTYP.ANALOGMODUL:
					return language.Class_Modul_Modultyp_ANALOGMODUL;
				case MODULTYP.MIXEDSIGNALMODUL:
					return language.Class_Modul_Modultyp_MIXEDSIGNALMODUL;
				case MODULTYP.SENSORAKTORMODUL:
					return language.Class_Modul_Modultyp_SENSORAKTORMODUL;
				case MODULTYP.STATUSMODUL:
					return language.Class_Modul_Modultyp_STATUSMODUL;
				case MODULTYP.TEMPERATURLOGMODUL:
					return language.Class_Modul_Modultyp_TEMPERATURLOGMODUL;
				case MODULTYP.TEMPERATURMODUL:
					return language.Class_Modul_Modultyp_TEMPERATURMODUL;
				case MODULTYP.ZÄHLERMODUL:
					return language.Class_Modul_Modultyp_ZAEHLERMODUL;
				case MODULTYP.TCHECKMODUL:
					return language.Class_Modul_Modultyp_TCHECKER;
				case MODULTYP.UNBEKANNT:
					return language.Unbekannt;
				default:
					return "";
			}
		}


		/// <summary>
		/// Chooses the subclass from the top four bits of Seriennummer; a type without a case, such
		/// as RECEIVER, leaves the result null. With a template module the constructor creates no
		/// channels, because the template's settings and channels, real ones included, are copied
		/// afterwards and everything is saved to the given recordsets.
		/// </summary>
		public static Class_Modul NewModul(uint Seriennummer, Class_Standort Standort, string Bezeichnung, bool DBact = true, EventHandler DoParameterFailed = null, Class_Modul VorlageModul = null,
			bool CreateChannel = true, ushort Hardwarekonfiguration = 0, ushort Anwendungskonfiguration = 0, ushort Logkonfiguration = 0, ushort Archivsendezeit_1 = 0, ushort Archivsendezeit_2 = 0, ushort Sendeintervall = 18, ADODB.Recordset T_Modul = null, ADODB.Recordset T_Messkanal = null)
		{
			Class_Modul ret=null;

			if (VorlageModul != null) CreateChannel = false;
			switch (GetModulTyp(Seriennummer))
			{
				case MODULTYP.ANALOGMODUL:
					ret = new Class_Analogmodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, Class_Messkanal.EINHEIT.Volt, T_Modul, T_Messkanal);
					break;
				case MODULTYP.MIXEDSIGNALMODUL:
					ret = new Class_Mixedsignalmodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit_1, Archivsendezeit_2, T_Modul, T_Messkanal, CreateChannel);
					break;
				case MODULTYP.SENSORAKTORMODUL:
					ret = new Class_Sensoraktormodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, DoParameterFailed, CreateChannel, T_Modul, T_Messkanal);
					break;
				case MODULTYP.STATUSMODUL:
					ret = new Class_Statusmodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, T_Modul, T_Messkanal);
					break;
				case MODULTYP.TEMPERATURLOGMODUL:
					ret = new Class_Temperaturlogmodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, T_Modul, T_Messkanal);
					break;
				case MODULTYP.TEMPERATURMODUL:
					ret = new Class_Temperaturmodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, T_Modul, T_Messkanal);
					break;
				case MODULTYP.ZÄHLERMODUL:
					ret = new Class_Zählermodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, T_Modul, T_Messkanal, Class_Messkanal.EINHEIT.KWh, Class_Messkanal.EINHEIT.KWh);
					break;
				case MODULTYP.TCHECKMODUL:
					ret = new Class_TCheckModul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, T_Modul, T_Messkanal);
					break;
				case MODULTYP.REPEATER:
					ret = new Class_Repeatermodul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall);
					break;
				case MODULTYP.UNBEKANNT:
					ret = new Class_UnknownModul(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, CreateChannel, T_Modul, T_Messkanal);
					break;
			}

			if (ret != null)
			{
				if (VorlageModul != null)
				{
					VorlageModul.CopyRelevantsTo(ret);
					VorlageModul.CopyKanalRelevantsTo(ret, true);
					ret.SaveAll(T_Modul, T_Messkanal);
				}
				// Runs for every module that was created, so the project can recheck how many
				// modules it holds.
				if ((Standort != null) && (Standort.Projekt != null)) Standort.Projekt.CheckModulCount();
			}

			return ret;
		}

		/// <summary>
		/// Rebuilds a module from a T_Modul row. The serial and the name go through the
		/// serial-based factory without channels, then each stored column is copied onto the new
		/// object, and the channels are read from T_Messkanal last, once the type-specific settings
		/// are in place.
		/// </summary>
		public static Class_Modul NewModul(ADODB.Connection connection, ADODB.Fields dbModulFields, Class_Standort Standort, EventHandler DoParameterFailed = null)
		{
			Class_Modul ret = NewModul((uint)(int)dbModulFields["Seriennummer"].Value, Standort, (string)dbModulFields["Bezeichnung"].Value, true, DoParameterFailed, null, false);
			ret.ID = (int)dbModulFields["ID"].Value;


			// BinaryMode is stored as a small integer and turned back into the tri-state, so an
			// unknown value survives a round trip.
			ret.mBinaryMode = new Global.Tribool((int)(short)dbModulFields["BinaryMode"].Value);
			// Modules in archive projects are never shown as placed, whatever the stored flag
			// says.
			ret.ShowPlatziert = (bool)dbModulFields["Platziert"].Value && !Standort.Projekt.IsArchiv;
			ret.mBatteriekapazität = (byte)(int)dbModulFields["Batteriekapazitaet"].Value;
			// Text columns are copied only when they hold a string, so a database null keeps the
			// default empty string.
			if (dbModulFields["Firmwareversion"].Value.GetType() == typeof(string)) ret.mFirmwareversion = (string)dbModulFields["Firmwareversion"].Value;
			ret.mOptionen = (ushort)(int)dbModulFields["Optionen"].Value;
			ret.Sendeintervall = (ushort)(int)dbModulFields["Sendeintervall"].Value;
			DateTime dateTime;
			// A date that does not parse leaves the default: MinValue for the start date and the
			// fixed default for the calibration date.
			if (DateTime.TryParse(dbModulFields["Startdatum"].Value.ToString(), out dateTime)) ret.mStartdatum = dateTime;
			if (DateTime.TryParse(dbModulFields["Kalibrierdatum"].Value.ToString(), out dateTime)) ret.mKalibrierdatum = dateTime;
			// A non-string plan is replaced by an empty string in the row itself, before the cast
			// below reads it.
			if (!(dbModulFields["AssignedWeekTimePlan"].Value is string)) dbModulFields["AssignedWeekTimePlan"].Value = "";
			ret.avoidWeekTimeTable = new WeekTimeTableList(ret, (string)dbModulFields["AssignedWeekTimePlan"].Value);
			ret.mModulzusatzinfo = dbModulFields["Modulzusatzinfo"].Value.ToString();
			ret.mModulUserinfo = dbModulFields["ModulUserinfo"].Value.ToString();

			ret.mFeldstärke = (byte)(int)dbModulFields["Feldstärke"].Value;
			if (dbModulFields["Datenpunktkennung"].Value.GetType() == typeof(string)) ret.Datenpunktkennung = (string)dbModulFields["Datenpunktkennung"].Value;
			ret.StammdatenID = (int)dbModulFields["StammdatenID"].Value;
			// The tooltip was built before StammdatenID was known; it is rebuilt only when a group
			// can be looked up.
			if(ret.StammdatenID > 0) ret.SetToolTipText();
			if (dbModulFields["DirtyConfig"].Value.GetType() == typeof(bool)) ret.mDirtyConfig = (bool)dbModulFields["DirtyConfig"].Value;
			

			/// Sensoraktormodule extended values
			if (ret.Modultyp == MODULTYP.SENSORAKTORMODUL)
			{
				if (dbModulFields["SAMTemperaturEin"].Value.GetType() == typeof(double)) ((Class_Sensoraktormodul)ret).TemperaturEin = (double)dbModulFields["SAMTemperaturEin"].Value;
				if (dbModulFields["SAMTemperaturAus"].Value.GetType() == typeof(double)) ((Class_Sensoraktormodul)ret).TemperaturAus = (double)dbModulFields["SAMTemperaturAus"].Value;
				((Class_Sensoraktormodul)ret).CoolingOff = (uint)(int)dbModulFields["SAMCoolingOff"].Value;
				// Cooling times above 600 are reset to 0, and CoolingOn below is handled the same
				// way.
				if (((Class_Sensoraktormodul)ret).CoolingOff > 600) ((Class_Sensoraktormodul)ret).CoolingOff = 0;
				((Class_Sensoraktormodul)ret).CoolingOn = (uint)(int)dbModulFields["SAMCoolingOn"].Value;
				if (((Class_Sensoraktormodul)ret).CoolingOn > 600) ((Class_Sensoraktormodul)ret).CoolingOn = 0;
				((Class_Sensoraktormodul)ret).CoolingOffMax = (double)dbModulFields["SAMCoolingOffMax"].Value;
				((Class_Sensoraktormodul)ret).CoolingOnMin = (double)dbModulFields["SAMCoolingOnMin"].Value;
				((Class_Sensoraktormodul)ret).ParameterField =(uint)(int)dbModulFields["SAMParameterField"].Value;
				((Class_Sensoraktormodul)ret).SetParameter(Class_Sensoraktormodul.Parameter.Abtauen, false); // set abtauen default false since parameter was not read
				((Class_Sensoraktormodul)ret).IsAlarmMelder = (bool)dbModulFields["SAMIsAlarmMelder"].Value;
				((Class_Sensoraktormodul)ret).NV27 = (ushort)(int)dbModulFields["SAMNv27"].Value;
				if (dbModulFields["TTRFtpARCHPollDoneDate"].Value.GetType() == typeof(DateTime))
					((Class_Sensoraktormodul)ret).TTRFtpARCHPollDoneDate = (DateTime)dbModulFields["TTRFtpARCHPollDoneDate"].Value;
            }

			
			// Hardwarekonfiguration und Logkonfiguration können durch die Funktionskarte geändert worden sein.
			// Passt diese nicht zu der DB werden die Werte geändert.
			// In selber Methode werden auch die Optionen individuell für MSM gesetzt.
			ret.SetModulKonfiguration((ushort)(int)dbModulFields["Hardwarekonfiguration"].Value, (ushort)(int)dbModulFields["Anwendungskonfiguration"].Value, (ushort)(int)dbModulFields["Logkonfiguration"].Value, (ushort)(int)dbModulFields["Archivsendezeit_0"].Value, (ushort)(int)dbModulFields["Archivsendezeit_1"].Value, true, false, false);


			/// Mixedsignalmodule extended values
			if (ret.Modultyp == MODULTYP.MIXEDSIGNALMODUL)
			{
				if (dbModulFields["TTRFtpARCHPollDoneDate"].Value.GetType() == typeof(DateTime))
					((Class_Mixedsignalmodul)ret).TTRFtpARCHPollDoneDate = (DateTime)dbModulFields["TTRFtpARCHPollDoneDate"].Value;
			}

			/// Zählermodule extended values
			if (ret.Modultyp == MODULTYP.ZÄHLERMODUL)
			{
				((Class_Zählermodul)ret).IsLogger = (bool)dbModulFields["IsLogger"].Value;
			}

			if (ret.Modultyp == MODULTYP.REPEATER)
			{
				((Class_Repeatermodul)ret).mRepeaternummer = (int)dbModulFields["Repeaternummer"].Value;
			}

			// IsLogger is virtual; for the types where it returns true, the logger's last read-out
			// date is restored from the row.
			if (ret.IsLogger)
			{
				// The field should be always of DateTime Type. But is sometimes null. Therefore simple cast will cause InvalidCastException
				if (typeof(DateTime) == dbModulFields["ReadOutDate"].Value.GetType()) 
				{
					try
					{
					ret.logger.ReadOutDate = (DateTime)dbModulFields["ReadOutDate"].Value;
					}
					catch(Exception ex)
					{
						Global.Debug(ex);
					}
				}
			}
			
			if (ret.Modultyp == MODULTYP.TCHECKMODUL)
			{
				((Class_TCheckModul)ret).LastValueAddChannelID = (int)dbModulFields["LastValueAddChannelID"].Value;
			}

			// Channels are read after all module fields are set; DBReadMesskanäle clears any
			// channels the constructor made before loading the stored ones.
			ret.DBReadMesskanäle(connection);

			return ret;
		}


		/// <summary>
		/// Nimmt das Modul in Betrieb
		/// </summary>
		/// <returns>true, wenn die Inbetriebnahmen erfolgreich war</returns>
		public virtual bool Inbetriebnahme(bool GoCheck = true)
		{
			// Subclasses may override this; the base runs the shared static sequence on this
			// module.
			return Inbetriebnahme(this, GoCheck);
		}

		/// <summary>
		/// Writes the radio channel Global.Funkkanal to parameter 6 through the inductive
		/// interface, trying binary mode twice and then non-binary mode twice. The out value
		/// reports which mode answered; if neither did, it is set back to true and the method
		/// returns false.
		/// </summary>
		public static bool SetFunkkanal(out bool BinaryMode)
		{
			uint seriennummer = 0;
			BinaryMode = true;
			for (int i = 0; i < 2; i++)
			{
				if (Global.TTP.WriteNV((ushort)Global.Funkkanal, 6, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, true)) return true;
			}
			BinaryMode = false;
			for (int i = 0; i < 2; i++)
			{
				if (Global.TTP.WriteNV((ushort)Global.Funkkanal, 6, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, false, true)) return true;
			}
			BinaryMode = true;
			return false;
		}

		/// <summary>
		/// Nimmt das Modul in Betrieb
		/// </summary>
		/// <returns>true, wenn die Inbetriebnahmen erfolgreich war</returns>
		public static bool Inbetriebnahme(Class_Modul modul, bool GoCheck = true)
		{
			// Starts at 0; the firmware read below fills it with the serial of the module on the
			// configurator, and every later call passes it by ref, so all steps address that same
			// module. Each failed step returns through MessageBoxKommunikationsfehler.
			uint seriennummer = 0;
			// With GoCheck the user must confirm first; a refusal ends the run before any hardware
			// access.
			if (GoCheck && (!Form_Press_GO.GetGo(""))) return false;

			bool BinaryMode;
			if (!SetFunkkanal(out BinaryMode))
			{
				return Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Modulinduktivverbindung, true);
			}
			// The mode that answered in SetFunkkanal is stored, and saved by the setter, before
			// any further read, so all later calls use it.
			modul.Binary_Mode = BinaryMode;
			string Firmwareversion;
			bool validFirmwareVersion;
			if (!Global.TTP.ReadFirmwareVersionModul(ref seriennummer, out Firmwareversion, out validFirmwareVersion, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode,2)) {
				return Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Modulinduktivverbindung, true);
			}

			// The serial read from the hardware must decode to this object's type; a module of
			// another class cannot be commissioned into it.
			if (GetModulTyp(seriennummer) != modul.Modultyp) return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_Modultyp_falsch + "\n\r" + language.Form_Commissioning_Modultyp_ungeeignet, true);
			if (modul.Modultyp == MODULTYP.MIXEDSIGNALMODUL)
			{
				Class_Mixedsignalmodul MSM = (Class_Mixedsignalmodul)modul;
				ushort hardwareConfig, anwendungsConfig, archivierung, archivSendezeit1, archivSendezeit2;
				if (!Class_Mixedsignalmodul.GetMixedSignalModulKonfiguration(ref seriennummer, modul.Binary_Mode, out hardwareConfig, out anwendungsConfig, out archivierung, out archivSendezeit1, out archivSendezeit2, false, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
				{
					return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_Hardwarekonfiguration_lesefehler, true);
				}
				// Every bit of the planned application configuration must also be set in the
				// hardware configuration: hardware 0x00F0 with application 0x0030 passes, while
				// application 0x0100 fails.
				if ((hardwareConfig & MSM.Anwendungskonfiguration) != MSM.Anwendungskonfiguration)
				{
					MessageBox.Show(language.Form_Commissioning_Modultyp_falsch + "\n\r" + language.Form_Commissioning_Modultyp_ungeeignet);
					return false;
				}
				MSM.Hardwarekonfiguration = hardwareConfig;
			}
			// Returns project and site names when the serial is already stored elsewhere, and an
			// empty first entry means it is free. Moving it from another project or site needs the
			// user's consent, and a module already placed with this serial is unplaced first.
			string[] Project_Site = DB.CheckIfSerialnumberIsPlacedElsewhere(seriennummer, "");
			if (Project_Site[0] != "")
			{
				if ((Project_Site[0] != modul.Standort.Projekt.Bezeichnung) ||
					(Project_Site.Length <= 1) ||
					(Project_Site[1] != modul.Standort.Bezeichnung))
				{
					if (!DB.AskIfReplaceSerialnumber(seriennummer, Project_Site))
					{
						Global.TTP.SignalState(false);
						return false;
					}
					Class_Modul placedModule;
					if (modul.Main.IstSeriennummerPlatziert(seriennummer, out placedModule))
					{
						if (!placedModule.SetPlatziert(false, false))
						{
							Global.TTP.SignalState(false);
							return false;
						}
					}
				}
			}

			// Placement is set before the start date is handled; the failure branches that follow
			// clear it again.
			modul.Platziert = true;
			if (!CommissionStartDate(ref seriennummer, modul, GoCheck ? false : true))
			{
				modul.Platziert = false;
				return Global.MessageBoxKommunikationsfehler("");
			}

			string textSendeintervall = "";
			ushort value;
			if (!Global.TTP.ReadNV(0, 5, out value, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
			{
				modul.Platziert = false;
				return Global.MessageBoxKommunikationsfehler("");
			}
			// Only the low byte of parameter 5 is compared with 18. In UserParameterMode a
			// difference is only reported, as the value divided by 4; otherwise the parameter is
			// rewritten as the high byte of Sendeintervall plus 18, so Sendeintervall 0x0312
			// writes 0x0312.
			if ((value & 255) != 18)
			{
				if (Global.UserParameterMode)
				{
					textSendeintervall = language.StandardSendeintervall.Replace("<intervall>", (value / 4).ToString()) + "\r\n";
				}
				else if (!Global.TTP.WriteNV((ushort)((modul.Sendeintervall & 0xff00) + 18), 5, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
				{
					modul.Platziert = false;
					return Global.MessageBoxKommunikationsfehler(language.Korrektur_StandardSendeintervall_Fehler);
				}
			}
			else if ((modul.Modultyp == MODULTYP.MIXEDSIGNALMODUL) && ((value >> 8) != (modul.Sendeintervall >> 8)))
			{
				if (!Global.TTP.WriteNV((ushort)((modul.Sendeintervall & 0xff00) + 18), 5, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
				{
					modul.Platziert = false;
					return Global.MessageBoxKommunikationsfehler(language.Korrektur_StandardSendeintervall_Fehler);
				}
			}

			if (!Global.TTP.ReadNV(0, 7, out value, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
			{
				modul.Platziert = false;
				return Global.MessageBoxKommunikationsfehler("");
			}
			// Parameter 7 must read 60 and is treated like parameter 5: reported in
			// UserParameterMode, rewritten otherwise.
			if (value != 60)
			{
				if (Global.UserParameterMode)
				{
					textSendeintervall = language.StandardKalibrierzyklus.Replace("<intervall>", value.ToString()) + "\r\n";
				}
				else if (!Global.TTP.WriteNV((ushort)(60), 7, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
				{
					modul.Platziert = false;
					return Global.MessageBoxKommunikationsfehler(language.Korrektur_StandardKalibrierzyklus_Fehler);
				}
			}
			if (textSendeintervall != "") System.Windows.Forms.MessageBox.Show(textSendeintervall, language.Standardabweichung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			// The operating mode gets Global.InbetriebnahmeStunden converted to minutes as its
			// word parameter and 4 as its byte parameter; 2 hours give 120.
			if (!Global.TTP.SetOPRMode((ushort)(Global.InbetriebnahmeStunden * 60), 4, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
			{
				modul.Platziert = false;
				return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_Startmodus);
			}

			// Firmware and serial are copied from the hardware only after all checks above passed,
			// so a run that fails earlier leaves the object's identity unchanged.
			modul.mFirmwareversion = Firmwareversion;
			modul.Seriennummer = seriennummer;

			// Options are read here and again after the texts are written, so the saved value is
			// the module's state at the end of the run.
			if (Global.TTP.ReadNV(0, 0, out value, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
				modul.mOptionen = value;

			// Type-specific setup; on failure the branches reset the serial to the type's
			// placeholder, so the object no longer holds the hardware's serial.
			switch (modul.Modultyp)
			{
				case MODULTYP.ANALOGMODUL:
					Class_Analogmodul ANA = (Class_Analogmodul)modul;
					if (!ANA.SetAnalogmodulmodus(ANA.Analogmodus))
					{
						modul.SetInitialSerial();
						modul.Platziert = false;
						return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_Analogmodus_Uebertragungsfehler);
					}
					break;
				case MODULTYP.MIXEDSIGNALMODUL:
					Class_Mixedsignalmodul MSM = (Class_Mixedsignalmodul)modul;
					if (!MSM.WriteKonfigurationToModule(false))
					{
						modul.SetInitialSerial();
						return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_MSM_Uebertragungsfehler);
					}
					if (MSM.CanBeLogger) MSM.SetRTC(); 
					break;
				case MODULTYP.SENSORAKTORMODUL:
					Class_Sensoraktormodul SAM = (Class_Sensoraktormodul)modul;
					// A flag is set for each control parameter before DoRegelparameter runs; the
					// two cooling times are flagged only when they are nonzero.
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.All, true);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.CoolingOff, SAM.CoolingOff != 0);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.CoolingOffMax, true);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.CoolingOn, SAM.CoolingOn != 0);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.CoolingOnMin, true);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.TemperaturAus, true);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.TemperaturEin, true);
					SAM.SetParameter(Class_Sensoraktormodul.Parameter.Regelung, true);
					modul.Seriennummer = seriennummer;
					if (!SAM.DoRegelparameter(true, false))
					{
						modul.SetInitialSerial();
						return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_SAM_Uebertragungsfehler);
					}
					if (!SAM.WriteKonfigurationToModule(false))
					{
						modul.SetInitialSerial();
						return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_SAM_Uebertragungsfehler);
					}
					SAM.SetRTC();
					break;
				case MODULTYP.TEMPERATURLOGMODUL:
					Class_Temperaturlogmodul LOG = (Class_Temperaturlogmodul)modul;
					// The logging module gets a second operating-mode write, with word 0 and byte
					// 130, before its clock is set.
					if (!Global.TTP.SetOPRMode(0, 130, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
					{
						modul.SetInitialSerial();
						return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_Temperaturlogger_Uebertragungsfehler);
					}
					LOG.SetRTC();
					break;
				// Counter modules are marked as loggers when they are commissioned.
				case MODULTYP.ZÄHLERMODUL:
					(modul as Class_Zählermodul).IsLogger = true;
					break;
                case MODULTYP.TEMPERATURMODUL: break;
                case MODULTYP.STATUSMODUL: break;
			}
			// Stored texts are written back into the module quietly; a failure resets the serial
			// like the branches above.
			if (modul.ModulUserInfo != "")
			{
				if (!modul.SendUserText(modul.ModulUserInfo, true))
				{
					modul.SetInitialSerial();
					return Global.MessageBoxKommunikationsfehler(language.Schreibe_Benutzerinfo_Fehlgeschlagen);
				}
			}

			if (modul.ModulzusatzInfo != "")
			{
				if (!modul.SendInfoText(modul.ModulzusatzInfo, true))
				{
					modul.SetInitialSerial();
					return Global.MessageBoxKommunikationsfehler(language.Schreibe_Zusatzinfo_Fehlgeschlagen);
				}
			}

			if (Global.TTP.ReadNV(0, 0, out value, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
				modul.mOptionen = value;

			// The final save covers the module and all its channels, and its result also drives
			// the configurator's status signal.
			bool ret = modul.SaveAll();
			Global.TTP.SignalState(ret);
			return ret;
		}
        /// <summary>
        /// Reads parameter 9; 0xffff counts as a module not yet started, so the current UTC date is
        /// packed as day + month*32 + (year-2000)*512 into parameter 8 and parameter 9 is cleared.
        /// Day 5, month 3 and year offset 10 give 5 + 96 + 5120 = 5221. Otherwise the user confirms
        /// (unless quiet) and parameter 8 is unpacked with the same layout; an impossible date
        /// throws and is reported as a communication error. Repeaters use their own routine.
        /// </summary>
        private static bool CommissionStartDate(ref uint Seriennummer, Class_Modul modul, bool quiet = false)
        {
            if (modul.Modultyp == MODULTYP.REPEATER) return Class_Repeatermodul.CommissionStartDate(ref Seriennummer, modul);
            Class_TTP.KANAL Kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
            ushort value;
            if (!Global.TTP.ReadNV(0, 9, out value, ref Seriennummer, Kanal, modul.Binary_Mode)) return Global.MessageBoxKommunikationsfehler("");

            DateTime Datum;
            if (value == 0xffff)
            {
                Datum = DateTime.UtcNow;
                ushort datVal = (ushort)(Datum.Day + Datum.Month * 32 + (Datum.Year - 2000) * 512);
                if (Global.TTP.WriteNV(datVal, 8, ref Seriennummer, Kanal, modul.Binary_Mode, true))
                {
                    if (!Global.TTP.WriteNV(0, 9, ref Seriennummer, Kanal, modul.Binary_Mode, true)) return Global.MessageBoxKommunikationsfehler("");
                }
                else return Global.MessageBoxKommunikationsfehler("");
            }
            else
            {
                if (!quiet && !Form_Press_GO.GetGo(language.Modul_bereits_inbetrieb_genommen)) return false;
                if (!Global.TTP.ReadNV(0, 8, out value, ref Seriennummer, Kanal, modul.Binary_Mode)) return Global.MessageBoxKommunikationsfehler("");
                try
                {
                    Datum = new DateTime(2000 + (value >> 9), (value >> 5) & 0x0f, value & 31);
                }
                catch (Exception ex)
                {
                    Global.Debug(ex);
                    return Global.MessageBoxKommunikationsfehler(ex.Message);
                }
            }

            modul.Startdatum = Datum;
            return true;
        }
		/// <summary>
		/// Finds or creates the project, site and module nodes for a serial by name. A missing
		/// project gets a new database and tree node. A missing site is created through
		/// StandortNeu, after which the tree's selected node is taken as that site. A module with
		/// the same serial and name is reused, and placed on request; otherwise a new one is built
		/// and saved, after a warning if the serial is placed elsewhere.
		/// </summary>
		public static Class_Modul CreatePath(Form_LogIt Main, uint seriennummer, string standort, string projektbezeichnung, string modulbezeichnung, bool platzieren = true)
		{
			Class_Projekt Projekt = null;
			if (!Main.treeView_Main.Nodes.ContainsKey(projektbezeichnung))
			{
				if (DB.Create(projektbezeichnung))
				{
					Projekt = new Class_Projekt(projektbezeichnung, true);
					Main.treeView_Main.Nodes.Add(Projekt);
					Main.treeView_Main.Nodes[projektbezeichnung].ContextMenuStrip = Main.contextMenuStrip_treeViewMain_Projekt;
					Main.treeView_Main.Nodes[projektbezeichnung].Checked = true;
				}
				else
				{
					MessageBox.Show(language.Form_LogIt_DB_anlegefehler, language.Form_LogIt_Modul_anlegefehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			else Projekt = (Class_Projekt)Main.treeView_Main.Nodes[projektbezeichnung];

			TreeNode nodeStandort = null;
			if (Main.treeView_Main.Nodes[projektbezeichnung].Nodes.ContainsKey(standort))
			{
				nodeStandort = Main.treeView_Main.Nodes[projektbezeichnung].Nodes[standort];
			}

			if (nodeStandort == null)
			{
                if (!Class_Standort.StandortNeu(Main, (Class_Projekt)Main.treeView_Main.Nodes[projektbezeichnung], ref standort)) return null;
				nodeStandort = Main.treeView_Main.SelectedNode;
			}

			foreach (Class_Modul mod in nodeStandort.Nodes)
			{
				if ((mod.Seriennummer == seriennummer) && (mod.Bezeichnung == modulbezeichnung))
				{
					if (!mod.ShowPlatziert & platzieren) mod.SetPlatziert(true, false);
					return mod;
				}
			}
			Class_Modul platzModul;
			if (Main.IstSeriennummerPlatziert(seriennummer, out platzModul))
			{
				MessageBox.Show(language.Form_LogIt_platziert_Auslesewarnung.Replace("<seriennummer>", SeriennummerToString(seriennummer)).Replace("<projekt>", platzModul.Standort.Projekt.Bezeichnung).Replace("<standort>", platzModul.Standort.Bezeichnung), language.Form_LogIt_platziert_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			Class_Modul newModul = Class_Modul.NewModul(seriennummer, (Class_Standort)nodeStandort, modulbezeichnung, true, Main.ModulNode_doParameterFailed);
			if (newModul != null)
			{
				newModul.ShowPlatziert = platzieren;
				newModul.Save();
			}
			return newModul;
		}


		/// <summary>
		/// When the channel query fails the result is null and nothing is added, so the module is
		/// left with an empty channel list.
		/// </summary>
		internal virtual void DBReadMesskanäle(ADODB.Connection connection)
		{
			Messkanäle.Clear();
			var kanäle = DBReadMesskanäle(connection, ID, this);
			if (kanäle != null) Messkanäle.AddRange(kanäle);
		}
		
		/// <summary>
		/// Returns null only when the query cannot be opened; an empty result returns an empty list
		/// after closing the recordset here.
		/// </summary>
		public static List<Class_Messkanal> DBReadMesskanäle(ADODB.Connection connection, long ID, Class_Modul Modul)
		{
			var rs = new ADODB.Recordset();
			// The project "Rennelin" keeps database order, while all others sort channels by data
			// type.
			string sortString = Modul.Standort.Projekt.Bezeichnung == "Rennelin" ? "" : " order by Datentyp";
			if (!DB.RsOpen(connection, rs, "T_Messkanal where ModulID = " + ID + sortString)) return null;
			if (rs.RecordCount == 0)
			{
				rs.Close();
				return new List<Class_Messkanal>();
			}
			return Class_Messkanal.Messkanäle(Modul, connection, rs);			
		}

		/// <summary>
		/// Copies channels in two passes. First real channels, matched in Destination by Datentyp;
		/// then virtual channels, matched by name and linked to the destination's real channel
		/// named like the source's Bezugskanal. The order matters, because the second pass looks up
		/// real channels the first may have created. Missing real channels are created only when
		/// createRealChannel is set, and each one gets a copy of this module's week time table.
		/// </summary>
		void CopyKanalRelevantsTo(Class_Modul Destination, bool createRealChannel = false)
		{
			foreach (Class_Messkanal mk in Messkanäle)
			{
				if (mk.IsRealerMesskanal())
				{
					Class_RealerMesskanal realMk = (Class_RealerMesskanal)Destination.GetMesskanal(mk.Datentyp);
					if (realMk == null)
					{
						if (createRealChannel)
						{
							realMk = ((Class_RealerMesskanal)mk).Clone(Destination);
							realMk.Bezeichnung = mk.Bezeichnung;
							avoidWeekTimeTable.CopyTo(realMk.avoidWeekTimeTable);
							Destination.AddAndSaveNewMesskanal(realMk);
						}
					}
					else
					{
						((Class_RealerMesskanal)mk).CopyRelevantsTo(realMk);
					}
				}
			}
			foreach (Class_Messkanal mk in Messkanäle)
			{
				if (!mk.IsRealerMesskanal())
				{
					Class_RealerMesskanal realMk = (Class_RealerMesskanal)Destination.GetMesskanal(((Class_VirtuellerMesskanal)mk).Bezugskanal.Bezeichnung);
					Class_VirtuellerMesskanal virtMk = (Class_VirtuellerMesskanal)Destination.GetMesskanal(mk.Bezeichnung);
					if (virtMk == null)
					{
						virtMk = ((Class_VirtuellerMesskanal)mk).Clone(realMk);
					}
					else
					{
						((Class_VirtuellerMesskanal)mk).CopyKanalRelevantsTo(virtMk, realMk);
					}
					// Every virtual channel, whether cloned or updated, goes through
					// AddAndSaveNewMesskanal.
					Destination.AddAndSaveNewMesskanal(virtMk);
				}
			}
		}
		/// <summary>
		/// Returns false for a different module type; otherwise it copies the send interval,
		/// options, firmware text and week time table, and the channels only when asked.
		/// </summary>
		internal virtual bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
		{
			if (Destination.Modultyp != Modultyp) return false;
			Destination.Sendeintervall = Sendeintervall;
			Destination.mOptionen = mOptionen;
			Destination.mFirmwareversion = mFirmwareversion;
			avoidWeekTimeTable.CopyTo(Destination.avoidWeekTimeTable);
			if (Channels) CopyKanalRelevantsTo(Destination);
			return true;
		}

		/// <summary>
		/// Builds a module without hardware by passing the type's placeholder serial, so it goes
		/// through the same factory as a real serial.
		/// </summary>
		public static Class_Modul NewModul(MODULTYP Modultyp, Class_Standort Standort, string Bezeichnung, bool DBact, EventHandler DoParameterFailed = null, Class_Modul VorlageModul = null, 
			bool CreateChannel = true, ADODB.Recordset T_Modul = null, ADODB.Recordset T_Messkanal = null, ushort Hardwarekonfiguration = 0, ushort Anwendungskonfiguration = 0, ushort Logkonfiguration = 0, ushort Archivsendezeit_1 = 0, ushort Archivsendezeit_2 = 0, ushort Sendeintervall = 18)
		{
			return NewModul(ModulTypInitialSerial(Modultyp, VorlageModul), Standort, Bezeichnung, DBact, DoParameterFailed, VorlageModul, CreateChannel, Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit_1, Archivsendezeit_2, Sendeintervall, T_Modul, T_Messkanal);

		}


		/// <summary>
		/// Copies a template site's settings, then recreates each module except TCheck data
		/// modules, using the template module as the source of settings and channels. A new module
		/// is saved with placement on only when it is a TCheck data module.
		/// </summary>
		public static void CloneSchablone(Class_Standort Schablone, Class_Standort Standort)
		{
			EventHandler doParameterFailed = new EventHandler(Schablone.Projekt.Form_LogIt.ModulNode_doParameterFailed);
			Schablone.CopyRelevantsTo(Standort);
			foreach (Class_Modul Modul in Schablone.Nodes)
			{
				if ((Modul.Modultyp != MODULTYP.TCHECKMODUL) || (!((Class_TCheckModul)Modul).IsDataModul))
				{
					Class_Modul NewModul = Class_Modul.NewModul(Modul.Modultyp, Standort, Modul.Bezeichnung, Modul.DBAct, doParameterFailed, Modul);
					NewModul.Platziert = ((NewModul.Modultyp == MODULTYP.TCHECKMODUL) && (((Class_TCheckModul)NewModul).IsDataModul));
					NewModul.Save();
				}
			}
		}


        /// <summary>
        /// Writes either all columns from DbFields and DbValues or, when Field is given, that
        /// single column. When the caller passes rs (ownRecordset is then true), the row is found
        /// by ID and the caller's position is restored afterwards; otherwise a one-row recordset is
        /// opened and closed here. A missing row is added and its new ID read back. Returns true
        /// without writing when DBAct is off, and false for deleted modules or modules without a
        /// site.
        /// </summary>
        public bool Save(ADODB.Recordset rs = null, string Field = "", object Value = null)
        {
            if (!DBAct) return true;
            if (isDeleted) return false;
            // Holds the caller's record position; -1 stays when no recordset was passed in.
            ADODB.PositionEnum temp = (ADODB.PositionEnum)(-1);
            if (Standort == null) return false;
            bool ownRecordset = true;
            if (rs == null)
            {
                rs = new ADODB.Recordset();
                ownRecordset = false;
            }
            else temp = rs.AbsolutePosition;
            object[] field = new object[] { Field };
            object[] value = new object[] { Value };
            if (Field == "")
            {
                // Full save: both lists must stay aligned index by index, including in subclasses
                // that override them.
                field = DbFields.ToArray();
                value = DbValues.ToArray();
            }

            if (ownRecordset)
            {
                // Find needs a current row, so the search starts from the first record; an error
                // during the search is only logged.
                if (rs.RecordCount > 0)
                {
                    rs.MoveFirst();
                    try { rs.Find("ID = " + ID, 0, ADODB.SearchDirectionEnum.adSearchForward); }
                    catch (Exception ex) { Global.Debug(ex); }
                }
            }
            else if (!DB.RsOpen(Datenbank, rs, "T_Modul where ID = " + ID)) return false;

            int failCont = 0;
            for (; ; )
            {
                try
                {
                    // No matching row, so one is added: for a recordset opened here this means it
                    // was empty, for the caller's recordset that Find ran past the end.
                    if ((!ownRecordset && rs.RecordCount == 0) || (ownRecordset && rs.EOF))
                    {
                        rs.AddNew(field, value);
                        ID = (int)rs.Fields["ID"].Value;
                    }
                    else
                    {
                        if (!ownRecordset) rs.MoveFirst();
                        rs.Update(field, value);
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // Failed writes are retried every 100 ms, and the tenth failure is thrown on
                    // to the caller.
                    failCont++;
                    Global.Debug(Bezeichnung + ".Save() failed " + failCont);
                    System.Threading.Thread.Sleep(100);
                    if (failCont == 10) throw ex;
                }
            }
            if (ownRecordset)
            {
                // The saved position is restored only when it was a real record number.
                if (temp != ADODB.PositionEnum.adPosEOF && temp != ADODB.PositionEnum.adPosBOF && temp != ADODB.PositionEnum.adPosUnknown) rs.AbsolutePosition = temp;
            }
            else rs.Close();
            return true;
        }

        /// <summary>
        /// Saves every channel even after one has failed, and reports false if any of them did.
        /// </summary>
        public bool SaveChannels(ADODB.Recordset ChannelRS = null)
        {
            if (!DBAct) return true;
            if (isDeleted) return false;
            bool ret = true;
            foreach (Class_Messkanal Messkanal in Messkanäle)
            {
                if (!Messkanal.Save("", null, ChannelRS))
                {
                    ret = false;
                }
            }
            return ret;
        }

        public bool SaveAll(ADODB.Recordset ModulRS = null, ADODB.Recordset ChannelRS = null)
        {
            return Save(ModulRS, "", null) && SaveChannels(ChannelRS);
        }


        /// <summary>
        /// Löscht das Modul.
        /// </summary>
        /// <returns>Erfolgsmeldung.</returns>
        public virtual bool Delete()
        {
            // Deletes the T_Modul row first and requires exactly one affected row. isDeleted is
            // set beforehand so Save calls made meanwhile do nothing, and it is cleared again on a
            // mismatch. Then the project drops the module, the channels are deleted unless this is
            // a TCheck module that is not a data module, and the node leaves the tree.
            bool success = true;
            if (ID == -1) return false;
            if (Datenbank == null) return false;
            isDeleted = true;
            object affected;
            Datenbank.Execute("delete from T_Modul where ID = " + ID, out affected, 0);
            if ((int)affected != 1)
            {
                Global.Debug(Datenbank.ConnectionString + "::Delete from T_Modul where ID = " + ID + " --> " + (int)affected + " affected");
                isDeleted = false;
                return false;
            }
            if (Standort != null && Standort.Projekt != null) Standort.Projekt.RemoveModule(this);
            if ((this.Modultyp != MODULTYP.TCHECKMODUL) || (((Class_TCheckModul)this).IsDataModul))
            {
                // Always deletes index 0 and stops at the first failure; the loop only ends if
                // each successful Delete also shrinks Messkanäle.
                while (Messkanäle.Count > 0)
                {
                    if (!Messkanäle[0].Delete())
                    {
                        success = false;
                        break;
                    }
                }
            }
            if (Standort != null) Standort.Nodes.Remove(this);
            return success;
        }

        /// <summary>
        /// Column names for Save; overrides must keep them in the same order as DbValues.
        /// </summary>
        internal virtual List<object> DbFields
        {
            get
            {
                return new List<object> { "Seriennummer", "BinaryMode", "Bezeichnung", "Datenpunktkennung", "StandortID", "Feldstärke", "Platziert", "Batteriekapazitaet", "Modulzusatzinfo", "ModulUserinfo", "Startdatum", "Kalibrierdatum", "Sendeintervall", "StammdatenID", "Hardwarekonfiguration", "Anwendungskonfiguration", "Logkonfiguration", "Archivsendezeit_0", "Archivsendezeit_1", "Firmwareversion", "Optionen", "DirtyConfig" };
            }
        }
        /// <summary>
        /// Reads Standort.ID, so it needs a site; Save checks for one before using this list.
        /// </summary>
        internal virtual List<object> DbValues
        {
            get
            {
                return new List<object> { Seriennummer, Binary_Mode, Bezeichnung, Datenpunktkennung, Standort.ID, Feldstärke, ShowPlatziert, Batteriekapazität, mModulzusatzinfo, mModulUserinfo, Startdatum, Kalibrierdatum, Sendeintervall, StammdatenID, Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit[0], Archivsendezeit[1], mFirmwareversion, mOptionen, DirtyConfig };
            }
        }

        public string SeriennummerToString(bool leadZero = false)
        {
            return SeriennummerToString(Seriennummer, leadZero);
        }
		/// <summary>
		/// The class in the top four bits becomes the billions digit and the low 28 bits the rest:
		/// 0x60000000 + 123456 gives 6000123456, shown as 6,000,123,456 with the current culture's
		/// group separator. Without leadZero a class 0 serial shows nine digits, with it ten.
		/// </summary>
		public static string SeriennummerToString(uint Seriennummer, bool leadZero = false)
		{
			if (leadZero) return string.Format("{0:0,000,000,000}", ((Seriennummer >> 28) * 1000000000UL) + (Seriennummer % 0x10000000));
			else return string.Format("{0:000,000,000}", ((Seriennummer >> 28) * 1000000000UL) + (Seriennummer % 0x10000000));
		}

		public string SeriennummerToPointedString()
		{
			return SeriennummerToPointedString(this.Seriennummer);
		}
		/// <summary>
		/// The same number in invariant format, with commas turned into dots, so the output does
		/// not depend on the user's culture.
		/// </summary>
		public static string SeriennummerToPointedString(uint Seriennummer)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:000,000,000}", ((Seriennummer >> 28) * 1000000000UL) + (Seriennummer % 0x10000000)).Replace(',','.');
		}

		public static bool SeriennummerValid(string Seriennummer)
		{
			uint sn = StringToSeriennummer(Seriennummer);
			return (sn != Class_Modul.ModulTypInitialSerial(GetModulTyp(sn))) && (SeriennummerToString(sn) == Seriennummer);
		}

		public string FullBackslashName
		{
			get
			{
				// Throws when the module has no site or project; FullSlashName below handles that
				// case.
				return (Standort.Projekt.Bezeichnung + "\\" + Standort.Bezeichnung + "\\" + Bezeichnung);
			}
		}
		public string FullSlashName
		{
			get
			{
                // Without a site or project only the module name is returned; trailing spaces are
                // trimmed in both cases.
                if (Standort == null || Standort.Projekt == null) return Bezeichnung.TrimEnd(' ');
                return (Standort.Projekt.Bezeichnung + "/" + Standort.Bezeichnung + "/" + Bezeichnung).TrimEnd(' ');
            }
		}

		public DateTime Startdatum
		{
			get
			{
				return mStartdatum;
			}
			set
			{
				// This setter and the two that follow write only on a change, and they write their
				// single column straight into the T_Modul row with this ID.
				if (mStartdatum == value) return;
				mStartdatum = value;
				DB.Update(this, "T_Modul where ID = " + ID, new[] { "Startdatum"}, new object[] { mStartdatum });
			}
		}

		public DateTime Kalibrierdatum
		{
			get
			{
				return mKalibrierdatum;
			}
			set
			{
				if (mKalibrierdatum == value) return;
				mKalibrierdatum = value;
				DB.Update(this, "T_Modul where ID = " + ID, new[] { "Kalibrierdatum" }, new object[] { mKalibrierdatum });
			}
		}

		public bool DirtyConfig
		{
			get
			{
				return mDirtyConfig;
			}
			set
			{
				if (mDirtyConfig == value) return;
				mDirtyConfig = value;
				DB.Update(this, "T_Modul where ID = " + ID, new[] { "DirtyConfig" }, new object[] { mDirtyConfig });
			}
		}

		public string Modulzusatzinfo
		{
			// Write-only and saving: sets the text and stores it in its column. The differently
			// cased ModulzusatzInfo below reads and sets the same field without saving.
			set
			{
				if (mModulzusatzinfo == value) return;
				mModulzusatzinfo = value;
				Save(null, "Modulzusatzinfo", mModulzusatzinfo);
			}
		}
		public string ModulzusatzInfo
		{
			set
			{
				mModulzusatzinfo = value;
			}
			get
			{
				return mModulzusatzinfo;
			}
		}

        string mModulzusatzinfo = "";


		public string ModulUserinfo
		{
			// Saving setter; the differently cased ModulUserInfo below sets the same field without
			// saving.
			set
			{
				if (mModulUserinfo == value) return;
				mModulUserinfo = value;
				Save(null, "ModulUserinfo", mModulUserinfo);
			}
		}
		public string ModulUserInfo
		{
			set
			{
				mModulUserinfo = value;
			}
			get
			{
				return mModulUserinfo;
			}
		}

		string mModulUserinfo = "";

		/// <summary>
		/// The enum value is the class byte itself.
		/// </summary>
		public static byte ModulTyp2Class(MODULTYP typ) { return (byte)typ; }
		public static MODULTYP Class2ModulType(byte Class)
		{
			// Bytes that are not enum values map to UNBEKANNT, which covers a top nibble of 9
			// through 14.
			if (!Enum.IsDefined(typeof(MODULTYP), (int)Class)) return MODULTYP.UNBEKANNT;
			return (MODULTYP)Class;
		}
		public static MODULTYP GetModulTyp(uint seriennummer)
		{
			// 0x30000000 + 1234567 gives class 3, ANALOGMODUL.
			return Class2ModulType((byte)(seriennummer >> 28));
		}
		/// <summary>
        /// Gibt weider, ob es sich um eine noch nicht vergebene Seriennummer (Platzhalter) handelt
        /// </summary>
        public bool IsInitialSerial
        {
            // Only the low 27 bits are tested, so a serial whose number part is zero in those bits
            // counts as a placeholder.
            get { return (Seriennummer & 0x07ffffff) == 0; }
        }
        public static bool IsSerialnumberValid(uint Serialnumber)
        {
            return (Serialnumber & 0x07ffffff) != 0;
        }
        /// <summary>
        /// Placeholder serial: the class shifted into the top four bits with a zero number part.
        /// Class 0 gives 0, and a TCheck data module used as template gives int.MaxValue instead.
        /// </summary>
        public static uint ModulTypInitialSerial(MODULTYP typ, Class_Modul Modul = null)
        {
            uint Klasse = ModulTyp2Class(typ);
			if (Klasse == 0) return 0;
			if ((typ == MODULTYP.TCHECKMODUL) && (Modul != null) && (Modul.Modultyp == MODULTYP.TCHECKMODUL) && ((Class_TCheckModul)Modul).IsDataModul) return 2147483647; 
			return Klasse << 28;
        }
        public void SetInitialSerial()
        {
            // Used after a failed commissioning, so the object again holds only a placeholder for
            // its type.
            Seriennummer = ModulTypInitialSerial(Modultyp, this);
        }



		/// <summary>
		/// First real channel of this data type, or null.
		/// </summary>
		public virtual Class_RealerMesskanal GetRealenMesskanal(Class_TTP.TTX_DATA Datentyp, ushort Anwendungskonfiguration = 0)
		{
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if ((Kanal.Datentyp == Datentyp) && (Kanal.IsRealerMesskanal())) return (Class_RealerMesskanal)Kanal;
			}
			return null;
		}

		public virtual Class_RealerMesskanal GetRealenMesskanal(string Bezeichnung)
		{
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if ((Kanal.Bezeichnung == Bezeichnung) && (Kanal.IsRealerMesskanal())) return (Class_RealerMesskanal)Kanal;
			}
			return null;
		}

		public List<Class_VirtuellerMesskanal> GetVirtuelleMesskanäle(Class_RealerMesskanal Host)
		{
			List<Class_VirtuellerMesskanal> ret = new List<Class_VirtuellerMesskanal>();
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				// Compares by reference: only virtual channels whose Bezugskanal is this exact
				// object are returned.
				if ((!Kanal.IsRealerMesskanal()) && (((Class_VirtuellerMesskanal)Kanal).Bezugskanal == Host)) ret.Add((Class_VirtuellerMesskanal)Kanal);
			}
			return ret;
		}

		public List<Class_RealerMesskanal> GetRealeMesskanäle()
		{
			List<Class_RealerMesskanal> ret = new List<Class_RealerMesskanal>();
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if (Kanal.IsRealerMesskanal()) ret.Add((Class_RealerMesskanal)Kanal);
			}
			return ret;
		}


		/// <summary>
		/// The site's connection; it is null for modules without a site, and then Delete and the
		/// direct inserts give up.
		/// </summary>
		public ADODB.Connection Datenbank
		{
			get
			{
				if (Standort == null) return null;
				return Standort.Datenbank;
			}
		}
		/// <summary>
		/// Recomputes the virtual channels derived from Host. The host's log rows are loaded once
		/// in ascending order and handed to each virtual channel's Calculate. If a channel gained
		/// rows and is the selected tree node, the screen is refreshed: for one new row only that
		/// channel, for more a wider refresh. The refresh moves to the UI thread when the call
		/// comes from another thread.
		/// </summary>
		public void CalculateVirtuals(Class_RealerMesskanal Host, bool checkAlarm)
		{
			List<Class_VirtuellerMesskanal> Kanäle = GetVirtuelleMesskanäle(Host);
			if (Kanäle.Count == 0) return;
			ADODB.Recordset rs = new ADODB.Recordset();
			if (!DB.RsOpen(Datenbank, rs, "T_LogMessdaten where KanalID = " + Host.ID)) return;
			Class_MesswerteRecordset Logdaten = new Class_MesswerteRecordset(rs, Class_MesswerteRecordset.SortDirection.Up);
			rs.Close();

			foreach (Class_VirtuellerMesskanal vime in Kanäle)
			{
				uint added = vime.Calculate(Logdaten, checkAlarm);
				if (added > 0)
				{
					if (Main.treeView_Main.InvokeRequired)
					{
						Main.treeView_Main.BeginInvoke(new MethodInvoker(() =>
						{
							if (vime == Main.treeView_Main.SelectedNode)
							{
								if (added == 1)
								{
									Main.RenewVisibleScreen(vime);
								}
								else
								{
									Main.RenewVisibleScreen(1000, false);
								}
							}
						}));
					}
					else
					{
						if (vime == Main.treeView_Main.SelectedNode)
						{
							if (added == 1)
							{
								Main.RenewVisibleScreen(vime);
							}
							else
							{
								Main.RenewVisibleScreen(1000, false);
							}
						}
					}
				}
			}
		}

		public Class_Messkanal GetMesskanal(string Bezeichnung)
		{
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if (Kanal.Bezeichnung == Bezeichnung) return Kanal;
			}
			return null;
		}
		public Class_Messkanal GetMesskanal(Class_TTP.TTX_DATA Datentyp)
		{
			if (Messkanäle == null) return null;
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if (Kanal.Datentyp == Datentyp) return Kanal;
			}
			return null;
		}

		public Class_Messkanal GetMesskanalByAnzeigekanalposition(int Anzeigekanalposition)
		{
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if (Kanal.Anzeigekanalposition == Anzeigekanalposition) return Kanal;
			}
			return null;
		}



		/// <summary>
		/// Reads the firmware over the inductive interface to learn which module sits on the
		/// configurator, and checks that it is this one; shows messages only when showMessage is
		/// set.
		/// </summary>
		public bool ConfiguratorIsPlaced(bool showMessage)
		{
			//Funkverbindung herstellen
			uint seriennummer = 0;
			string Firmwareversion;
			bool validFirmwareVersion;
			if (!Global.TTP.ReadFirmwareVersionModul(ref seriennummer, out Firmwareversion, out validFirmwareVersion, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, Binary_Mode,2))
			{
				if (showMessage)
					MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (seriennummer != this.Seriennummer)
			{
				if (showMessage)
					MessageBox.Show(language.Form_LogIt_andere_Seriennummer_angewählt.Replace("<seriennummer>", SeriennummerToString(seriennummer)) + this.SeriennummerToString() + ".\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Fehlplatzierung, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		
		/// <summary>
		/// Same check, but on failure it returns the user's Retry or Cancel choice, and OK on
		/// success.
		/// </summary>
		public DialogResult ConfiguratorIsPlaced()
		{
			//Funkverbindung herstellen
			uint seriennummer = 0;
			string Firmwareversion;
			bool validFirmwareVersion;
			if (!Global.TTP.ReadFirmwareVersionModul(ref seriennummer, out Firmwareversion, out validFirmwareVersion, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, Binary_Mode, 2))
					return  MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
			if (seriennummer == this.Seriennummer) return DialogResult.OK;
					return MessageBox.Show(language.Form_LogIt_andere_Seriennummer_angewählt.Replace("<seriennummer>", SeriennummerToString(seriennummer)) + this.SeriennummerToString() + ".\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Fehlplatzierung, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
		}



		/// <summary>
		/// Saves the channel, into the given recordset if one is passed, then appends it to the
		/// list; always returns true.
		/// </summary>
		internal bool AddAndSaveNewMesskanal(Class_Messkanal mk, ADODB.Recordset T_Messkanal = null)
		{
			mk.Save("", null, T_Messkanal);
			Messkanäle.Add(mk);
			return true;
		}
        public bool IsActiveProject
        {
            get
            {
                // The site's parent is the project node, and its check box marks the project as
                // active.
                if (Standort == null) return false;
                return Standort.Parent != null && Standort.Parent.Checked;
            }
        }

		/// <summary>
		/// Searches the modules of checked projects and of the unknown project, matched by node
		/// Name, and returns the first placed module with this serial.
		/// </summary>
		public static bool IstSeriennummerPlatziert(TreeView treeView, uint Seriennummer, out Class_Modul platzModul)
		{
            var listOfModules = new List<Class_Modul>();
            foreach (TreeNode projectNode in treeView.Nodes)
            {
                if (projectNode.Checked || projectNode.Name == language.UNKNOWN_PROJECT) FillChildModules(projectNode, listOfModules);
            }
            foreach (Class_Modul Modul in listOfModules)
            {
                if ((Modul.Seriennummer == Seriennummer) && (Modul.Platziert))
                {
                    platzModul = Modul;
                    return true;
                }
            }
			platzModul = null;
            return false;
		}

		public virtual bool Funkverbindung { get { return false; } }
		

		DateTime mZeitstempel = DateTime.MinValue;
		/// <summary>
		/// The getter ignores the stored value whenever channels exist and returns the newest
		/// timestamp among the real channels, or MinValue if all of them are virtual.
		/// </summary>
		public DateTime Zeitstempel
		{
			set
			{
				mZeitstempel = value;
			}
			get
			{
				if (Messkanäle.Count == 0) return mZeitstempel;
				DateTime last = DateTime.MinValue;
				foreach (Class_Messkanal kanal in Messkanäle)
				{
					if (kanal.IsRealerMesskanal() && (kanal.Zeitstempel > last)) last = kanal.Zeitstempel;
				}
				return last;
			}
		}

		/// <summary>
		/// Builds three display strings. Slots 0 and 1 take the channels at display positions 0 and
		/// 1, and every other channel is appended to slot 2 followed by four spaces. Status
		/// channels show their off or on text; channels still on their initial value stay blank in
		/// slots 0 and 1 and are left out of slot 2. If nothing filled slot 1 but slot 2 has text,
		/// that text moves up into slot 1.
		/// </summary>
		public virtual string[] Hauptkanalwerte
		{
			get
			{
				string[] ret = new string[3] {"-", "-", ""};
				foreach (Class_Messkanal kanal in Messkanäle)
				{
					if ((kanal.Anzeigekanalposition == 0) || (kanal.Anzeigekanalposition == 1))
					{
						if (kanal.Einheit == Class_Messkanal.EINHEIT.Status)
						{
							ret[kanal.Anzeigekanalposition] = (kanal.Wert == 0) ? kanal.graphScale.TextOff : kanal.graphScale.TextOn;
						}
						else if (!kanal.Initialwert) ret[kanal.Anzeigekanalposition] = kanal.SkalierteLokaleWertEinheit;
						else ret[kanal.Anzeigekanalposition] = "";
					}
					else if (kanal.Einheit == Class_Messkanal.EINHEIT.Status)
					{
						ret[2] += (kanal.Wert == 0) ? kanal.graphScale.TextOff : kanal.graphScale.TextOn;
						ret[2] += "    ";
					}
					else if (!kanal.Initialwert)
					{
						ret[2] += kanal.SkalierteLokaleWertEinheit;
						ret[2] += "    ";
					}
				}
				if ((ret[1] == "-") && (ret[2] != ""))
				{
					ret[1] = ret[2];
					ret[2] = "";
				}
				return ret;
			}
		}

		/// <summary>
		/// Joins slot 0 with a real slot 1 value as "A, B"; a dash or empty slot 1 leaves slot 0
		/// alone.
		/// </summary>
		public string Hauptkanalwert
		{
			get
			{
				var values = Hauptkanalwerte;
				string ret = values[0];
				if ((values[1] != "") && (values[1] != "-")) ret += ", " + values[1];
				return ret;
			}
		}

		internal void UpdateÜbersicht(bool sort = true)
		{
			// Delegates to the main form, which needs this node to be inside its tree.
			Main.UpdateÜbersicht(this, sort);
        }

		/// <summary>
		/// Base implementation: never a logger, and assignments are ignored.
		/// </summary>
		public virtual bool IsLogger
		{
			set { }
			get { return false;	}
		}
		public virtual bool CanBeLogger
		{
			set { }
			get { return false; }
		}


		public static uint StringToSeriennummer(string txt)
		{
			uint serNo = 0;
			uint time = 0;
			try
			{
				if (txt.Length == 0) 
					return 0;
				string separator = CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator;
				// A non-breaking space (char 160), which some cultures use as group separator, is
				// replaced by a dot.
				if (separator.Length > 0 && (separator[0] == 160))
					separator = ".";
				string[] serialParts;
				if (!txt.Contains(separator)) {
					ulong test;
					if (!ulong.TryParse(txt, out test))
						return 0;
					if (test > 268435455)
						txt = txt.Insert(1, separator);
				}

				serialParts = txt.Split(new string[] { separator }, StringSplitOptions.None);
				if ((serialParts.Length == 0) && txt.Contains("."))
					serialParts = txt.Split( new string[] {"."}, StringSplitOptions.None);
				// Any other number of parts carries no class digit and is read as one number built
				// from groups of three.
				if ((serialParts.Length == 4) || (serialParts.Length == 2)) time = 1;
				foreach (string part in serialParts)
				{
					uint parse;
					if (!uint.TryParse(part, out parse))
						return 0;
					if (time == 1)
					{
						if (parse > 8)
							return 0;
						time = parse << 28;
					}
					else
					{
						serNo *= 1000;
						serNo += parse;
					}
				}
			}
			catch (Exception e) { Global.Debug(e); }
			return time + serNo;
		}

		#region modulche verwaltung
		/// <summary>
		/// Collects all modules of the project whose tree text equals projektName, and returns the
		/// one with this database ID or null.
		/// </summary>
		public static Class_Modul GetModul(TreeView treeView, string projektName, long ID)
		{
			var listOfModules = new List<Class_Modul>();
			foreach (TreeNode projectNode in treeView.Nodes)
			{
				if (projectNode.Text == projektName)
				{
					FillChildModules(projectNode, listOfModules);
					break;
				}
			}
			foreach (Class_Modul Modul in listOfModules)
			{
				if (Modul.ID == ID) return Modul;
			}
			return null;
		}
		 
		/// <summary>
		/// Depth first; nodes at level 3 or deeper are never visited, and root itself is added
		/// after its descendants when it is a module.
		/// </summary>
		public static void FillChildModules(TreeNode root, List<Class_Modul> childModules)
		{
			if (root.Nodes.Count > 0)
			{
				foreach (TreeNode node in root.Nodes)
				{
					if (node.Level < 3) FillChildModules(node, childModules);
				}
			}
			Class_Modul ret = root as Class_Modul;
			if (ret != null)
			{
				childModules.Add(ret);
			}
		}

		public static List<Class_Modul> ChildModules(TreeNode Root)
		{
			var childModules = new List<Class_Modul>();
			FillChildModules(Root, childModules);
			return childModules;
		}


		#endregion modulche verwaltung

		/// <summary>
		/// Starts the erase by writing the low 16 bits of the serial to parameter 80, then waits up
		/// to 95 steps of 250 ms, about 24 s, while keeping the UI responsive. From step 45 on,
		/// every fifth step reads parameter 67, and the erase counts as done once it reads 0; a
		/// failed read keeps waiting. The progress bar moves from 5 to 100.
		/// </summary>
		public bool DeleteLogMemory(Class_TTP.KANAL kanal)
		{
			int cont = 0;
			// 9999 is only a nonzero start value, so the loop runs until a real read returns 0.
			ushort val = 9999;
			ushort wp = (ushort)(Seriennummer & 0xffff);
			if (Parent == null) return false;
			Global.actionList.Add(language.Form_LogIt_Logspeicher_Loeschen);
			Global.SetProgressBar(5);
			WriteParameter(ref wp, 80, kanal, 15);
			Global.Debug("Logmemory deleted " + SeriennummerToString());
			while ((val != 0) && (cont < 95))
			{
				cont++;
				Global.SetProgressBar(5 + cont);
				System.Threading.Thread.Sleep(250);
				System.Windows.Forms.Application.DoEvents();
				if ((cont > 40) && (cont % 5 == 0))
				{
					if (!ReadParameter(0, 67, ref val, kanal)) val = 9999;
					Global.Debug("Memory pointer = " + val);
				}
			}
			Global.actionList.Remove(language.Form_LogIt_Logspeicher_Loeschen);
			Global.SetProgressBar(0);
			return (val == 0);
		}

		internal void DeleteArchiv()
		{
			// Clears the stored measurements of all channels and resets the read-out markers, so
			// the next read-out starts over, then saves.
			Global.WaitCursor = true;
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				Kanal.DeleteLogMessdaten();
			}
			if (IsLogger)
			{
				logger.ReadOutDate = DateTime.MinValue;
			}
			if (this is Class_Mixedsignalmodul)
			{
				((Class_Mixedsignalmodul)this).TTRFtpARCHPollDoneDate = new DateTime(2000, 1, 1);
			}
			if (this is Class_TCheckModul)
			{
				((Class_TCheckModul)this).LastValueAddChannelID = 0;
			}
			this.Save();
			Global.WaitCursor = false;
		}
		public bool SetRTC()
		{
			// Up to three rounds of writing the clock and checking it; a failed write, or a check
			// that is off by two minutes or more, starts the next round.
			for (int i = 0; i < 3; i++)
			{
				if (WriteRTC())
					if (CheckRTC())
						return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the transceiver channel for modules reached by radio, else the inductive interface.
		/// The time goes out as three BCD words with 200 ms pauses: minute and second to 66, day
		/// and hour to 68, year and month to 71; 14:07:35 on day 9 gives 0x0735 and 0x0914.
		/// </summary>
		private bool WriteRTC()
		{
			if (!CanBeLogger) return false;

			DateTime n = DateTime.UtcNow;
			Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

			if (Funkverbindung) kanal = Class_TTP.KANAL.TRANSCEIVER;

			// Waits out second 59, so at least one second remains before the minute changes.
			while (n.Second == 59)
			{
				System.Threading.Thread.Sleep(50);
				n = DateTime.UtcNow;
			}

			ushort word = (ushort)(Global.ToBCD(n.Minute) << 8 | Global.ToBCD(n.Second));
			if (!WriteParameter(ref word, 66, kanal, 2))return false;
			System.Threading.Thread.Sleep(200);
			word = (ushort)(Global.ToBCD(n.Day) << 8 | Global.ToBCD(n.Hour));
			if (!WriteParameter(ref word, 68, kanal, 2)) return false;
			System.Threading.Thread.Sleep(200);
			word = (ushort)(Global.ToBCD(n.Year) << 8 | Global.ToBCD(n.Month));
			if (!WriteParameter(ref word, 71, kanal, 2)) return false;
			System.Threading.Thread.Sleep(200);
			return true;
		}
		private bool CheckRTC()
		{
			if (!CanBeLogger) return false;

			DateTime n = DateTime.UtcNow;
			DateTime rtc;
			if (GetRTC(out rtc)) return (Math.Abs((rtc - n).TotalMinutes) < 2);
			return false;
		}

		/// <summary>
		/// Parameter 65 holds minutes since midnight, and values from 1440 up are rejected.
		/// Parameter 66 holds the date packed as day + month*32 + (year-2000)*512, and seconds are
		/// always 0. An impossible combination makes the DateTime constructor throw, which is
		/// caught and returned as false.
		/// </summary>
		public bool GetRTC(out DateTime rtcTime)
		{
			rtcTime = DateTime.MinValue;
			if (!CanBeLogger) return false;

			ushort minSec = 0, dayHour = 0;
			Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
			if (Funkverbindung) kanal = Class_TTP.KANAL.TRANSCEIVER;
			if (ReadParameter(0, 65, ref minSec, kanal))
			{
				if (minSec >= 1440) return false;
				if (ReadParameter(0, 66, ref dayHour, kanal))
				{
					try
					{
						rtcTime = new DateTime(2000 + dayHour / 512, dayHour % 512 / 32, dayHour % 32, minSec / 60, minSec % 60, 0);
						return true;
					}
					catch { }
				}
			}
			return false;
		}

		/// <summary>
		/// Schreibt eine Zusatzinfo ins Modul.
		/// </summary>
		public bool SendInfoText(string info, bool quiet = false)
		{
			if (!quiet) Global.TTP.SetLED(Class_TTP.LEDSTATE.ORANGE, 15000);
			Class_TTP.KANAL Kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

			// The text is cut to 192 characters, ended with a zero unless full, and padded to even
			// length. Each pair is packed high byte first into one word written to parameter 128 +
			// i/2, so up to 96 words go to parameters 128 to 223; "AB" becomes 0x4142 at 128 and
			// 0x0000 at 129.
			if (info.Length > 192) info = info.Substring(0, 192);
			if (info.Length < 192) info += "\0";
			if (info.Length % 2 == 1) info += "\0";
			for (int i = 0; i < info.Length; i += 2)
			{
				Global.SetProgressBar(100 * (i + 1) / info.Length);
				ushort word = (ushort)(info[i] * 256 + info[i + 1]);
				// Each word gets three tries, each after a 200 ms pause, and the third failure
				// aborts the whole text.
				for (int trials = 0; trials < 3; trials++)
				{
					System.Threading.Thread.Sleep(200);
					if (WriteParameter(ref word, (byte)(128 + (i / 2)), Kanal, 2)) break;
					if (trials == 2)
					{
						Global.SetProgressBar(0);
						if (!quiet) Global.TTPSignalState(false);
						return false;
					}
				}
			}
			Global.SetProgressBar(0);
			if (!quiet) Global.TTPSignalState(true);
			// Only after every word is written is the text, without its padding zeros, stored
			// through the saving property.
			Modulzusatzinfo = info.TrimEnd('\0');
			return true;
		}

		/// <summary>
		/// Schreibt eine Userinfo ins Modul.
		/// </summary>
		public bool SendUserText(string info, bool quiet = false)
		{
			if (!quiet) Global.TTP.SetLED(Class_TTP.LEDSTATE.ORANGE, 15000);
			Class_TTP.KANAL Kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
			// Same scheme for the user text: at most 64 characters, written as 32 words to
			// parameters 224 to 255.
			if (info.Length > 64) info = info.Substring(0, 64);
			if (info.Length < 64) info += "\0";
			if (info.Length % 2 == 1) info += "\0";
			for (int i = 0; i < info.Length; i += 2)
			{
				Global.SetProgressBar(100 * (i + 1) / info.Length);
				ushort word = (ushort)(info[i] * 256 + info[i + 1]);
				for (int trials = 0; trials < 3; trials++)
				{
					System.Threading.Thread.Sleep(200);
					if (WriteParameter(ref word, (byte)(224 + (i / 2)), Kanal, 2)) break;
					if (trials == 2)
					{
						Global.SetProgressBar(0);
						if (!quiet) Global.TTPSignalState(false);
						return false;
					}
				}
			}
			ModulUserinfo = info.TrimEnd('\0');
			Global.SetProgressBar(0);
			if (!quiet) Global.TTPSignalState(true);
			return true;
		}

        /// <summary>
        /// Setzt das Modul platziert
        /// </summary>
        public bool SetPlatziert(bool platziert, bool quiet)
		{
			// Placing a module with a placeholder serial opens a dialog: Cancel aborts, Yes
			// commissions the module, and OK takes a typed serial after checking its type, its
			// uniqueness in this site and its placement elsewhere; that path always ends with a
			// save, an overview update and an optional label print. Otherwise a mixed signal
			// module without application configuration is configured first. Unplacing asks before
			// open messages of this serial are acknowledged, and placing frees the serial from the
			// unknown project or refuses if another project holds it.
			bool duplicatedMessagesAccepted = false;
			if (IsInitialSerial & platziert)
			{
				Form_Press_GO pg = new Form_Press_GO(language.Form_LogIt_Modul_ohne_Seriennummer, this);
				DialogResult dlg = pg.ShowDialog();
				switch (dlg)
				{
					case DialogResult.Cancel:
						return false;
					case DialogResult.Yes:
						Global.WaitCursor = true;
						this.Inbetriebnahme(false);
						Global.WaitCursor = false;
						break;
					case DialogResult.OK:
						uint seriennummer = pg.Seriennummer;
						if (GetModulTyp(seriennummer) != Modultyp)
						{
							MessageBox.Show(language.Form_LogIt_anderes_Modul_benötigt + " " + Modultyp.ToString(), language.Form_LogIt_Falscher_Modultyp, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						// Serials must be unique within the site, and Parent is the site node.
						foreach (TreeNode node in Parent.Nodes)
						{
							if (((Class_Modul)node).Seriennummer == seriennummer)
							{
								MessageBox.Show(language.Form_LogIt_Modul_existiert_bereits_Standort, language.Form_LogIt_Doppelte_Modulinstanzierung, MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							}
						}
						Class_Modul platzModul;
						if (Main.IstSeriennummerPlatziert(seriennummer, out platzModul))
						{
							// A module parked in the unknown project is unplaced to make room, and
							// placed again if that cannot be saved; when a real project holds the
							// serial, the new module stays unplaced with a warning.
							if (platzModul.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
							{
								if (MessageBox.Show(language.Form_LogIt_Modul_bereits_platziert.Replace("<seriennummer>", SeriennummerToString(seriennummer)).Replace("<projekt>", platzModul.Standort.Projekt.Bezeichnung).Replace("<standort>", platzModul.Standort.Bezeichnung), language.Form_LogIt_Modul_bereits_vorhanden.Replace("<bereich>", language.UNKNOWN_PROJECT), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return false;
								platzModul.ShowPlatziert = false;
								if (!platzModul.Save())
								{
									MessageBox.Show(language.Form_LogIt_Deplatzierung_fehlgeschlagen + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Datenbankfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
									platzModul.ShowPlatziert = true;
									return false;
								}
							}
							else
							{
								MessageBox.Show(language.Form_LogIt_platziert_Auslesewarnung.Replace("<seriennummer>", SeriennummerToString(seriennummer)).Replace("<projekt>", platzModul.Standort.Projekt.Bezeichnung).Replace("<standort>", platzModul.Standort.Bezeichnung), language.Form_LogIt_platziert_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								platziert = false;
							}
						}
						Global.WaitCursor = true;
						// Name follows the serial, so tree lookups by key keep working.
						Name = seriennummer.ToString();
						Seriennummer = seriennummer;
						ShowPlatziert = platziert;
						if ((Modultyp == MODULTYP.MIXEDSIGNALMODUL) && (((Class_Mixedsignalmodul)this).Anwendungskonfiguration == 0))
						{
							if (!((Class_Mixedsignalmodul)this).ConfigureUniversalModulFunktionalitaet(false, true))
							{
								ShowPlatziert = false;
							}
						}
						break;
				}
				SetToolTipText();
				Global.WaitCursor = false;
				Save();
				Main.UpdateÜbersicht(this);
				if ((Platziert) && (!IsInitialSerial) && (Global.DirectLabelPrint)) Standort.PrintLabels(this);
				return true;
			}


			if ((Modultyp == MODULTYP.MIXEDSIGNALMODUL) & platziert && (((Class_Mixedsignalmodul)this).Anwendungskonfiguration == 0))
			{
				if (!((Class_Mixedsignalmodul)this).ConfigureUniversalModulFunktionalitaet(quiet, !quiet)) platziert = false;
			}

			if (!platziert)
			{
				foreach (DataGridViewRow row in Main.dataGridView_meldungen.Rows)
				{
					// Column 11 holds the acknowledgement state and column 4 the formatted serial
					// of the message row.
					if ((row.Cells[11].Value.ToString() == language.Form_LogIt_Meldungen_nicht_quittiert)
						&& (row.Cells[4].Value.ToString() == SeriennummerToString()))
					{
						if (!duplicatedMessagesAccepted)
						{
							// The question is asked once per call; Cancel leaves the module
							// placed.
							if (MessageBox.Show(language.Form_LogIt_auto_quittieren, language.Form_LogIt_unquittierte_Maldungen, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return false;
							duplicatedMessagesAccepted = true;
						}
					}
				}
				ShowPlatziert = false;
			}
			else
			{
				Class_Modul platzModul;
				if (Main.IstSeriennummerPlatziert(Seriennummer, out platzModul))
				{
					if (platzModul.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
					{
						// A recursive call unplaces the unknown project's copy, and if that fails
						// the placing stops.
						if (!platzModul.SetPlatziert(false, quiet)) return false;
					}
					else
					{
						MessageBox.Show(language.Form_LogIt_bereits_platziert.Replace("<seriennummer>", platzModul.SeriennummerToString()).Replace("<projekt>", platzModul.Standort.Projekt.Bezeichnung).Replace("<standort>", platzModul.Standort.Bezeichnung), language.Form_LogIt_platziert_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
				ShowPlatziert = true;
			}
			Main.UpdateÜbersicht(this);
			// This path writes only the placement column.
			return Save(null, "Platziert", ShowPlatziert);
		}


		public bool Platziert
		{
			// Same as ShowPlatziert: setting it changes colors but does not save.
			set { ShowPlatziert = value; }
			get { return ShowPlatziert; }
		}

		/// <summary>
		/// Erstellt ein neues Modul für missing Data am 1.1.9999
		/// </summary>
		public static Class_Modul GetOrBuildModule(Form_LogIt Main, uint seriennummer, bool build)
		{
			return GetOrBuildModule(Main, seriennummer, ref build);
		}
		public static Class_Modul GetOrBuildModule(Form_LogIt Main, uint seriennummer, ref bool build)
		{
			return GetOrBuildModule(Main, seriennummer, ref build, language.UNKNOWN_PROJECT, language.UNKNOWN_SITE);
		}
		public static Class_Modul GetOrBuildModule(Form_LogIt Main, uint seriennummer, bool build, string projekt, string standort)
		{
			return GetOrBuildModule(Main, seriennummer, ref build, projekt, standort);
		}
		/// <summary>
		/// Returns a placed module with this serial if there is one. Without build, the project's
		/// first site is searched. With build, a module with this serial already in the named site
		/// makes it return null; otherwise a placed module is created there under a free unknown
		/// name. build is cleared on entry, so it is true on return only when a module was just
		/// created.
		/// </summary>
		public static Class_Modul GetOrBuildModule(Form_LogIt Main, uint seriennummer, ref bool build, string projekt, string standort)
		{
			Class_Modul returnValue = null;
			TreeView TreeView_Main = Main.treeView_Main;
			bool flag = build;
			build = false;
			try
			{
				if (Class_Modul.IstSeriennummerPlatziert(TreeView_Main, seriennummer, out returnValue)) return returnValue;
				if (TreeView_Main.Nodes.ContainsKey(projekt) && (!flag))
				{
					foreach (Class_Modul modul in TreeView_Main.Nodes[projekt].Nodes[0].Nodes)
					{
						if (modul.Seriennummer == seriennummer) return modul;
					}
				}
					if ((TreeView_Main.Nodes.ContainsKey(projekt)) && flag)
					{
						Class_Projekt projekte = (Class_Projekt)TreeView_Main.Nodes[projekt];
						if (projekte != null)
						{
							if (projekte.Nodes.ContainsKey(standort))
							{
								Class_Standort st = (Class_Standort)projekte.Nodes[standort];
								if ((st != null) && (st.GetModule(seriennummer) != null))
								{
									return null;
								}
							}
						}
					}
					if (flag)
				{
					// Fallback name for when the site does not exist yet and cannot suggest one.
					string modulname = language.UNKNOWN_MODUL + " 9999";
					if (TreeView_Main.Nodes.ContainsKey(projekt) && TreeView_Main.Nodes[projekt].Nodes.ContainsKey(standort))
					{
						modulname = ((Class_Standort)TreeView_Main.Nodes[projekt].Nodes[standort]).FreeUnknownName();
					}
					returnValue = Class_Modul.CreatePath(Main, seriennummer, standort, projekt, modulname, true);
					if (returnValue != null)
					{
						build = true;
					}
				}
			}
			catch (Exception e) { Global.Debug(e); }
			return returnValue;
		}


		/// <summary>
		/// Handles one memory-card row split into fields: [2] signal, [4] battery, [5] the main
		/// value, and [6] to [9] further values depending on the type; [0] and [1] appear only in
		/// log text. Rows more than five minutes in the future, with an unparsable signal or
		/// battery, or with signal, battery, [3] and [5] all zero are dropped. Types without a case
		/// return false.
		/// </summary>
		public bool AddSpeicherkartenMesswert(DateTime zeitstempel, string[] data, ref List<Class_RealerMesskanal> affectedChannels, ADODB.Recordset T_LogMessdaten = null)
		{
			bool ret = false;
			if (zeitstempel > DateTime.UtcNow.AddMinutes(5))
			{
				Global.Debug("addSpeicherkartenMesswert(" + FullSlashName + ", " + zeitstempel + ") Value rejected because the time stamp is in the future");
				return false;
			}

			byte batt;
			if (!byte.TryParse(data[4],out batt))
			{
				Global.Debug("Can't parse battery value (" + data[4] + ") from memory card " + data[0] + "\t" + data[1]);
				return false;
			}
			byte signal;
			if (!byte.TryParse(data[2], out signal))
			{
				Global.Debug("Can't parse signal strength from memory card value: " + data[0] + "\t" + data[1] + "\t" + data[2]);
				return false;
			}

			// Bei allen Nullwerten wird der Wert verworfen, da er fehlerhaft ist.
			if (batt == 0 && signal == 0 && data[3] == "0" && data[5] == "0")
			{
				// Rejected rows are counted and reported in batches at most once per second.
				valuesRejected++;
				if ((DateTime.Now - lastValueRejectedShowTime).TotalSeconds > 1)
				{
					Global.Debug(valuesRejected + (valuesRejected == 1 ? " value" : " values") + " rejected in" + FullSlashName + " because batt, signal, quality and value are null (0)");
					valuesRejected = 0;
					lastValueRejectedShowTime = DateTime.Now;
				}
				return false;
			}

			// A pending count is written out by the next good row once a second has passed.
			if (valuesRejected > 0) // just to get an overwiew how many values got rejected
			{
				if ((DateTime.Now - lastValueRejectedShowTime).TotalSeconds > 1)
				{
					Global.Debug(valuesRejected + (valuesRejected == 1 ? " value" : " values") + " rejected in" + FullSlashName + " because batt, signal, quality and value are null (0)");
					valuesRejected = 0;
					lastValueRejectedShowTime = DateTime.Now;
				}
			}

			switch (this.Modultyp)
			{
				#region TCheckModul

				case MODULTYP.TCHECKMODUL:
					{
						// TCheck values go to the site's data module, not to this one; d plus 100
						// forms the data type, and the flags become the remark.
						Class_TCheckModul datamodul = Standort.TCheckDataModul;
						if (data.Length < 9)
						{
							Global.Debug(string.Format("Not enough parameter ({0}) in {1} {2} {3} {4} {5} {6}", data.Length, data[0], data[1], data[2], data[3], data[4], data[5]));
							return false;
						}
						if (datamodul != null)
						{
							double val;
							ushort d, flags;
							if (double.TryParse(data[5], out val) && ushort.TryParse(data[6], out d) && ushort.TryParse(data[7], out flags))
							{
								ret = datamodul.AddSpeicherkartenMesswert(val / 100, zeitstempel, (Class_TTP.TTX_DATA)(100 + d), signal, batt, ref affectedChannels, T_LogMessdaten, Class_TCheckModul.FlagsToString(flags));
							}
							else
							{
								Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
							}
						}
						else Global.Debug("No profile for " + FullSlashName);
						break;
					}

				#endregion TCheckModul


				#region Temperaturmodul, Log
				case MODULTYP.TEMPERATURMODUL:
				case MODULTYP.TEMPERATURLOGMODUL:
					{
						double val;
						if (double.TryParse(data[5], out val))
						{
							// Temperatures are stored in hundredths, so 2150 becomes 21.50.
							ret = AddSpeicherkartenMesswert(val / 100, zeitstempel, Class_TTP.TTX_DATA.eDT_TMP1, signal, batt, ref affectedChannels, T_LogMessdaten);
						}
						else
						{
							Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
						}
						break;
					}
				#endregion Temperaturmodul

				#region Analogmodul
				case MODULTYP.ANALOGMODUL:
					{
						double val;
						if (double.TryParse(data[5], out val))
						{
							// Passed on unscaled; the single-value overload multiplies analog
							// values by 0.001.
							ret = AddSpeicherkartenMesswert(val, zeitstempel, Class_TTP.TTX_DATA.eDT_ANL1, signal, batt, ref affectedChannels, T_LogMessdaten);
						}
						else
						{
							Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
						}
						break;
					}
				#endregion Analogmodul

				#region Statusmodul
				case MODULTYP.STATUSMODUL:
					{
						byte val;
						if (byte.TryParse(data[5], out val))
						{
							// Bit 0 feeds DIG1 and bit 1 DIG2, so 2 gives DIG1 = 0 and DIG2 = 1.
							ret = AddSpeicherkartenMesswert(val & 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIG1, signal, batt, ref affectedChannels, T_LogMessdaten);
							if (!AddSpeicherkartenMesswert((val >> 1) & 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIG2, signal, batt, ref affectedChannels, T_LogMessdaten))ret = false;
						}
						else
						{
							Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
						}
						break;
					}
				#endregion Statusmodul

				#region Zählermodul
				case MODULTYP.ZÄHLERMODUL:
					try
					{
						uint val;
						if (uint.TryParse(data[5], out val))
						{
							ret = AddSpeicherkartenMesswert(val, zeitstempel, Class_TTP.TTX_DATA.eDT_CNT1, signal, batt, ref affectedChannels, T_LogMessdaten);
						}
						else
						{
							Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
						}
					}
					catch (Exception ex)
					{
						Global.Debug(ex);
						Global.Debug(this.Name + "::einlesenSpeicherkarteToolStripMenuItem_Click(): \r\n\taddSpeicherkartenMesswert(" + FullSlashName + ", " + data[5] + ", " + zeitstempel + ", 0, " + data[2] + ", " + batt + ", ref affectedModules)");
						ret = false;
					}
					try
					{
						// A second counter value is read only when the row has exactly seven
						// fields, and its outcome becomes the return value.
						if (data.Length == 7)
						{
							uint val;
							if (uint.TryParse(data[6], out val))
							{
								ret = AddSpeicherkartenMesswert(val, zeitstempel, Class_TTP.TTX_DATA.eDT_CNT2, signal, batt, ref affectedChannels, T_LogMessdaten);
							}
							else
							{
								Global.Debug("Can't parse value " + data[6] + " (" + data[1] + " @ " + zeitstempel + ")");
								ret = false;
							}
						}
					}
					catch (Exception ex)
					{
						Global.Debug(ex);
						Global.Debug(this.Name + "::einlesenSpeicherkarteToolStripMenuItem_Click(): \r\n\taddSpeicherkartenMesswert(" + FullSlashName + ", " + data[6] + ", " + zeitstempel + ", 0, " + data[2] + ", " + batt + ", ref affectedModules)");
						ret = false;
					}
					break;
				#endregion Zählermodul

				#region Sensoraktormodul
				case MODULTYP.SENSORAKTORMODUL:
					// Rows with fewer than ten fields add nothing and return false.
					if (data.Length >= 10)
					{
						double val;
						if (double.TryParse(data[5], out val))
						{
							// The return value starts from this first channel's result, and
							// failures of the later values in the row set it to false.
							ret = AddSpeicherkartenMesswert(val / 100, zeitstempel, Class_TTP.TTX_DATA.eDT_TMP1, signal, batt, ref affectedChannels, T_LogMessdaten);
						}
						else
						{
							Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
						}
						if (double.TryParse(data[6], out val))
						{
							if (!AddSpeicherkartenMesswert(val / 100, zeitstempel, Class_TTP.TTX_DATA.eDT_TMP2, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
						}
						else
						{
							Global.Debug("Can't parse value " + data[6] + " (" + data[1] + " @ " + zeitstempel + ")");
							ret = false;
						}
						byte val2;
						if (byte.TryParse(data[9], out val2))
						{
							// Bits 0, 1 and 2 of field 9 go to DIG1, DIG2 and DIO1 as 0 or 1, so 5
							// sets DIG1 and DIO1.
							if (!AddSpeicherkartenMesswert(((val2 & 1) == 0) ? 0 : 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIG1, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
							if (!AddSpeicherkartenMesswert(((val2 & 2) == 0) ? 0 : 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIG2, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
							if (!AddSpeicherkartenMesswert(((val2 & 4) == 0) ? 0 : 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIO1, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
						}
						else
						{
							Global.Debug("Can't parse digital values from memory card: " + data[0] + "\t" + data[1] + "\t" + data[9]);
							ret = false;
						}
					}
					break;
				#endregion Sensoraktormodul
				 
				#region Mixedsignalmodul
				case MODULTYP.MIXEDSIGNALMODUL:
					// Same layout as the sensor-actor row, with counters in fields 7 and 8 and
					// only bits 0 and 1 of field 9.
					if (data.Length >= 10)
					{
						double val;
						if (double.TryParse(data[5], out val))
						{
							ret = AddSpeicherkartenMesswert(val / 100, zeitstempel, Class_TTP.TTX_DATA.eDT_TMP1, signal, batt, ref affectedChannels, T_LogMessdaten);
						}
						else
						{
							Global.Debug("Can't parse value " + data[5] + " (" + data[1] + " @ " + zeitstempel + ")");
						}
						if (double.TryParse(data[6], out val))
						{
							if (!AddSpeicherkartenMesswert(val / 100, zeitstempel, Class_TTP.TTX_DATA.eDT_TMP2, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
						}
						else
						{
							Global.Debug("Can't parse value " + data[6] + " (" + data[1] + " @ " + zeitstempel + ")");
							ret = false;
						}
						int val2;
						if (int.TryParse(data[7], out val2))
						{
							if (!AddSpeicherkartenMesswert(val2, zeitstempel, Class_TTP.TTX_DATA.eDT_CNT1, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
						}
						else
						{
							Global.Debug("Can't parse value " + data[7] + " (" + data[1] + " @ " + zeitstempel + ")");
							ret = false;
						}
						if (int.TryParse(data[8], out val2))
						{
							if (!AddSpeicherkartenMesswert(val2, zeitstempel, Class_TTP.TTX_DATA.eDT_CNT2, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
						}
						else
						{
							Global.Debug("Can't parse value " + data[8] + " (" + data[1] + " @ " + zeitstempel + ")");
							ret = false;
						}
                        byte val3;
						if (byte.TryParse(data[9], out val3))
						{
							if (!AddSpeicherkartenMesswert(((val3 & 1) == 0) ? 0 : 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIG1, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
							if (!AddSpeicherkartenMesswert(((val3 & 2) == 0) ? 0 : 1, zeitstempel, Class_TTP.TTX_DATA.eDT_DIG2, signal, batt, ref affectedChannels, T_LogMessdaten)) ret = false;
						}
						else
						{
							Global.Debug("Can't parse value " + data[9] + " (" + data[1] + " @ " + zeitstempel + ")");
							ret = false;
						}
					}
					break;
					#endregion Mixedsignalmodul
			}
			return ret;
		}


		/// <summary>
		/// Fügt einen Einelmesswert hinzu
		/// </summary>
		private bool AddSpeicherkartenMesswert(Double messwert, DateTime zeitstempel, Class_TTP.TTX_DATA datentyp, byte signal, byte batt, ref List<Class_RealerMesskanal> affectedMesskanaele, ADODB.Recordset T_LogMessdaten = null, string Bemerkung = "")
		{
			// Drops fractional seconds before any comparison or insert. A missing channel, or a
			// time inside a blocked week schedule, returns true, so the caller does not count it
			// as an error.
			zeitstempel = new DateTime(zeitstempel.Year, zeitstempel.Month, zeitstempel.Day, zeitstempel.Hour, zeitstempel.Minute, zeitstempel.Second);
			Class_RealerMesskanal Kanal = GetRealenMesskanal(datentyp, 0);
			if (Kanal == null) return true;
			if (Kanal.IsTimeTableAvoided(zeitstempel)) return true;
			// Analog values are scaled by 0.001, so 4500 becomes 4.5; this data type on another
			// module type is an error.
			if (datentyp == Class_TTP.TTX_DATA.eDT_ANL1)
			{
				if (Modultyp != MODULTYP.ANALOGMODUL)
				{
					Global.Debug("Error in addSpeicherkartenMesswert(): Datentyp = eDT_ANL1 but Modultyp != ANALOGMODUL");
					return false;
				}

				// Skalierung je nach ANALOGMODUL Modus
				messwert *= .001;
			}
			// Rounded to the channel's decimal places before it is stored or hashed.
			messwert = Math.Round(messwert, Kanal.Dezimals);

			// Only a newer value updates the channel's current value and the module's field
			// strength and battery, which are set on the fields without saving; a TCheck module
			// also records which channel was written last.
			if (zeitstempel > Kanal.Zeitstempel)
			{
				Kanal.Zeitstempel = zeitstempel;
				mFeldstärke = signal;
				Kanal.Wert = messwert;
                mBatteriekapazität = batt;
				if (Kanal.Modul.Modultyp == MODULTYP.TCHECKMODUL) ((Class_TCheckModul)Kanal.Modul).LastValueAddChannelID = Kanal.ID;
            }

			// Each channel appears once in the caller's list, with the earliest timestamp of this
			// import as its correction start.
			if (affectedMesskanaele.Contains(Kanal))
			{
				if (zeitstempel < Kanal.Korrekturzeitstempel)
				{
					Kanal.Korrekturzeitstempel = zeitstempel;
				}
			}
			else
			{
				affectedMesskanaele.Add(Kanal);
				Kanal.Korrekturzeitstempel = zeitstempel;
			}


			// Moves DateDatenreduziert back to this timestamp when it is earlier.
			if (zeitstempel < Kanal.DateDatenreduziert)
			{
				Kanal.DateDatenreduziert = zeitstempel;
			}

			// With a caller recordset the row is only added there; without one it is inserted
			// directly with its own command below.
			if (T_LogMessdaten != null)
			{
				try
				{
					T_LogMessdaten.AddNew(
						new[] { "KanalID", "Zeitstempel", "Wert", "Signalstärke", "HashString" , "Bemerkung" },
						new object[] { Kanal.ID, zeitstempel, messwert, signal , Kanal.HashString(zeitstempel, messwert), Bemerkung });
				}
				catch (Exception e) 
				{ 
					// The post-increment compares the count before this failure, so exactly 100
					// failures are logged and the hundredth also logs the notice.
					if (addSpeicherkartenMesswertExceptionCount++ < 100)
					{
						Global.Debug(e);
						Global.Debug("T_LogMessdaten.AddNew(KanalID, Zeitstempel, Wert, Signalstärke, HashString, Bemerkung) , ("
						+ Kanal.ID + ", '" + zeitstempel + "'," + messwert.ToString(CultureInfo.InvariantCulture) + ", " + signal + ", '" + Kanal.HashString(zeitstempel, messwert) + "','" + Bemerkung + "')");
						if (addSpeicherkartenMesswertExceptionCount == 100) Global.Debug("To much exceptions @ T_LogMessdaten.AddNew. Further log will be prevented");
					}
					return false; 
				}
			}
			if (T_LogMessdaten == null)
			{
				if (Datenbank == null)
				{
					Global.Debug("Error in addSpeicherkartenMesswert(): dbOpen(" + FullSlashName + ") failed");
					return false;
				}
				try
				{
					DB.InsertIntoT_LogMessdaten[0]++;
					object affected;
					string bemerkungText = Bemerkung ?? "";
					var cmd = new ADODB.Command();
					cmd.ActiveConnection = Datenbank;
					cmd.CommandType = ADODB.CommandTypeEnum.adCmdText;
					cmd.CommandText = "insert into T_LogMessdaten (KanalID, Zeitstempel, Wert, Signalstärke, HashString, Bemerkung) values (" + Kanal.ID +
                        ", '" + zeitstempel.ToString(Global.SystemCulture) + "'," + messwert.ToString(CultureInfo.InvariantCulture) + ", " + signal + ", '" + Kanal.HashString(zeitstempel, messwert) + "', ?)";
					// The remark goes in as a command parameter, declared with a size of at least
					// 1 even when it is empty.
					cmd.Parameters.Append(cmd.CreateParameter("Bemerkung", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, bemerkungText.Length), bemerkungText));
					object missing = Type.Missing;
					cmd.Execute(out affected, ref missing, (int)ADODB.CommandTypeEnum.adCmdText);
				}
				catch (Exception e) 
				{ 
					Global.Debug(e); 
					Global.Debug("insert into T_LogMessdaten (KanalID, Zeitstempel, Wert, Signalstärke, HashString, Bemerkung) values ("
						+ Kanal.ID + ", '" + zeitstempel.ToString(Global.SystemCulture) + "'," + messwert.ToString(CultureInfo.InvariantCulture) + ", " + signal + ", '" + Kanal.HashString(zeitstempel, messwert) + "','" + Bemerkung+ "')");
					Application.DoEvents();
					return false; 
				}
			}
			return true;
		}


		/// <summary>
		/// Überschreibt einen Messchannel mit dem Flag NotModified 
		/// </summary>
		public bool UpdateMesswert(Double Messwert, Class_TTP.TTX_DATA Datentyp, int Paketfolgenummer = -1)
		{
			try
			{
				// Updates the channel of this data type, and a module without it still goes on to
				// the split below. Sensor-actor values SAM1 and SAM2 are split: bit 0 goes to data
				// type 11 + (Datentyp - 17) and the remaining bits to 2 + (Datentyp - 17). For
				// data type 17 that is 11 and 2, and 0x35 splits into 1 and 0x34.
				Class_RealerMesskanal Kanal = this.GetRealenMesskanal(Datentyp);
				if (Kanal != null)
				{
					if (!Kanal.UpdateMesswert(Messwert, Paketfolgenummer)) return false;
				}
                if (Modultyp == MODULTYP.SENSORAKTORMODUL)
                {
                    if ((Datentyp == Class_TTP.TTX_DATA.SAM1) || (Datentyp == Class_TTP.TTX_DATA.SAM2))
                    {
                        int val = Convert.ToInt32(Messwert);
                        int D = val & 1;
                        val = val & 0xFFFE;
						Kanal = GetRealenMesskanal((Class_TTP.TTX_DATA)(2 + ((int)Datentyp - 17)));
						if(Kanal != null) Kanal.UpdateMesswert(val, -1);
						Kanal = GetRealenMesskanal((Class_TTP.TTX_DATA)(11 + ((int)Datentyp - 17)));
						if (Kanal != null) Kanal.UpdateMesswert(D, -1);
                    }
                }
				return true;
			}
			catch (Exception ex)
			{
				Global.Debug(ex);
				return false;
			}
		}



		/// <summary>
		/// Fügt einen Einelmesswert zur DB hinzu und aktualisiert anschließend das TreeView-Control wenn der Messwert auch anzeigbar ist
		/// </summary>
		public bool AddMesswert(double messwert, DateTime zeitstempel, Class_TTP.TTX_DATA Datentyp, bool checkAlarm, byte signalstärke, Object batt, int paketfolgenummer, string bemerkung = "")
		{
			try
			{
				// Adds a live value. Fractional seconds are dropped, times more than 30 minutes
				// ahead are rejected with a non-blocking message, and values for the unknown
				// project are ignored while it is unchecked. The matching channel stores the
				// value, then its virtual channels are recomputed and the screen refreshed.
				zeitstempel = new DateTime(zeitstempel.Year, zeitstempel.Month, zeitstempel.Day, zeitstempel.Hour, zeitstempel.Minute, zeitstempel.Second);
				if (zeitstempel > DateTime.UtcNow.AddMinutes(30))
				{
					Global.ShowNonBlockingMessageBox(language.Form_LogIt_Zeitstempel_in_Zukunft.Replace("<seriennummer>", SeriennummerToString()).Replace("<zeitstempel>", zeitstempel.ToLocalTime().ToString()), language.Form_LogIt_Fehlerhafter_Zeitstempel, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				if ((Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT) && !Main.treeView_Main.Nodes[language.UNKNOWN_PROJECT].Checked) return false;
				// Only a time newer than the module's latest updates the field strength (when
				// nonzero) and the battery: a byte is taken as a percentage, a float as a voltage
				// converted by BerechneBatteriekapazität, and 255 is ignored in both.
				if (zeitstempel > Zeitstempel)
				{
					if (signalstärke > 0) Feldstärke = signalstärke;
					if (batt != null)
					{
						if (batt.GetType() == typeof(byte))
						{
							if ((byte)batt != 255) Batteriekapazität = (byte)batt;

						}
						else if (batt.GetType() == typeof(float))
						{
							if ((float)batt != 255) Batteriekapazität = BerechneBatteriekapazität(Startdatum, (float)batt);
						}
					}
				}
				Class_RealerMesskanal Kanal = null;
				Kanal = GetRealenMesskanal(Datentyp);
				if (Kanal != null)
				{
					if (Kanal.AddMesswert(messwert, zeitstempel, checkAlarm, signalstärke, paketfolgenummer, bemerkung))
					{
						CalculateVirtuals(Kanal, checkAlarm);
						Main.RenewVisibleScreen(Kanal, bemerkung); 
					}
				}

                // Sensor-actor SAM1 and SAM2 values also go, unchanged, to data type 2 + (Datentyp
                // - 17), and as bit 0 to 11 + (Datentyp - 17); messwert then becomes that bit for
                // the check below.
                if (Modultyp == MODULTYP.SENSORAKTORMODUL)
                {
                    if ((Datentyp == Class_TTP.TTX_DATA.SAM1) || (Datentyp == Class_TTP.TTX_DATA.SAM2))
					{
						int D = Convert.ToInt32(messwert) & 1;
						Kanal = GetRealenMesskanal((Class_TTP.TTX_DATA)(2 + ((int)Datentyp - 17)));
						if (Kanal != null)
						{
							if (Kanal.AddMesswert(messwert, zeitstempel, checkAlarm, signalstärke, paketfolgenummer, bemerkung))
							{
								CalculateVirtuals(Kanal, checkAlarm);
							}
						}
						Kanal = GetRealenMesskanal((Class_TTP.TTX_DATA)(11 + ((int)Datentyp - 17)));
						if (Kanal != null)
						{
							if (Kanal.AddMesswert(D, zeitstempel, checkAlarm, signalstärke, paketfolgenummer, bemerkung))
							{
								CalculateVirtuals(Kanal, checkAlarm);
								messwert = D;
							}
						}
					}

					// Kanal is now the bit channel. When it is DIG1 outside the unknown project,
					// the value is under 30 minutes old and the site's gateway is not polling, 0
					// marks the logger read-out as done, and any other value starts a read-out if
					// the last one is over six hours old and the configurator is present.
					if ((Kanal != null) && (Kanal.Modul.Standort.Projekt.Bezeichnung != language.UNKNOWN_PROJECT) && (Kanal.Datentyp == Class_TTP.TTX_DATA.eDT_DIG1))
					{
						if (zeitstempel > DateTime.UtcNow.AddMinutes(-30) && (!Kanal.Modul.Standort.AssignedTTR.Poll))
						{
							if (messwert == 0)
							{
								logger.ReadOutDone(false);
							}
							else
							{
								if ((logger.ReadOutDate < DateTime.UtcNow.AddHours(-6)) && (Global.TTP.IsPresent()))
								{
									logger.DoReadOut(false);
								}
							}
						}
					}
				}

				Main.UpdateÜbersicht(this);
				return true;
			}
			catch (Exception ex)
			{
				Global.Debug(ex);
				return false;
			}
		}

		internal bool IsTimeTableAvoided(DateTime Zeitstempel)
		{
			// Blocked when either the site's or the module's own week schedule covers the time.
			return Standort.IsTimeTableAvoided(Zeitstempel) || avoidWeekTimeTable.IsTimeTableAvoided(Zeitstempel);
		}


		public byte Batteriekapazität
		{
			get
			{
				return mBatteriekapazität;
			}
			set
			{
				// This setter and the similar ones below save only their own column, and only on a
				// change.
				if (mBatteriekapazität == value) return;
				mBatteriekapazität = value;
				Save(null, "Batteriekapazitaet", mBatteriekapazität);
			}
		}


		public string Firmwareversion
		{
			set
			{
				if (mFirmwareversion == value) return;
				mFirmwareversion = value;
				Save(null, "Firmwareversion", mFirmwareversion);
			}
			get
			{
				return mFirmwareversion;
			}
		}

		public ushort Optionen
		{
			get
			{
				return mOptionen;
			}
			set
			{
				if (mOptionen == value) return;
				mOptionen = value;
                Save(null, "Optionen", mOptionen);
			}
		}

		public byte Feldstärke
		{
			get
			{
				return mFeldstärke;
			}
			set
			{
				if (mFeldstärke == value) return;
				mFeldstärke = value;
				Save(null, "Feldstärke", mFeldstärke);
			}
		}

		public byte SetBatteriekapazität(float Batteriespannung)
		{
			Batteriekapazität = BerechneBatteriekapazität(Startdatum, Batteriespannung);
			return Batteriekapazität;
		}


		/// <summary>
		/// Modules started before 2009 use the voltage alone: (V - 3.00) * 100 / 0.6, clamped to
		/// 1..100, so 3.30 V gives about 50. Later modules start from age: 100 minus days * 4 / 73
		/// in integer math, 20 per year, so 365 days give 80, with a floor of 6, or 5 below 3.46 V.
		/// A voltage below 3.10, 3.24, 3.32 or 3.40 then overrides this with 1, 2, 3 or 4.
		/// </summary>
		public static byte BerechneBatteriekapazität(DateTime Startdatum, float Batteriespannung)
		{
			int bc, day;
			float[] voltages = { 3.1F, 3.24F, 3.32F, 3.40F };

			if (Startdatum < new DateTime(2009, 1, 1))
			{
				bc = (int)(((Batteriespannung - 3.00f) * 100f) / 0.6);
				if (bc > 100) bc = 100;
				if (bc < 1) bc = 1;
			}
			else
			{
				day = (DateTime.UtcNow - Startdatum).Days;
				bc = 100 - (int)(day * 4 / 73);
				if (bc < 6)
				{
					bc = 6;
					if (Batteriespannung < 3.46) bc = 5;
				}
				for (int i = 0; i <= 3; i++)
				{
					if (Batteriespannung < voltages[i])
					{
						bc = i + 1;
						break;
					}
				}
			}
			return (byte)bc;
		}



		public void DbKillDoubles()
		{
			// Skipped when the command line contains -RESETANALYSE in any letter case; otherwise
			// each channel removes duplicates with DateTime.MinValue as start, while the global
			// action list shows the job.
			if (System.Environment.CommandLine.ToUpper().Contains("-RESETANALYSE")) return;
			Global.Debug("database maintenance for modul " + FullSlashName);
			Global.actionList.Add(language.Form_LogIt_Datenbankpflege.Replace("<modul>", FullSlashName));
			foreach (Class_Messkanal Channel in Messkanäle)
			{
				Channel.DbKillDoubles(DateTime.MinValue);
			}
			Global.actionList.Remove(language.Form_LogIt_Datenbankpflege.Replace("<modul>", FullSlashName));
		}

		public static void DbKillDoubles(List<Class_Modul> Module)
		{
			foreach (Class_Modul Modul in Module)
			{
				Modul.DbKillDoubles();
			}
		}

		/// <summary>
		/// Fügt die Wandlerlogdaten hinzu
		/// </summary>
		public virtual void AnalyseLogData(Class_Logger.ReadLogData ReadLogData, byte signalstärke)
		{
		}

        /// <summary>
        /// The base does nothing and returns an empty string.
        /// </summary>
        public virtual string AnalyseLogData(Class_Logger.ReadLogData ReadLogData)
        {
            return "";
        }

		/// <summary>
		/// Analyse der CSV Datei. Fügt noch nicht vorhandene Daten hinzu.
		/// </summary>
		/// <param name="affectedChannels">Channels die ein Update Ihrer angezeigten Daten benötigen</param>
        /// <param name="initialauslesung">Wenn Datei neu eingelesen wird werden bereits eingelesen Daten ignoriert</param>
        /// <param name="checkDate">nur noch veraltet -> legacy</param>
        /// <param name="T_LogMessdaten">Schnelles einfügen von Datensätzen mittels Addnew()</param>
        public virtual void AnalyseLogData(string[][] csvData, Form_LogIt Main, int progressBar_from, int progressBar_span, ref List<Class_RealerMesskanal> affectedChannels, bool initialauslesung, ref DateTime checkDate, ADODB.Recordset T_LogMessdaten)
		{
		}


		internal static Class_Modul GetModule(TreeView treeView_Main, string projektName, long ID)
		{
			var listOfModules = new List<Class_Modul>();
			foreach (TreeNode projectNode in treeView_Main.Nodes)
			{
				if (projectNode.Text == projektName)
				{
					Class_Modul.FillChildModules(projectNode, listOfModules);
					break;
				}
			}
			foreach (Class_Modul Modul in listOfModules)
			{
				if (Modul.ID == ID) return Modul;
			}
			return null;
		}

		/// <summary>
		/// Returns the node itself when it is a module, otherwise all modules below it; module
		/// nodes are not searched further.
		/// </summary>
		internal static IEnumerable<Class_Modul> GetModules(TreeNode node)
		{
			List<Class_Modul> ret = new List<Class_Modul>();
			Class_Modul mod = node as Class_Modul;
			if (mod != null)
			{
				ret.Add(mod);
				return ret;
			}
			foreach (TreeNode tnode in node.Nodes)
			{
				ret.AddRange(GetModules(tnode));
			}
			return ret;
		}

		/// <summary>
		/// Fixed configuration identifier per module type, using the hex constants as they stand;
		/// types without a case get 0.
		/// </summary>
		public static ushort Konfigurationskennung(MODULTYP Modultyp)
		{
			switch (Modultyp)
			{
				case MODULTYP.ANALOGMODUL:
					return 0x0004;
				case MODULTYP.MIXEDSIGNALMODUL:
					return 0xffff;
				case MODULTYP.SENSORAKTORMODUL:
					return 0xe492;
				case MODULTYP.STATUSMODUL:
					return 0x0480;
				case MODULTYP.TEMPERATURLOGMODUL:
					return 0x8001;
				case MODULTYP.TEMPERATURMODUL:
					return 0x0001;
				case MODULTYP.ZÄHLERMODUL:
					return 0x0900;
				case MODULTYP.TCHECKMODUL:
					return 0;
				default:
					return 0x0000;
			}
		}

		internal static ushort Konfigurationskennung(Class_Modul Modul)
		{
			// A mixed signal module uses its own application configuration instead of a fixed
			// value.
			if (Modul.Modultyp != MODULTYP.MIXEDSIGNALMODUL) return Konfigurationskennung(Modul.Modultyp);
			return ((Class_Mixedsignalmodul)Modul).Anwendungskonfiguration;
		}

		internal virtual bool WriteParameterRemoteTTR(ushort wordPar, byte bytePar)
		{
			// Only for sites with a gateway; the value is sent as a parameter write message
			// through SendModulMessage.
			if (Standort == null || !Standort.HasTTR) return false;
			return SendModulMessage(Class_TTP.PTYPE.ecNVW, ref wordPar, bytePar);
		}
			
		
		/// <param name="wp">darf geändert werden</param>
		public bool SendModulMessage(Class_TTP.PTYPE pTYPE, ref ushort wp, ushort bp, bool ResetTTRAnswer = true)
		{
			// The first returned data word, if there is one, replaces wp even when the call
			// failed. On failure, messages with bp up to 255 that are not archive reads are sent
			// again directly over the transceiver by the configurator.
			ushort[] data;
			bool result = SendModulMessage(pTYPE, wp, bp, out data, ResetTTRAnswer);
			if (data.Length != 0) wp = data[0];
			if (result)
			{
				return true;
			}
			return bp <= 255 && pTYPE != Class_TTP.PTYPE.ReadArchivSpan && pTYPE != Class_TTP.PTYPE.ReadArchivBlocks
				&& Global.TTP.SendMessage(Seriennummer, pTYPE, ref wp, (byte)bp, Class_TTP.KANAL.TRANSCEIVER, 2);
		}

		/// <summary>
		/// Time of the last gateway exchange; SendModulMessage keeps at least 250 ms between
		/// exchanges for this module.
		/// </summary>
		DateTime lastSendModulMessageActionTime = DateTime.Now;

		/// <summary>
		/// Setzt lastSendModulMessageActionTime auf DateTime.Now und gibt answer zurück
		/// </summary>
		/// <param name="answer"></param>
		/// <returns>answer</returns>
		private bool SetActiontime(bool answer)
		{
			lastSendModulMessageActionTime = DateTime.Now;
			return answer;
		}
		


		/// <summary>
		/// Sendet eine Nachricht an das Modul über den TTR
		/// </summary>
		public bool SendModulMessage(Class_TTP.PTYPE pTYPE, ushort p1, ushort p2, out ushort[] data, bool ResetTTRAnswer = true)
		{
			// Runs the gateway mailbox handshake on Modbus registers at this module's address.
			// 5010 is cleared until it reads 0, the type and both parameters go to 5000 to 5002,
			// 5003 is set to 1 and polled until it reads 0 again, then 5010 is polled for the
			// result. Only runs while the gateway is online and the site's gateway is polling.
			data = new ushort[0];
			if (!TTR.Online) return false;
			if (Standort != null && Standort.HasTTR && Standort.AssignedTTR.Poll && ModbusAdresse != 0)
			{
				byte BasisTrials = 14;
				try
				{
					DateTime Now = DateTime.Now;
					// Sleeps for the rest of the 250 ms gap since the last exchange.
					if (Now < lastSendModulMessageActionTime.AddMilliseconds(250)) System.Threading.Thread.Sleep((int) ( 250 - (Now - lastSendModulMessageActionTime).TotalMilliseconds));
					ushort val;
					for (int trials = 0; ; trials++)
					{
						if (Standort.AssignedTTR.ReadData(5010, out val, ModbusAdresse))
						{
							if (val == 0) break;
						}
						if (trials == 3)
						{
							return SetActiontime(false);
						}
						Standort.AssignedTTR.WriteDataEx(5010, 0, ModbusAdresse);
						System.Threading.Thread.Sleep(100);
					}

					Standort.AssignedTTR.WriteDataEx(5000, (ushort)pTYPE, ModbusAdresse);
					Standort.AssignedTTR.WriteDataEx(5001, p1, ModbusAdresse); 
					Standort.AssignedTTR.WriteDataEx(5002, p2, ModbusAdresse); 
					for (int trials = 0; trials < 3; trials++)
					{
						Standort.AssignedTTR.WriteDataEx(5003, 1, ModbusAdresse);

						System.Threading.Thread.Sleep(250);

						// Poll pauses grow by 50 ms (10, 60, 110 and so on), about 4.7 s in total
						// over 14 polls before the timeout gives up.
						for (int i = 0; i < BasisTrials; i++)
						{
							System.Threading.Thread.Sleep(10 + i * 50);
							if (Standort.AssignedTTR.ReadData(5003, out val, ModbusAdresse))
							{
								if (val == 0)
								{
									Global.Debug("Befehl: " + i);
									break;
								}
							}
							if (i == BasisTrials - 1)
							{
								Global.Debug("Befehl: timeout");
								Standort.AssignedTTR.WriteDataEx(5010, 0, ModbusAdresse);
								return SetActiontime(false);
							}
						}
						System.Threading.Thread.Sleep(180);
						for (int i = 0; i < BasisTrials; i++)
						{
							System.Threading.Thread.Sleep(150);
							if (Standort.AssignedTTR.modbus.ReadData(5010, out val, ModbusAdresse))
							{
								// 1 means success; 0x8001 clears 5010 and starts another try, up
								// to three; 0x2000 lengthens the wait to up to 150 polls with
								// pauses of more than 2 s; other values go on to the next try.
								if ((val == 1) || (val == 0x8001))
								{
									Global.Debug("Answer: " + i + " (0x" + val.ToString("x4") + ")");
									break;
								}
								else if (val == 0x2000)
								{
									BasisTrials = 150;
									System.Threading.Thread.Sleep(2000 + i * 10);
									Application.DoEvents();
								}
							}
						}
						if (val == 1) break;
						else if (val == 0x8001)
						{
							System.Threading.Thread.Sleep(100);
							Standort.AssignedTTR.WriteDataEx(5010, 0, ModbusAdresse);
							if (trials == 2) return SetActiontime(false);
							System.Threading.Thread.Sleep(1000);
						}
					}
					ushort[] answer;
					// Reads up to 16 answer words from 5011, clearing 5010 only when
					// ResetTTRAnswer is set. The first word is the length, including two leading
					// words: 0 means success without data, 3 gives one data word from index 2, and
					// 1 or more than 16 count as failure.
					bool resultsOk = Standort.AssignedTTR.ReadData(5011, out answer, 16, ModbusAdresse, false);
					if (ResetTTRAnswer) Standort.AssignedTTR.WriteDataEx(5010, 0, ModbusAdresse);
					if (resultsOk)
					{
						if (answer[0] == 0) return SetActiontime(true);
						else if (answer[0] > 1 && answer[0] <= 16)
						{
							data = new ushort[answer[0] - 2];
							answer.Skip(2).Take(answer[0] - 2).ToArray().CopyTo(data, 0);
							return SetActiontime(true);
						}
					}
					return SetActiontime(false);
				}
				catch (Exception ex)
				{
					Global.Debug(ex);
				}
			}
			return SetActiontime(false);
		}
		// send message to modul via ttr
		public static bool SendModulMessage(TTR ttr, Class_TTP.PTYPE pTYPE, ushort Wp, ushort doubleBp, out ushort[] data, byte ModbusAdresse, bool ResetTTRAnswer = true, ushort TimeoutSeconds = 1800)
		{
			// Version for a given gateway and address. Addresses below 2 are refused, each of
			// three tries clears 5010 first, acceptance is polled up to 10 times with sleeps of i
			// * 25 ms, and the answer is awaited until TimeoutSeconds have passed. After reading
			// the answer, it reads 5000 to 5002 back and fails if they no longer hold the command
			// it sent, so an answer to another command is not taken as its own.
			System.Diagnostics.Stopwatch sw = new Stopwatch();
			data = new ushort[0];
			if (!TTR.Online) return false;
			if (ModbusAdresse < 2) return false; // gateway cfg adress or 0x00 reserved

			byte BasisTrials = 10;
			try
				{
					ushort val;
					for (int trials = 0; trials < 3; trials++)
					{
						for (int i = 0; ; i++)
						{
							if (ttr.ReadData(5010, out val, ModbusAdresse,false))
							{
								if (val == 0) break;
							}
							if (i == 3) return false;
							ttr.WriteDataEx(5010, 0, ModbusAdresse);
							System.Threading.Thread.Sleep(100);
						}

					
						ttr.WriteDataEx(5000, (ushort)pTYPE, ModbusAdresse);
						ttr.WriteDataEx(5001, Wp, ModbusAdresse);
						ttr.WriteDataEx(5002, doubleBp, ModbusAdresse);
						ttr.WriteDataEx(5003, 1, ModbusAdresse);
						sw.Restart();
						for (int i = 0; i < BasisTrials; i++)
						{
							System.Threading.Thread.Sleep(i * 25);
							if (ttr.ReadData(5003, out val, ModbusAdresse,true))
							{
								if (val == 0)
								{
									Global.Debug("Befehl angenommen nach " + sw.ElapsedMilliseconds + "ms");
									break;
								}
							}
							if (i == BasisTrials - 1)
							{
								Global.Debug("Befehl: timeout");
								ttr.WriteDataEx(5010, 0, ModbusAdresse);
								return false;
							}
						}
						System.Threading.Thread.Sleep(180);
						// Short timeouts are raised to 15 s; the default is 1800 s.
						if (TimeoutSeconds < 15) TimeoutSeconds = 15;
						DateTime now = DateTime.Now.AddSeconds(TimeoutSeconds);
						for (ushort i = 0; DateTime.Now < now; i++)
						{
							System.Threading.Thread.Sleep(150);
							if (ttr.modbus.ReadData(5010, out val, ModbusAdresse))
							{
								if ((val == 1) || (val == 0x8001))
								{
									Global.Debug("Antwort erhalten nach " + sw.ElapsedMilliseconds + "ms. Handshake = 0x" + val.ToString("x4"));
									break;
								}
								else if (val == 0x2000)
								{
									// 0x2000 only lengthens the pause; the deadline stays the
									// same.
									System.Threading.Thread.Sleep(850 + i * 10);
								}
							}
						}
						if (val == 1) break;
						else if (val == 0x8001)
						{
							System.Threading.Thread.Sleep(100);
							ttr.WriteDataEx(5010, 0, ModbusAdresse);
							if (trials == 2) return false;
							System.Threading.Thread.Sleep(1000);
						}
					}
					ushort[] answer;
					bool resultsOk = ttr.ReadData(5011, out answer, 16, ModbusAdresse, false);

                    ushort[] CommandData;
                    if (!ttr.ReadData(5000, out CommandData, 3, ModbusAdresse, false)) resultsOk = false;
					if (ResetTTRAnswer) ttr.WriteDataEx(5010, 0, ModbusAdresse);
					if (resultsOk)
					{
                        if ((CommandData[0] != (int)pTYPE) || (CommandData[1] != Wp) || (CommandData[2] != doubleBp))
						{
							Global.Debug("ERROR: SendModuleMessage(" + pTYPE + ", " + Wp + ", " + doubleBp + ") --> changed command to " + (Class_TTP.PTYPE)CommandData[0] + ", " + CommandData[1] + ", " + CommandData[2]);
							return false;
						}
						if (answer[0] == 0) return true;
						else if (answer[0] > 1 && answer[0] <= 16)
						{
							data = new ushort[answer[0] - 2];
							answer.Skip(2).Take(answer[0] - 2).ToArray().CopyTo(data, 0);
							return true;
						}
					}
				}
				catch (Exception ex)
				{
					Global.Debug(ex);
				}
			return false;
		}

		
		/// <summary>
		/// Gibt die ModbusAdresse des Moduls zurück. Sofern diese nicht gecached ist, wird sie aus CHGW.CFG ausgelesen.
		/// </summary>
		internal byte ModbusAdresse
		{
			get
			{
				// Cached once nonzero. Otherwise the gateway's table at unit 1 is read as four
				// blocks of 75 registers from 10000 + i * 75, each holding 25 entries of three
				// words (serial low word, serial high word, address), 100 entries in all. The
				// matching entry sets this module's address, and the addresses of other
				// sensor-actor modules on that gateway are stored along the way. Returns 0 if
				// nothing matched.
				if (mModbusAdresse != 0) return mModbusAdresse;
				if (Standort == null || !Standort.HasTTR || Standort.AssignedTTR.modbus == null) return 0;
				for (int i = 0; i < 4; i++)
				{
					for (int trials = 0; trials < 3; trials++)
					{
						ushort[] val;
					
						if (Standort.AssignedTTR.modbus.ReadData((ushort)(10000 + (i * 75)), out val, 75, 1, 3))
						{
							for (int k = 0; k < 25; k++)
							{
								// Words 0x4567 and 0x5123 form the serial 0x51234567.
								uint SN = (((uint)val[k * 3 + 1]) << 16) + val[k * 3];
								if (SN == Seriennummer)
								{
									mModbusAdresse = (byte)val[k * 3 + 2];
								}
								else
								{
								Class_Modul Modul = Standort.AssignedTTR.GetModule(SN);
									if ((Modul != null) && (Modul.Modultyp == MODULTYP.SENSORAKTORMODUL))
								{
										((Class_Sensoraktormodul)Modul).ModbusAdresse = (byte)val[k * 3 + 2];
								}
							}
							}
						}
					}
				}
				return mModbusAdresse;
			}
			set
			{
				mModbusAdresse = value;
			}
		}

		/// <summary>
		/// Liest einen Parameter aus dem Modul.
		/// </summary>
		public bool ReadParameter(ushort wp, byte bp, ref ushort value, Class_TTP.KANAL kanal)
		{
			// For transceiver reads Global.lvr is tried first, then the site's gateway; any other
			// channel, and every failure, ends with a direct read by the configurator.
			uint seriennummer = Seriennummer;
			if (Standort != null)
			{
				if (kanal == Class_TTP.KANAL.TRANSCEIVER)
				{
					if (Global.lvr != null)
					{
						if (Global.lvr.ReadParameter(Standort, wp, bp, out value, ref seriennummer)) return true;
					}
					if (Standort.HasTTR)
					{
						if (Standort.AssignedTTR.ReadParameter(this, wp, bp, out value)) return true;
					}
				}
			}
			if (Global.TTP.ReadNV(wp, bp, out value, ref seriennummer, kanal, Binary_Mode)) return true;
			return false;
		}

		public bool EAux1ReadParameter(byte Code, out ushort value, Class_TTP.KANAL kanal)
		{
			// Over the transceiver, the site's gateway is sent an eAUX1 message carrying 20000 and
			// Code, and the first data word is the value; otherwise, or on failure, the
			// configurator reads it.
			uint seriennummer = Seriennummer;
			if (Standort != null)
			{
				if (kanal == Class_TTP.KANAL.TRANSCEIVER)
				{
					if (Standort.HasTTR)
					{
						ushort[] data;
						if (SendModulMessage(Class_TTP.PTYPE.eAUX1, 20000, Code, out data))
						{
							value = data[0];
							return true;
						}
					}
				}
			}
			return Global.TTP.EAux1ReadParameter(Code, out value, ref seriennummer, kanal);
		}

		public bool WriteParameter(ref ushort wordPar, byte bytePar, Class_TTP.KANAL kanal, byte timeout = 2)
		{
			// Here the gateway comes before Global.lvr, and both are tried only for sites with a
			// gateway; the configurator write is the last resort. wordPar may be changed by the
			// write.
			uint seriennummer = Seriennummer;
			if (Standort != null)
			{
				if (Standort.HasTTR)
				{
					if (kanal == Class_TTP.KANAL.TRANSCEIVER)
					{
						if (WriteParameterRemoteTTR(wordPar, bytePar)) return true;
						if (Global.lvr != null)
						{
							if (Global.lvr.WriteParameter(Standort, wordPar, bytePar, seriennummer)) return true;
						}
					}
				}
			}
			return Global.TTP.WriteNV(ref wordPar, bytePar, ref seriennummer, kanal, Binary_Mode, timeout);
		}

		public bool SetOPRMode(ref ushort wordPar, byte bytePar, Class_TTP.KANAL kanal)
		{
			// Same routing order as WriteParameter, using an operating-mode message instead of a
			// parameter write.
			uint seriennummer = Seriennummer;
			if (Standort != null)
			{
				if (Standort.HasTTR)
				{
					if ((kanal == Class_TTP.KANAL.TRANSCEIVER))
					{
						if (SendModulMessage(Class_TTP.PTYPE.ecOPR, ref wordPar, bytePar)) return true;
						if (Global.lvr != null)
						{
							if (Global.lvr.RemoteSend(Standort, Class_TTP.PTYPE.ecOPR, seriennummer, ref wordPar, bytePar)) return true;
						}
					}
				}
			}
			return Global.TTP.SetOPRMode(wordPar, bytePar, ref seriennummer, kanal, Binary_Mode);
		}


		internal void ArchCscZeitkorrektur(Form_Messdatenzeitkorrektur fzk)
		{
			// Shifts timestamps inside a CSV file in place: each ':' is taken as the colon of a
			// 16-character dd.MM.yyyy HH:mm stamp that starts 13 characters earlier. Stamps
			// between From and To are moved by Timeshift minutes and written back in the same
			// 16-character format, so the positions of later text do not move. The whole file is
			// read first and then overwritten.
			StreamReader sr;
			try
			{
				sr = new StreamReader(fzk.CSVfileName);
			}
			catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message + "\r\n" + language.Form_LogIt_Importabbruch, language.Form_LogIt_Open_File_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			string cscContent = sr.ReadToEnd();
			sr.Close();
			if (!cscContent.Contains(':')) return; // means not using actaris date format
			int index = cscContent.IndexOf(':');
			while (index != -1)
			{
				DateTime dateTime;
				if (index >= 13 && index + 3 <= cscContent.Length && DateTime.TryParse(cscContent.Substring(index - 13, 16), out dateTime))
				{
					if ((dateTime >= fzk.From) && (dateTime <= fzk.To))
					{
						dateTime = dateTime.AddMinutes(fzk.Timeshift);
						cscContent = cscContent.Remove(index - 13, 16);
						cscContent = cscContent.Insert(index - 13, dateTime.ToString("dd.MM.yyyy HH:mm"));
					}
				}
				index = cscContent.IndexOf(':', index + 1);
				Global.SetProgressBar(100.0 * index / cscContent.Length);
			}
			StreamWriter sw = new StreamWriter(fzk.CSVfileName, false);
			sw.Write(cscContent);
			sw.Close();
		}

		/// <summary>
		/// Gibt die Modulgruppenbezeichnung aus der T_Modulgruppe Tabelle zurück
		/// </summary>
		public string Modulgruppenbezeichnung
		{
			get
			{
				if ((Standort != null) && (Standort.Projekt != null))
					return Standort.Projekt.Modulgruppenbezeichnung(StammdatenID);
				else
					return "";
			}
		}

		public virtual bool SetModulKonfiguration(ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort archivSendezeit1, ushort archivSendezeit2, bool quiet = false, bool WriteParametersToModule = true, bool CreateChannels = true, ADODB.Recordset T_Messkanal = null)
		{
			// The base version only stores the five values and returns true; NewModul calls it
			// while loading, with quiet on and no writes or channel creation.
			this.Hardwarekonfiguration = Hardwarekonfiguration;
			this.Anwendungskonfiguration = Anwendungskonfiguration;
			this.Logkonfiguration = Logkonfiguration;
			Archivsendezeit[0] = archivSendezeit1;
			Archivsendezeit[1] = archivSendezeit2;
			return true;
		}

		public virtual bool WriteKonfigurationToModule(bool quiet = false)
		{
			return WriteKonfigurationToModule(this.Seriennummer, this.Binary_Mode, this.Anwendungskonfiguration, this.Logkonfiguration, this.Archivsendezeit[0], this.Archivsendezeit[1], quiet);
		}

		internal static bool WriteKonfigurationToModule(uint Seriennummer, bool BinaryMode, ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort ArchivSendezeit1, ushort ArchivSendezeit2, bool quiet = false)
		{
			// Writes the application configuration, the log configuration and both archive send
			// times to parameters 18, 19, 22 and 23 over the inductive interface, stopping at the
			// first failure; GetMixedSignalModulKonfiguration reads the same parameters back.
			Class_TTP ttp = Global.TTP;
			uint seriennummer = Seriennummer;
			if (!ttp.WriteNV(ref Anwendungskonfiguration, 18, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, BinaryMode, 2)
				|| !ttp.WriteNV(ref Logkonfiguration, 19, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, BinaryMode, 2)
				|| !ttp.WriteNV(ref ArchivSendezeit1, 22, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, BinaryMode, 2)
				|| !ttp.WriteNV(ref ArchivSendezeit2, 23, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, BinaryMode, 2))
			{
				if (!quiet) System.Windows.Forms.MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		internal virtual void ShowInfo(string info = "")
		{
			// State shows Start while option bit 0x04 is clear, and loggers show LOGON only when
			// bit 0x02 is set and bit 0x04 is clear. A battery value of 0 means no data. The low
			// byte of the send interval is shown in quarter hours, so 18 gives 04:30.
			string sr = "";
			sr += language.Form_LogIt_StoredStatusinfo + " " + SeriennummerToString() + ":\n\r\n\r";
			sr += language.Form_LogIt_Zustand + ": " + ((Optionen & 0x04) == 0 ? "Start" : "Stop");
			if (IsLogger) sr += " / " + (((Optionen & 0x02) == 0) || ((Optionen & 0x04) != 0) ? "LOGOFF" : "LOGON");
			sr += "\n\r";

			if (Batteriekapazität == 0) sr += language.Form_LogIt_No_Batt_Data + "\n\r";
			else sr += language.Form_LogIt_Batt_Data + " " + Zeitstempel.ToLocalTime() + ": " + Batteriekapazität + "%\n\r";

			sr += language.Form_LogIt_Firmwareversion + ": " + Firmwareversion + "\n\r";
			sr += language.Form_LogIt_Startdatum + ": " + Startdatum.ToString("dd.MM.yyyy") + "\n\r";

			byte value = (byte)(Sendeintervall & 0xff);
			sr += language.Form_LogIt_Sendeintervall + ": " + (value / 4).ToString("00") + ":" + ((value % 4) * 15).ToString("00") + "\n\r";
			sr += info;

			System.Windows.Forms.MessageBox.Show(sr, language.Class_Modul_Modulinfos, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Mein Versuch die Funktionalität der Melvador Modulknoten  Expand/Collaps im Treeview um die Module herum (zusätzlich) beizubehalten.
		/// </summary>
		public bool IsAllExpanded
		{
			// True when this node, its site and its project are all expanded; a module without
			// children never counts as collapsed.
			get { return !IsCollapsed && Standort.IsExpanded && Standort.Projekt.IsExpanded; }
		}
		public bool IsCollapsed
		{
			get { return (!IsExpanded) && (Nodes.Count > 0); }
		}


		internal static Class_Modul GetModulFromMeldung(TreeView treeView_Main, DataGridViewRow dataGridViewRow)
		{
			// Looks the module up from a message row's project, site and module name columns; any
			// missing node or failed cast gives null.
			try
			{
				return ((Class_Standort)((Class_Projekt)treeView_Main.Nodes[(string)dataGridViewRow.Cells["Column_Meldung_Projekt"].Value]).Nodes[(string)dataGridViewRow.Cells["Column_Meldung_Standort"].Value]).GetModule((string)dataGridViewRow.Cells["Column_Meldung_Modulbezeichnung"].Value);
			}
			catch
			{ }
			return null;
		}

		internal static Class_Modul GetModul(TreeView TreeView_Main, uint Id)
		{
			// Scans every project and site and returns the first placed module that a site's
			// GetModule finds for Id.
			foreach (Class_Projekt projekte in TreeView_Main.Nodes)
			{
				foreach (Class_Standort standort in projekte.Nodes)
				{
					Class_Modul m = standort.GetModule(Id);
					if ((m != null) && (m.Platziert)) return m;
				}
			}
			return null;
		}

		internal void CheckGlobalWarnings(Messwert_EventArgs e)
		{
			// Returns silently without a main form, or when the site's receiver has global
			// warnings turned off; otherwise signal strength, transmission quality and battery are
			// each checked against their own limit and delay.
			Form_LogIt LogIt = Main;
			if (LogIt == null) return;
			if (!Standort.Receiver.GlobalWarnings.Active) return;
			CheckGlobalWarnings(LogIt, e.signalqualität, Standort.Receiver.GlobalWarnings.Module.Grenzwert.Signalstaerke, false, ref modulAlarmTime.Signalstärke, Standort.Receiver.GlobalWarnings.Module.Verzoegerung.Signalstaerke, language.Form_LogIt_Grenzwertunterschreitung, language.SignalStrength, "%");
			CheckGlobalWarnings(LogIt, e.übertragungsqualität, Standort.Receiver.GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet, false, ref modulAlarmTime.Übertragungsqualität, Standort.Receiver.GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet, language.Form_LogIt_Grenzwertunterschreitung, language.Signalqualität, "%");
			CheckGlobalWarnings(LogIt, (ushort)e.batteriezustand, Standort.Receiver.GlobalWarnings.Module.Grenzwert.Batteriezustand, false, ref modulAlarmTime.Batteriezustand, Standort.Receiver.GlobalWarnings.Module.Verzoegerung.Batteriezustand, language.Form_LogIt_Grenzwertunterschreitung, language.WarningModulBattery, "%");
		}

		protected void CheckGlobalWarnings(Form_LogIt LogIt, ushort wert, decimal gw, bool vergleichGrößer, ref DateTime AlarmTime, decimal verzögerung, string meldung, string messkanal, string einheit)
		{
			// Tracks one warning in AlarmTime. MinValue means no violation, a real time marks when
			// the value first went below gw (or above it with vergleichGrößer), and MaxValue means
			// the warning was raised. With limit 20 and delay 10, a value of 15 starts the timer,
			// after 10 minutes one warning is raised, and the next value of 20 or more sends the
			// clearing message and resets the state.
			DateTime now = DateTime.UtcNow;
			now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second); // weniger rechenaufwand
			if ((vergleichGrößer && ((decimal)wert > gw)) || ((!vergleichGrößer) && (wert < gw)))
			{
				if (AlarmTime == DateTime.MinValue) AlarmTime = now;
				if ((now - AlarmTime).TotalMinutes >= (int)verzögerung)
				{
					LogIt.AddAlarmMeldung(this, AlarmTime, (double)wert, language.Warnung + " " + meldung, true, (int)gw, messkanal, einheit, true);
					AlarmTime = DateTime.MaxValue;
				}
			}
			else
			{
				if (AlarmTime == DateTime.MaxValue) LogIt.AddAlarmMeldung(this, now, (double)wert, language.Warnung + " " + meldung, false, (int)gw, messkanal, einheit, true);
				AlarmTime = DateTime.MinValue;
			}
		}
		public bool GetMixedSignalModulKonfiguration(out ushort hardwareConfig, out ushort anwendungsConfig, out ushort archivierung, out ushort archivSendezeit1, out ushort archivSendezeit2, bool quiet = false, Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE)
		{
			hardwareConfig = 0;
			anwendungsConfig = 0;
			archivierung = 0;
			archivSendezeit1 = 0;
			archivSendezeit2 = 0;
			var modultyp = GetModulTyp(Seriennummer);
			// Returns true with all values 0 for types other than mixed signal and sensor-actor.
			if ((modultyp != MODULTYP.MIXEDSIGNALMODUL) && (modultyp != MODULTYP.SENSORAKTORMODUL)) return true;
			// Reads parameters 18, 19, 22, 23 and 30; a sensor-actor module then gets the fixed
			// hardware configuration 0xe492, the same value as its Konfigurationskennung.
			if (!(ReadParameter(0, 18, ref anwendungsConfig, kanal)
				&& ReadParameter(0, 19, ref archivierung, kanal)
				&& ReadParameter(0, 22, ref archivSendezeit1, kanal)
				&& ReadParameter(0, 23, ref archivSendezeit2, kanal)
				&& ReadParameter(0, 30, ref hardwareConfig, kanal)))
			{
				if (!quiet) System.Windows.Forms.MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (modultyp == MODULTYP.SENSORAKTORMODUL) hardwareConfig = 0xe492;
			return true;
		}

		internal void SetReadOutDate(DateTime resetTime)
		{
			// Sets the same reset time on every read-out marker that this module type has.
			if (IsLogger)
			{
				logger.ReadOutDate = resetTime;
			}
			if (Modultyp == MODULTYP.SENSORAKTORMODUL)
			{
				((Class_Sensoraktormodul)this).TTRFtpARCHPollDoneDate = resetTime;
			}
			if (Modultyp == MODULTYP.MIXEDSIGNALMODUL)
			{
				((Class_Mixedsignalmodul)this).TTRFtpARCHPollDoneDate = resetTime;
			}
		}

		internal void AusreißerLöschen()
		{
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				Kanal.AusreißerLöschen();
			}
		}


		public Class_Messkanal GetMesskanal(long ID)
		{
			foreach (Class_Messkanal Kanal in Messkanäle)
			{
				if (Kanal.ID == ID) return Kanal;
			}
			return null;
		}




		/// <summary>
		/// Start times of pending global warnings: MinValue means idle and MaxValue means raised,
		/// as handled in CheckGlobalWarnings.
		/// </summary>
		private class ModulAlarmTime
		{
			public DateTime Signalstärke = DateTime.MinValue;
			public DateTime Übertragungsqualität = DateTime.MinValue;
			public DateTime Batteriezustand = DateTime.MinValue;
			public ModulAlarmTime() { }
		}
	}
}
