// Stand-in for Excel's COM interop (Microsoft.Office.Interop.Excel): Range, Font, Interior and conditional formats
// over the cells of an EPPlus 4.5.3.3 worksheet.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using OfficeOpenXml;
using OfficeOpenXml.ConditionalFormatting.Contracts;
using OfficeOpenXml.Style;

namespace Microsoft.Office.Interop.Excel
{
	public class Range
	{
		internal readonly Worksheet Sheet;
		internal readonly int R1, C1, R2, C2;
		readonly char kind; // 'c' cells, 'r' rows, 'k' columns

		internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, char kind = 'c')
		{
			Sheet = sheet; R1 = r1; C1 = c1; R2 = r2; C2 = c2; this.kind = kind;
		}

		internal ExcelRange X => Sheet.X.Cells[R1, C1, R2, C2];

		// Cells[row, column] counts from the range's top left cell; Columns[i, Missing] and Rows[i, Missing] give one column or row.
		public dynamic this[object RowIndex, object ColumnIndex]
		{
			get
			{
				int i = Convert.ToInt32(RowIndex) - 1;
				if (kind != 'c' && (ColumnIndex == null || ColumnIndex is Missing))
					return kind == 'k' ? new Range(Sheet, R1, C1 + i, R2, C1 + i) : new Range(Sheet, R1 + i, C1, R1 + i, C2);
				int j = Convert.ToInt32(ColumnIndex) - 1;
				return new Range(Sheet, R1 + i, C1 + j, R1 + i, C1 + j);
			}
			set => ((Range)this[RowIndex, ColumnIndex]).Put(value);
		}

		public Range Cells => new Range(Sheet, R1, C1, R2, C2);
		public Range Rows => new Range(Sheet, R1, C1, R2, C2, 'r');
		public Range Columns => new Range(Sheet, R1, C1, R2, C2, 'k');
		public Range EntireColumn => new Range(Sheet, 1, C1, ExcelPackage.MaxRows, C2);
		public Range EntireRow => new Range(Sheet, R1, 1, R2, ExcelPackage.MaxColumns);
		public int Count => kind == 'r' ? R2 - R1 + 1 : kind == 'k' ? C2 - C1 + 1 : (R2 - R1 + 1) * (C2 - C1 + 1);
		public int Row => R1;

		// Value gives dates as DateTime, Value2 as Excel's day numbers; a two-dimensional array fills the range.
		public dynamic Value { get => Get(false); set => Put(value); }
		public dynamic Value2 { get => Get(true); set => Put(value); }
		public void set_Value(object RangeValueDataType, object value) => Put(value);
		public dynamic Text => Sheet.X.Cells[R1, C1].Text;

		public object NumberFormat { set => X.Style.Numberformat.Format = (string)value; }
		/// <summary>
		/// Every value except xlHAlignCenter left-aligns the cells, whereas Excel applies the
		/// alignment given, such as right.
		/// </summary>
		public object HorizontalAlignment { set => X.Style.HorizontalAlignment = (XlHAlign)Convert.ToInt32(value) == XlHAlign.xlHAlignCenter ? ExcelHorizontalAlignment.Center : ExcelHorizontalAlignment.Left; }
		public object WrapText { set => X.Style.WrapText = Convert.ToBoolean(value); }
		public object ColumnWidth { set { for (int c = C1; c <= C2; c++) Sheet.X.Column(c).Width = Convert.ToDouble(value); } }
		public Font Font => new Font(X, null);
		public Interior Interior => new Interior(X);
		public FormatConditions FormatConditions => new FormatConditions(this);

		public void AutoFit() => X.AutoFitColumns();

		public Range get_Resize(object RowSize, object ColumnSize) => new Range(Sheet, R1, C1, R1 + Convert.ToInt32(RowSize) - 1, C1 + Convert.ToInt32(ColumnSize) - 1);

		// xlCellTypeLastCell: the cell at the last used row and column.
		public Range SpecialCells(XlCellType Type, object Value = null)
		{
			// Type is not read, so every call gives the last cell; in Excel only
			// xlCellTypeLastCell does that.
			var d = Sheet.X.Dimension;
			return d == null ? new Range(Sheet, 1, 1, 1, 1) : new Range(Sheet, d.End.Row, d.End.Column, d.End.Row, d.End.Column);
		}

