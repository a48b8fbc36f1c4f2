// Stand-in data: the values file that tells a receiver stand-in (stubs/TTR) which modules it hears and
// what they send. Plain text, one module reception per line, '#' starts a comment:
//
//   [<yyyy-MM-dd> <HH:mm:ss>] <serial> <value> <value> ... [<key>=<value> ...]
//
// serial: as the program writes it in a receiver's daily log: the type digit, '.', the running
// number in five digits (0.00042 = temperature module 42, 5.01234 = sensor/actor module 1234).
// values: whole numbers (decimal, or hexadecimal with 0x). A line with a leading UTC time is one
// reception in the past; a line without is heard again at every reception round. key=value pairs are
// the module's settings the receiver knows (what they mean is up to the stand-in that reads them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Stubs
{
    public class Wertezeile
    {
        /// <summary>UTC time of a past reception; null for a module heard again and again.</summary>
        public DateTime? Zeit;
        /// <summary>The serial as written (e.g. "0.00042").</summary>
        public string Seriennummer;
        /// <summary>The serial as the program keeps it: type in the top 4 bits, running number below.</summary>
        public uint Serial;
        public int[] Werte;
        public Dictionary<string, string> Angaben = new Dictionary<string, string>();

        public int Typ => (int)(Serial >> 28);

        public int Wert(int i) => i < Werte.Length ? Werte[i] : 0;

        /// <summary>One reception at time t (UTC) as a line of the day's log in the folder (LOG/cs&lt;yyMMdd&gt;.csv); a past reception once.</summary>
        public void Protokollieren(string ordner, DateTime t)
        {
            string log = Path.Combine(ordner, "LOG", "cs" + t.ToString("yyMMdd", CultureInfo.InvariantCulture) + ".csv");
            string zeile = t.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "," + Seriennummer + "," + string.Join(",", Werte) + "\r\n";
            if (Zeit == null || !File.Exists(log) || !File.ReadAllText(log).Contains(zeile))
                File.AppendAllText(log, zeile);
        }

        public int Angabe(string schluessel, int sonst = 0) => Angaben.TryGetValue(schluessel, out string s) ? Zahl(s) : sonst;

        internal static int Zahl(string s)
            => s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(s.Substring(2), 16) : int.Parse(s, CultureInfo.InvariantCulture);
    }

    public static class Wertedatei
    {
        public static List<Wertezeile> Lesen(string pfad)
        {
            var zeilen = new List<Wertezeile>();
            int nr = 0;
            foreach (string roh in File.ReadAllLines(pfad))
            {
                nr++;
                string text = roh.Split('#')[0].Trim();
                if (text == "") continue;
                try
                {
                    var teile = new Queue<string>(text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                    var z = new Wertezeile();
                    if (teile.Peek().Contains("-"))
                        z.Zeit = DateTime.SpecifyKind(DateTime.ParseExact(teile.Dequeue() + " " + teile.Dequeue(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), DateTimeKind.Utc);
                    z.Seriennummer = teile.Dequeue();
                    if (z.Seriennummer.Length != 7 || z.Seriennummer[1] != '.') throw new FormatException("serial " + z.Seriennummer);
                    z.Serial = uint.Parse(z.Seriennummer.Substring(0, 1)) * 0x10000000 + uint.Parse(z.Seriennummer.Substring(2));
                    var werte = new List<int>();
                    foreach (string t in teile)
                    {
                        int gleich = t.IndexOf('=');
                        if (gleich > 0) z.Angaben[t.Substring(0, gleich)] = t.Substring(gleich + 1);
                        else werte.Add(Wertezeile.Zahl(t));
                    }
                    z.Werte = werte.ToArray();
                    zeilen.Add(z);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException)
                {
                    throw new FormatException(pfad + ":" + nr + ": " + ex.Message);
                }
            }
            return zeilen;
        }
    }
}
