// Stand-in for Excel's COM interop (Microsoft.Office.Interop.Excel): the members the program calls.
// Workbooks live in memory as EPPlus 4.5.3.3 packages; nothing is shown on screen.
using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
	public class Application
	{
		public Application() { Workbooks = new Workbooks(this); }
		public bool DisplayAlerts { get; set; } = true;
		public int SheetsInNewWorkbook { get; set; } = 1;
		public Workbooks Workbooks { get; }
		public void Quit() { foreach (Workbook wb in Workbooks.List.ToArray()) wb.Close(false); }
	}

	public class ApplicationClass : Application { }

	public class Workbooks
	{
		internal readonly List<Workbook> List = new List<Workbook>();
		internal readonly Application App;
		internal Workbooks(Application app) { App = app; }

		public Workbook Add(object Template = null)
		{
			var wb = new Workbook(this, new ExcelPackage());
			for (int i = 0; i < App.SheetsInNewWorkbook; i++) wb.Worksheets.Add(null, wb.Active);
			wb.Active = wb.Worksheets.List[0];
			return wb;
		}

		/// <summary>
		/// Only Filename is used here, and a missing file throws FileNotFoundException. Excel also
		/// honours ReadOnly, Password and the other arguments, and raises a COMException for a
		/// missing file.
		/// </summary>
		public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
			object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null,
			object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
		{
			if (!File.Exists(Filename)) throw new FileNotFoundException("Datei nicht gefunden", Filename);
			return new Workbook(this, new ExcelPackage(new FileInfo(Filename)));
		}
	}
}