		object Get(bool asNumber)
		{
			// Only the top left cell is read, whereas Excel gives a two-dimensional array for a
			// range of several cells.
			object v = Sheet.X.GetValue(R1, C1);
			return asNumber && v is DateTime d ? d.ToOADate() : v;
		}

		void Put(object value)
		{
			var a = value as Array;
			for (int r = R1; r <= R2; r++)
				for (int c = C1; c <= C2; c++)
				{
					object v = value;
					if (a != null && a.Rank == 2)
					{
						int i = a.GetLowerBound(0) + r - R1, j = a.GetLowerBound(1) + c - C1;
						// Cells beyond a smaller two-dimensional array get null, whereas Excel
						// writes #N/A into them.
						v = i <= a.GetUpperBound(0) && j <= a.GetUpperBound(1) ? a.GetValue(i, j) : null;
					}
					PutCell(r, c, v);
				}
		}

		void PutCell(int r, int c, object v)
		{
			if (v is DBNull || v is Missing) v = null;
			else if (v != null && !(v is string || v is DateTime || v is bool || v is decimal || v.GetType().IsPrimitive)) v = v.ToString();
			Sheet.X.SetValue(r, c, v);
			// Excel gives a date written into a General cell its date and time format.
			if (v is DateTime && Sheet.X.Cells[r, c].Style.Numberformat.NumFmtID == 0) Sheet.X.Cells[r, c].Style.Numberformat.Format = "m/d/yy h:mm";
		}

		// Excel colours are ints in BGR order (rgbRed = 255); the code also hands over System.Drawing colours.
		internal static Color ToColor(object value)
		{
			if (value is Color col) return col;
			int v = Convert.ToInt32(value, CultureInfo.InvariantCulture);
			return Color.FromArgb(v & 0xFF, (v >> 8) & 0xFF, (v >> 16) & 0xFF);
		}
	}

	public class Font
	{
		readonly ExcelRange range;
		readonly IExcelConditionalFormattingRule rule;
		internal Font(ExcelRange range, IExcelConditionalFormattingRule rule) { this.range = range; this.rule = rule; }

		public object Size { set => range.Style.Font.Size = Convert.ToSingle(value); }
		public object Bold { set => range.Style.Font.Bold = Convert.ToBoolean(value); }
		public object Color
		{
			set
			{
				if (rule != null) rule.Style.Font.Color.Color = Range.ToColor(value);
				else range.Style.Font.Color.SetColor(Range.ToColor(value));
			}
		}
	}

	public class Interior
	{
		readonly ExcelRange range;
		internal Interior(ExcelRange range) { this.range = range; }

		public object Color
		{
			set
			{
				range.Style.Fill.PatternType = ExcelFillStyle.Solid;
				range.Style.Fill.BackgroundColor.SetColor(Range.ToColor(value));
			}
		}
	}

	public class FormatConditions
	{
		readonly Range range;
		internal FormatConditions(Range range) { this.range = range; }

		// A cell-value condition "greater than Formula1".
		public dynamic Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null)
		{
			// Type, Operator and Formula2 are not read, so each call adds a greater-than rule,
			// whereas Excel builds the rule that the operator names.
			var rule = range.Sheet.X.ConditionalFormatting.AddGreaterThan(new ExcelAddress(range.X.Address));
			rule.Formula = Convert.ToString(Formula1, CultureInfo.InvariantCulture).TrimStart('=');
			return new FormatCondition(rule);
		}

		public dynamic this[object Index] => new FormatCondition(range.Sheet.X.ConditionalFormatting.Where(r => r.Address.Address == range.X.Address).ElementAt(Convert.ToInt32(Index) - 1));
	}

	public class FormatCondition
	{
		readonly IExcelConditionalFormattingRule rule;
		internal FormatCondition(IExcelConditionalFormattingRule rule) { this.rule = rule; }
		public Font Font => new Font(null, rule);
	}
}
