// Stand-in for Excel's COM interop (Microsoft.Office.Interop.Excel): Worksheet and Shapes over an EPPlus 4.5.3.3 worksheet.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
	public class Worksheet
	{
		internal readonly Workbook Book;
		internal readonly ExcelWorksheet X;
		internal readonly List<ChartObject> Charts = new List<ChartObject>();
		int pictures;

		internal Worksheet(Workbook book, ExcelWorksheet x) { Book = book; X = x; }

		public string Name { get => X.Name; set => X.Name = value; }
		public Range Cells => new Range(this, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns);
		public Range Columns => new Range(this, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns, 'k');
		public Range UsedRange => X.Dimension == null ? new Range(this, 1, 1, 1, 1) : new Range(this, X.Dimension.Start.Row, X.Dimension.Start.Column, X.Dimension.End.Row, X.Dimension.End.Column);
		public Shapes Shapes => new Shapes(this);

		// Cell1 and Cell2 are addresses ("A10", "D:G", "D11:G500") or ranges; the result spans both.
		public Range get_Range(object Cell1, object Cell2 = null)
		{
			Range a = ToRange(Cell1), b = Cell2 == null || Cell2 is Missing ? a : ToRange(Cell2);
			return new Range(this, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
		}

		Range ToRange(object cell)
		{
			if (cell is Range r) return r;
			var ad = new ExcelAddress((string)cell);
			return new Range(this, ad.Start.Row, ad.Start.Column, ad.End.Row, ad.End.Column);
		}

		public dynamic ChartObjects(object Index = null) => Index == null || Index is Missing ? new ChartObjects(this) : (object)Charts[Convert.ToInt32(Index) - 1];

		public void Delete() => Book.Worksheets.Remove(this);

		public void Select() => Book.Active = this;

		// Pastes the clipboard's picture (or else its text) at the destination cell. Mono's clipboard hands back no pictures.
		public void Paste(object Destination = null, object Link = null)
		{
			var at = Destination as Range ?? new Range(this, 1, 1, 1, 1);
			Image image = System.Windows.Forms.Clipboard.GetImage();
			if (image != null)
				AddPicture(image, p => p.SetPosition(at.R1 - 1, 0, at.C1 - 1, 0));
			else if (System.Windows.Forms.Clipboard.ContainsText())
				X.SetValue(at.R1, at.C1, System.Windows.Forms.Clipboard.GetText());
		}

		internal void AddPicture(Image image, Action<OfficeOpenXml.Drawing.ExcelPicture> place)
		{
			// libgdiplus reports 0 DPI for bitmaps made in memory, which EPPlus cannot place.
			if (image.HorizontalResolution < 1 && image is Bitmap bmp) bmp.SetResolution(96, 96);
			place(X.Drawings.AddPicture("Bild " + ++pictures, image));
		}

		internal void BuildCharts()
		{
			foreach (ChartObject o in Charts) o.Build();
		}
	}

	public class Shapes
	{
		readonly Worksheet ws;
		internal Shapes(Worksheet ws) { this.ws = ws; }

		// Position and size in points, as Excel takes them.
		public void AddPicture(string Filename, Core.MsoTriState LinkToFile, Core.MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
		{
			Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(Filename)));
			ws.AddPicture(image, p =>
			{
				p.SetPosition(Px(Top), Px(Left));
				p.SetSize(Px(Width), Px(Height));
			});
		}

		internal static int Px(double points) => (int)Math.Round(points * 96 / 72);
	}
}
