/*
 * Stores weekly plans of 7 days by 96 quarter-hours, each with a name and a validity range, and
 * tells whether a timestamp falls in an unmarked slot. Each plan is saved as one
 * semicolon-separated string under "<WeekTimePlan>" plus its id. WeekTimeTableList serves two
 * roles: a static master list per project loaded from the database, and node lists built from id
 * strings that point into it and save their ids back to the node. A static Count and Changed event
 * follow node-list changes, and CopyTo carries a node's plans into another project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Drawing = System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security.Policy;
using System.Collections;
using System.Net.NetworkInformation;

namespace Seldarel.AlnoNex
{
	public class WeekTimeTable
	{
		private readonly Class_Projekt project;
        /// <summary>
        /// Indexed by [day, slot]: day 0 is Monday and slot is minutes since midnight divided by
        /// 15. Within the validity range, a false slot makes IsTimeTableAvoided return true.
        /// </summary>
        private bool[,] weekPlan = new bool[7, 96];
        private string bezeichnung;
		internal DateTime validFrom, validTo;

		internal int id;

        public WeekTimeTable(Class_Projekt Project, string ssv = "")
        {
			// By default the plan is valid from today's local midnight, converted to UTC, until
			// one second before the same moment a month later.
			validFrom = DateTime.Now.Date.ToUniversalTime();
			validTo = DateTime.Now.Date.ToUniversalTime().AddMonths(1).AddSeconds(-1);
			project = Project;
			FromSSV(ssv);
        }

        static internal void Create(IWin32Window Owner, Class_Projekt Project)
        {
            WeekTimeTable wt = new WeekTimeTable(Project, "");
			List<string> allNames = WeekTimeTableList.MasterList(Project).Select(wp => wp.bezeichnung).ToList();
            Form_WeekTimeTable fmWp = new Form_WeekTimeTable(wt, allNames, false);
            if (fmWp.ShowDialog(Owner) == DialogResult.OK)
            {
                wt.Save();
                WeekTimeTableList.Add(Project, wt);
            }
        }

        /// <summary>
        /// OK saves the plan. No deletes the stored option and removes the plan from the master
        /// list, which also strips its id from the project's nodes. The plan's own name is left out
        /// of the names given to the dialog.
        /// </summary>
        internal DialogResult Edit(IWin32Window owner)
        {
            List<string> allNames = WeekTimeTableList.MasterList(project).Select(wp => wp.bezeichnung).ToList();
            allNames.Remove(bezeichnung);
            Form_WeekTimeTable fmWp = new Form_WeekTimeTable(this, allNames, true);
            DialogResult result = fmWp.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                Save();
            }
            else if (result == DialogResult.No)
            {
                DB.DbDeleteOption(project, "<WeekTimePlan>" + id);
                WeekTimeTableList.Remove(project, this);
            }
            return result;
        }

        internal string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                if (value != bezeichnung)
                {
                    bezeichnung = value;
                }
            }
        }

        /// <summary>
        /// The getter returns a copy, so edits to it do not reach the plan. The setter stores the
        /// given array itself.
        /// </summary>
        internal bool[,] Plan
        {
            get
            {
                return (bool[,])weekPlan.Clone();
            }
            set
            {
                weekPlan = value;
            }
        }

		/// <summary>
		/// A new plan (id 0) takes the first id from 1 upward whose option is still empty. For
		/// example, with ids 1 and 2 stored, it gets 3.
		/// </summary>
		internal void Save()
        {
			if (id == 0)
			{
				int cnt = 1;
				do
				{
					id = cnt++;
				} while (DB.DbGetOption(project, "<WeekTimePlan>" + id) != "");
			}
			DB.DbSetOption(project.Bezeichnung, "<WeekTimePlan>" + id, ToSSV());
		}

		/// <summary>
		/// Expected layout: id;name;validFrom;validTo followed by 672 booleans, Monday's slots 0 to
		/// 95 first. A string with any other field count is ignored, leaving the defaults and id 0.
		/// </summary>
		private void FromSSV(string ssv)
        {
            string[] splitted = ssv.Split(';');
			if (splitted.Length != 4 + 7 * 96)
				return;
			int.TryParse(splitted[0], out id);
			bezeichnung = splitted[1];
            // Dates containing '.' are read as dd.MM.yyyy HH:mm:ss; others use the invariant
            // culture that ToSSV writes. A failed parse is logged and leaves DateTime.MinValue.
            if (splitted[2].Contains('.'))
            {
                if (!DateTime.TryParseExact(splitted[2], "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out validFrom))
                {
                    Global.Debug("Parse time plan \"" + bezeichnung + "\" FROM failed : " + splitted[2]);
                }
                if (!DateTime.TryParseExact(splitted[3], "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out validTo))
                {
                    Global.Debug("Parse time plan \"" + bezeichnung + "\" TO failed : " + splitted[3]);
                }
            }
            else
            {
                if (!DateTime.TryParse(splitted[2], CultureInfo.InvariantCulture, DateTimeStyles.None, out validFrom))
                {
                    Global.Debug("Parse time plan \"" + bezeichnung + "\" FROM failed : " + splitted[2]);
                }
                if (!DateTime.TryParse(splitted[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out validTo))
                {
                    Global.Debug("Parse time plan \"" + bezeichnung + "\" TO failed : " + splitted[3]);
                }
            }
            for (int w = 0; w < 7; w++)
                for (int q = 0; q < 96; q++)
                {
                    // ToSSV writes True or False. A value that fails to parse is logged and leaves
                    // the slot false.
                    if (!bool.TryParse(splitted[4 + w * 96 + q], out weekPlan[w, q]))
                    {
                        Global.Debug("Parse time plan \"" + bezeichnung + "\" qHour[" + w + ", " + q + "] failed : " + splitted[4 + w * 96 + q]);
                    }
                }
        }

        private string ToSSV()
        {
			string result = string.Join(";", id, bezeichnung, validFrom.ToString(CultureInfo.InvariantCulture), validTo.ToString(CultureInfo.InvariantCulture));
            for (int d = 0; d < 7; d++)
            {
				for (int q = 0; q < 96; q++)
				{
					result += ";" + weekPlan[d, q];
				}
			}
			return result;
		}

        /// <summary>
        /// The range is tested on the timestamp as passed, and the slot after ToLocalTime. Example:
        /// Sunday 08:20 gives day (0+6)%7 = 6 and slot 500/15 = 33. Outside the range the result is
        /// false.
        /// </summary>
        internal bool IsTimeTableAvoided(DateTime Zeitstempel)
        {
            if (Zeitstempel < validFrom || Zeitstempel > validTo)
                return false;
			Zeitstempel = Zeitstempel.ToLocalTime();
            return !weekPlan[((int)Zeitstempel.DayOfWeek + 6) % 7, (int)Zeitstempel.TimeOfDay.TotalMinutes / 15];
        }

        /// <summary>
        /// Compares the validity range and all 672 slots only; name and id are ignored.
        /// </summary>
        internal bool Equals(WeekTimeTable wtt)
        {
            return validFrom == wtt.validFrom && validTo == wtt.validTo && Plan.Cast<bool>().SequenceEqual(wtt.Plan.Cast<bool>());
        }

        /// <summary>
        /// Copies the plan through its stored-string form and resets the id, so Save assigns a
        /// fresh id in the target project.
        /// </summary>
        internal WeekTimeTable Clone(Class_Projekt destinationProject)
        {
            WeekTimeTable result = new WeekTimeTable(destinationProject, ToSSV());
            result.id = 0;
            return result;
        }
    }

    public class WeekTimeTableList : List<WeekTimeTable>
	{
        /// <summary>
        /// Shared by every node list: Add and Remove on node lists change it, and the setter raises
        /// Changed only when the value differs.
        /// </summary>
        private static int _Count = 0;
        public new static int Count
		{
			get
			{
				return WeekTimeTableList._Count;
			}
			set
			{
				if (WeekTimeTableList._Count == value)
					return;
				WeekTimeTableList._Count = value;
				Global.Debug(value.ToString());
                Changed?.Invoke(null, new EventArgs());
			}
		}

		public static event EventHandler Changed;

		/// <summary>
		/// Holds one list per project, loaded once from the database when that project's node list
		/// is first built.
		/// </summary>
		private static readonly Dictionary<Class_Projekt, WeekTimeTableList> masterList = new Dictionary<Class_Projekt, WeekTimeTableList> ();

        internal static string LastTimeTableAvoidedName = "";

		public WeekTimeTableList()
		{
        }

		/// <summary>
		/// Plans with an empty name or id 0 are skipped; this includes strings that FromSSV
		/// rejected.
		/// </summary>
		private WeekTimeTableList(Class_Projekt Project)
		{
			Dictionary<string, string> weekTableSsvList = DB.DbGetOptions(Project, "<WeekTimePlan>");
            foreach (string weekTableSsv in weekTableSsvList.Values)
            {
                WeekTimeTable weekTable = new WeekTimeTable(Project, weekTableSsv);
                if (weekTable == null || weekTable.Bezeichnung == "" || weekTable.id == 0)
                {
                    continue;
                }
                Add(weekTable);
            }
        }

		private static void Add(Class_Projekt Project)
        {
            if (masterList.ContainsKey(Project))
                return;
			WeekTimeTableList wtList = new WeekTimeTableList(Project);
			masterList.Add(Project, wtList);
		}

        /// <summary>
        /// Does nothing when the project's master list has not been loaded.
        /// </summary>
        internal static void Add(Class_Projekt Project, WeekTimeTable WTT)
        {
            if (!masterList.ContainsKey(Project))
                return;
            masterList[Project].Add(WTT);
        }

        /// <summary>
        /// If the master list is loaded, the plan is removed from it and its id is stripped from
        /// the avoidWeekTimeTable of each Project.AllNodes node of the four handled types.
        /// </summary>
        internal static void Remove(Class_Projekt Project, WeekTimeTable weekTimeTable)
        {
            if (!masterList.ContainsKey(Project))
                return;
            masterList[Project].Remove(weekTimeTable);
            foreach (TreeNode node in Project.AllNodes)
			{
				Class_Projekt project = node as Class_Projekt;
				if (project != null)
					project.avoidWeekTimeTable.Remove(weekTimeTable.id);
				else
				{
					Class_Standort standort = node as Class_Standort;
					if (standort != null)
						standort.avoidWeekTimeTable.Remove(weekTimeTable.id);
                    else
                    {
                        Class_Modul modul = node as Class_Modul;
                        if (modul != null)
                            modul.avoidWeekTimeTable.Remove(weekTimeTable.id);
                        else
                        {
                            Class_Messkanal messkanal = node as Class_Messkanal;
                            if (messkanal != null)
                                messkanal.avoidWeekTimeTable.Remove(weekTimeTable.id);
                        }
                    }
				}
			}
		}

		private readonly TreeNode node;

		/// <summary>
		/// A project node loads its master list here. For other nodes the project's list must
		/// already be loaded, or the dictionary lookup throws. Ids are separated by ';' and read
		/// with int.Parse; unknown ids are logged and skipped, and each found plan increments
		/// Count.
		/// </summary>
		public WeekTimeTableList(TreeNode Node, string AssignSSL)
		{
			if (Node is Class_Projekt p)
				Add(p);
			node = Node;
			WeekTimeTableList masterList = WeekTimeTableList.masterList[Class_Projekt.Get(node)];
			IEnumerable<int> idArray = AssignSSL.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse);
			foreach (int id in idArray.ToList())
			{
				WeekTimeTable fektt = masterList.GetWeekTimeTable(id);
				if (fektt == null)
				{
					Global.Debug("WeekTimeTableID " + id + " not found for " + node.FullPath);
					continue;
				}
				Add(fektt);
				++Count;
			}
		}

        private WeekTimeTable GetWeekTimeTable(int Id)
        {
            foreach (WeekTimeTable WTT in this)
                if (WTT.id == Id)
                    return WTT;
            return null;
        }

        internal static IEnumerable<WeekTimeTable> MasterList(Class_Projekt Projekt)
        {
			return masterList[Projekt];
        }

        internal WeekTimeTable GetWeekTimeTable(string Bezeichnung)
		{
			foreach (WeekTimeTable WTT in this)
				if (WTT.Bezeichnung == Bezeichnung)
					return WTT;
			return null;
		}

		/// <summary>
		/// Looks the name up in the project's master list and saves the id list even when no plan
		/// matched.
		/// </summary>
		internal void Add(string Bezeichnung)
		{
            if (node == null)
			    return;
			WeekTimeTable weekTimeTable = masterList[Class_Projekt.Get(node)].GetWeekTimeTable(Bezeichnung);
			if (weekTimeTable != null)
			{
				Add(weekTimeTable);
				++Count;
			}
			Save ();
		}

		/// <summary>
		/// Writes the id list under "AssignedWeekTimePlan" through the save path that matches the
		/// node type.
		/// </summary>
		private void Save()
		{
			if (node is Class_Projekt project)
				DB.DbSetOption(project.Bezeichnung, "AssignedWeekTimePlan", IdSsvList);
			else if (node is Class_Standort standort)
				standort.Save("AssignedWeekTimePlan", IdSsvList);
			else if (node is Class_Modul modul)
				modul.Save(null, "AssignedWeekTimePlan", IdSsvList);
			else if (node is Class_Messkanal messkanal)
				messkanal.Save("AssignedWeekTimePlan", IdSsvList);
		}

		private string IdSsvList
		{
			get
			{
				// For example, plans with ids 3 and 5 give "3;5".
				return string.Join(";", this.Select(wp => wp.id).ToList());
			}
		}

		internal void Remove(int Id)
		{
			WeekTimeTable WTT = GetWeekTimeTable(Id);
			if (WTT == null)
				return;
            Remove(WTT);
			--Count;
			Save ();
		}

		internal void Remove(string Bezeichnung)
		{
			WeekTimeTable WTT = GetWeekTimeTable(Bezeichnung);
			if (WTT == null)
				return;
            Remove(WTT);
			--Count;
			Save();
		}

		/// <summary>
		/// The first plan reporting avoidance wins, and its name is kept in the static
		/// LastTimeTableAvoidedName.
		/// </summary>
		internal bool IsTimeTableAvoided(DateTime Zeitstempel)
        {
            foreach (WeekTimeTable WTT in this)
                if (WTT.IsTimeTableAvoided(Zeitstempel))
                {
                    LastTimeTableAvoidedName = WTT.Bezeichnung;
                    return true;
                }
            return false;
        }

        internal Class_Projekt Project
        {
            get
            {
                return Class_Projekt.Get(node);
            }
        }

        /// <summary>
        /// Fills the destination with content-equal plans from the destination project's master
        /// list. A plan with no equal there is cloned, given a name free in that list, saved and
        /// added. For example, "Night" becomes "Night_1" if that name is taken. The destination's
        /// ids are then saved.
        /// </summary>
        internal void CopyTo(WeekTimeTableList DestinationWeekTimeTableList)
        {
            if (node == null)
                return;
            Class_Projekt destinationProject = Class_Projekt.Get(DestinationWeekTimeTableList.node);
            if (destinationProject == null)
            {
                Global.Debug("Can't copy WeekTimeTableList " + node.FullPath + " to unassigned node");
                return;
            }
			WeekTimeTableList.masterList.TryGetValue(destinationProject, out WeekTimeTableList masterList);
			if (masterList == null)
            {
                Add(destinationProject);
				masterList = WeekTimeTableList.masterList[destinationProject];
			}

            DestinationWeekTimeTableList.Clear();
            foreach (WeekTimeTable wtt in this)
            {
                if (!masterList.Contains(wtt, new WeekTableComparer()))
                {
                    WeekTimeTable clonedWeekTimeTable = wtt.Clone(destinationProject);
                    int cnt = 1;
                    while (masterList.Select(wp => wp.Bezeichnung).ToList().Contains(clonedWeekTimeTable.Bezeichnung))
                        clonedWeekTimeTable.Bezeichnung = wtt.Bezeichnung + "_" + cnt++;
                    clonedWeekTimeTable.Save();
                    Add(destinationProject, clonedWeekTimeTable);
                }
                DestinationWeekTimeTableList.Add(masterList.GetWeekTimeTable(wtt));
            }
            DestinationWeekTimeTableList.Save();
        }

		/// <summary>
		/// Among content-equal plans, a match on both name and id returns at once. Otherwise the
		/// first match with the same name is kept, or failing that the last match, or null if none.
		/// </summary>
		private WeekTimeTable GetWeekTimeTable(WeekTimeTable SearchWeekTimeTable)
		{
			WeekTimeTable weekTimeTable = null;
			foreach (WeekTimeTable wt in this)
			{
				if (wt.Equals(SearchWeekTimeTable))
				{
                    if (weekTimeTable == null)
                        weekTimeTable = wt;
					else if (weekTimeTable.Bezeichnung != SearchWeekTimeTable.Bezeichnung)
						weekTimeTable = wt;
                    if (weekTimeTable.Bezeichnung == SearchWeekTimeTable.Bezeichnung && weekTimeTable.id == SearchWeekTimeTable.id)
                        return weekTimeTable;
                }
            }
            return weekTimeTable;
		}

        private class WeekTableComparer : IEqualityComparer<WeekTimeTable>
        {
            /// <summary>
            /// Delegates to WeekTimeTable.Equals, so only the range and the slots count.
            /// </summary>
            public bool Equals(WeekTimeTable wtt1, WeekTimeTable wtt2)
            {
                return wtt1.Equals(wtt2);
            }

            public int GetHashCode(WeekTimeTable wtt)
            {
                return (wtt.validFrom.GetHashCode() + wtt.validTo.GetHashCode() + wtt.Plan.GetHashCode()).GetHashCode();
            }
        }
    }
}
