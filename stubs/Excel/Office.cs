// Stand-in for Microsoft.Office.Core (Office's shared COM types): the members the program calls on Excel charts and pictures.
using Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Core
{
	public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1 }

	public class FillFormat
	{
		readonly Series series;
		internal FillFormat(Series series) { this.series = series; }
		public ColorFormat ForeColor => new ColorFormat(series);
		public float Transparency { set => series.Transparency = value; }
	}

	public class ColorFormat
	{
		readonly Series series;
		internal ColorFormat(Series series) { this.series = series; }
		// BGR order, as Excel's colour ints.
		public int RGB { set => series.Rgb = value; }
	}
}
