using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// Gives PDFsharp the fonts of this machine (Debian's fonts-liberation2 and fonts-dejavu-core): Times New Roman, Arial
	/// and Courier New become their metric twins Liberation Serif, Sans and Mono, every other family DejaVu Sans.
	/// </summary>
	public class FontResolver : IFontResolver
	{
		private const string Schriftordner = "/usr/share/fonts/truetype/";

		private static readonly Dictionary<string, string> Familien = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Times New Roman", "liberation2/LiberationSerif" }, { "Arial", "liberation2/LiberationSans" }, { "Courier New", "liberation2/LiberationMono" }
		};

		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			if (Familien.TryGetValue(familyName, out string datei))
			{
				return new FontResolverInfo(datei + "-" + (bold ? "Bold" : "") + (italic ? "Italic" : "") + (bold || italic ? "" : "Regular"));
			}
			return new FontResolverInfo("dejavu/DejaVuSans" + (bold || italic ? "-" : "") + (bold ? "Bold" : "") + (italic ? "Oblique" : ""));
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(Schriftordner + faceName + ".ttf");
		}
	}
}
