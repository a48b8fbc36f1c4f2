// Stand-in for Excel's COM interop (Microsoft.Office.Interop.Excel): Workbook and its Sheets, saved through EPPlus 4.5.3.3.
// SaveAs writes an Office Open XML workbook under the name given (also for ".xls").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
	public class Workbook
	{
		internal readonly ExcelPackage Package;
		readonly Workbooks owner;
		internal Worksheet Active;

		internal Workbook(Workbooks owner, ExcelPackage package)
		{
			this.owner = owner;
			Package = package;
			Worksheets = new Sheets(this);
			foreach (ExcelWorksheet ws in package.Workbook.Worksheets) Worksheets.List.Add(new Worksheet(this, ws));
			Active = Worksheets.List.FirstOrDefault();
			owner.List.Add(this);
		}

		public Sheets Worksheets { get; }

		/// <summary>
		/// Only Filename is read, so Password and the other options change nothing, unlike in
		/// Excel.
		/// </summary>
		public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
			object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
			object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
		{
			foreach (Worksheet ws in Worksheets.List)
			{
				ws.BuildCharts();
				ws.X.View.TabSelected = ws == Active;
			}
			Package.Workbook.View.ActiveTab = Math.Max(0, Worksheets.List.IndexOf(Active));
			Package.SaveAs(new FileInfo((string)Filename));
		}

		/// <summary>
		/// SaveChanges is not read and nothing is saved, whereas Excel saves first when it is true.
		/// </summary>
		public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
		{
			Package.Dispose();
			owner.List.Remove(this);
		}
	}

	public class Sheets
	{
		internal readonly List<Worksheet> List = new List<Worksheet>();
		readonly Workbook wb;
		int counter;
		internal Sheets(Workbook wb) { this.wb = wb; }

		public int Count => List.Count;

		[IndexerName("_Default")]
		public dynamic this[object Index] => get_Item(Index);

		public dynamic get_Item(object Index) => Index is string name ? List.First(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)) : List[Convert.ToInt32(Index) - 1];

		// Without Before or After the new sheet goes in front of the active one; it becomes the active sheet.
		public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
		{
			string name;
			do name = "Tabelle" + ++counter; while (List.Any(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)));
			var ws = new Worksheet(wb, wb.Package.Workbook.Worksheets.Add(name));
			int at = After is Worksheet a ? List.IndexOf(a) + 1 : Before is Worksheet b ? List.IndexOf(b) : wb.Active != null ? List.IndexOf(wb.Active) : List.Count;
			if (at < List.Count) wb.Package.Workbook.Worksheets.MoveBefore(name, List[at].Name);
			List.Insert(at, ws);
			return wb.Active = ws;
		}

		internal void Remove(Worksheet ws)
		{
			wb.Package.Workbook.Worksheets.Delete(ws.X);
			List.Remove(ws);
			if (wb.Active == ws) wb.Active = List.FirstOrDefault();
		}
	}
}
