// Stand-in for Excel's COM interop (Microsoft.Office.Interop.Excel): the enumeration values the program uses, with Excel's numbers.
namespace Microsoft.Office.Interop.Excel
{
	public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
	public enum XlAxisType { xlCategory = 1, xlValue = 2 }
	public enum XlCellType { xlCellTypeLastCell = 11 }
	public enum XlChartType { xlColumnStacked = 52, xlXYScatter = -4169, xlXYScatterLinesNoMarkers = 75 }
	public enum XlDisplayBlanksAs { xlInterpolated = 3 }
	public enum XlFileFormat { xlWorkbookNormal = -4143 }
	public enum XlFormatConditionOperator { xlGreater = 5 }
	public enum XlFormatConditionType { xlCellValue = 1 }
	public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131 }
	public enum XlRangeValueDataType { xlRangeValueDefault = 10 }
	public enum XlRgbColor { rgbRed = 255 }
	public enum XlSaveAsAccessMode { xlNoChange = 1 }
	public enum XlSaveConflictResolution { xlLocalSessionChanges = 2 }
	public enum XlTickLabelPosition { xlTickLabelPositionNone = -4142 }
}
