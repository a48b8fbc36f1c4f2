// Stand-in for the COM library ADODB over SQLite: what Jet 4.0 did behind ADODB, done for SQLite
// (Mono.Data.Sqlite). Jet column types are kept in the SQLite declared type (LONG_INT, SHORT_INT, BYTE_INT,
// YESNO_INT, DBL_NUM, SGL_NUM, DATETIME_TEXT, MEMO_TEXT, TEXT(n); COUNTER = INTEGER PRIMARY KEY AUTOINCREMENT)
// so values read back with Jet's .NET types. Dates are stored as sortable text 'yyyy-MM-dd HH:mm:ss[.fff]'.
// Jet SQL is rewritten: #MM/dd/yyyy# literals, date strings compared with or written to date columns,
// True/False, "strings", ? parameters and the Jet DDL; DateDiff and a date-aware LIKE are SQLite functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ADODB
{
    internal enum Kind { Raw, Long, Short, Byte, Bool, Double, Single, Date, Text }

    internal static class Jet
    {
        internal const int ErrNoCurrent = unchecked((int)0x800A0BCD), ErrNotFound = unchecked((int)0x800A0CC1),
            ErrClosed = unchecked((int)0x800A0E78), ErrOpen = unchecked((int)0x800A0E79),
            ErrMismatch = unchecked((int)0x800A0D5D), ErrFail = unchecked((int)0x80004005);

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly DateTime OaZero = new DateTime(1899, 12, 30);
        static readonly string[] IsoFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };

        // Jet DDL type word -> SQLite declared type. The declared types keep the Jet type for reading back.
        static readonly Dictionary<string, string> JetTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Kind> Declared = new Dictionary<string, Kind>(StringComparer.OrdinalIgnoreCase)
        {
            { "INTEGER", Kind.Long }, { "LONG_INT", Kind.Long }, { "SHORT_INT", Kind.Short }, { "BYTE_INT", Kind.Byte },
            { "YESNO_INT", Kind.Bool }, { "DBL_NUM", Kind.Double }, { "SGL_NUM", Kind.Single },
            { "DATETIME_TEXT", Kind.Date }, { "MEMO_TEXT", Kind.Text }, { "TEXT", Kind.Text },
        };

        static Jet()
        {
            void Map(string decl, string words) { foreach (var w in words.Split(' ')) JetTypes[w] = decl; }
            Map("LONG_INT", "LONG INTEGER INT INTEGER4");
            Map("SHORT_INT", "SHORT SMALLINT INTEGER2");
            Map("BYTE_INT", "BYTE TINYINT INTEGER1");
            Map("YESNO_INT", "YESNO BIT LOGICAL LOGICAL1 BOOLEAN");
            Map("DBL_NUM", "DOUBLE FLOAT FLOAT8 NUMBER NUMERIC DECIMAL CURRENCY MONEY");
            Map("SGL_NUM", "SINGLE REAL FLOAT4 IEEESINGLE");
            Map("DATETIME_TEXT", "DATETIME DATE TIME TIMESTAMP");
            Map("MEMO_TEXT", "MEMO LONGTEXT LONGCHAR NOTE NTEXT");
            Map("TEXT", "TEXT VARCHAR CHAR CHARACTER STRING ALPHANUMERIC NVARCHAR NCHAR");
            SqliteFunction.RegisterFunction(typeof(DateDiffFunction));
            SqliteFunction.RegisterFunction(typeof(LikeFunction));
        }

        internal static COMException Err(int code, string message) => new COMException(message, code);
        internal static COMException Err(Exception e) => e as COMException ?? new COMException(e.Message, ErrFail);
        internal static COMException NoCurrent() => Err(ErrNoCurrent, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
        internal static COMException Closed() => Err(ErrClosed, "Operation is not allowed when the object is closed.");

        // "Provider=...;Data Source= C:\x\GSL_A.mdb" -> the file path (backslashes become '/' off Windows).
        internal static string DataSource(string connectionString)
        {
            foreach (var part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    string path = part.Substring(eq + 1).Trim().Trim('"', '\'');
                    return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
                }
            }
            throw Err(ErrFail, "No Data Source in the connection string.");
        }

        internal static SqliteConnection OpenFile(string path)
        {
            var b = new SqliteConnectionStringBuilder { DataSource = path, Version = 3, FailIfMissing = true };
            var db = new SqliteConnection(b.ToString());
            try
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    // Many single-row inserts without transactions: no fsync; the journal is removed after each statement.
                    cmd.CommandText = "PRAGMA journal_mode=DELETE; PRAGMA synchronous=OFF; PRAGMA busy_timeout=30000;";
                    cmd.ExecuteNonQuery();
                }
                return db;
            }
            catch (Exception e) { db.Dispose(); throw Err(e); }
        }

        internal static Kind KindOf(string declared)
        {
            string d = (declared ?? "").ToUpperInvariant();
            int p = d.IndexOf('(');
            d = (p >= 0 ? d.Substring(0, p) : d).Trim();
            if (Declared.TryGetValue(d, out var k)) return k;
            if (JetTypes.TryGetValue(d, out var m)) return Declared[m];
            return d.Contains("CHAR") || d.Contains("TEXT") || d.Contains("CLOB") ? Kind.Text : Kind.Raw;
        }

        // ---- values: .NET value -> stored SQLite value, stored value -> .NET value as ADODB gives it ----

        internal static object Store(Kind k, object v)
        {
            if (v == null || v is DBNull) return k == Kind.Bool ? (object)0L : DBNull.Value;
            if (v is Enum) v = Convert.ToInt64(v, Inv);
            switch (k)
            {
                case Kind.Long: case Kind.Short: case Kind.Byte:
                    if (v is bool b) return b ? -1L : 0L;
                    if (v is string s) return (long)Math.Round(ParseDouble(s), MidpointRounding.ToEven);
                    if (v is float || v is double || v is decimal) return (long)Math.Round(Convert.ToDouble(v, Inv), MidpointRounding.ToEven);
                    return Convert.ToInt64(v, Inv);
                case Kind.Bool:
                    if (v is bool bb) return bb ? -1L : 0L;
                    if (v is string sb) return bool.TryParse(sb.Trim(), out bb) ? (bb ? -1L : 0L) : (ParseDouble(sb) != 0 ? -1L : 0L);
                    return Convert.ToDouble(v, Inv) != 0 ? -1L : 0L;
                case Kind.Double: case Kind.Single:
                    double d = v is string sd ? ParseDouble(sd) : v is bool db ? (db ? -1 : 0) : Convert.ToDouble(v, Inv);
                    if (k == Kind.Single) d = (float)d;
                    return double.IsNaN(d) || double.IsInfinity(d) ? (object)d.ToString("R", Inv) : d;
                case Kind.Date:
                    if (TryDate(v, out var t)) return Iso(t);
                    throw Err(ErrMismatch, "Data type mismatch: '" + v + "' is not a date.");
                case Kind.Text:
                    // Text of any length is stored here, since SQLite does not enforce the size in
                    // TEXT(n); Jet rejects text longer than the field.
                    return v is string ? v : Convert.ToString(v, CultureInfo.CurrentCulture);
                default:
                    if (v is DateTime dt) return Iso(dt);
                    if (v is bool rb) return rb ? -1L : 0L;
                    if (v is double rd && (double.IsNaN(rd) || double.IsInfinity(rd))) return rd.ToString("R", Inv);
                    if (v is uint || v is ulong || v is ushort || v is sbyte) return Convert.ToInt64(v, Inv);
                    return v;
            }
        }

        internal static object Load(Kind k, object v)
        {
            if (v == null || v is DBNull) return k == Kind.Bool ? (object)false : DBNull.Value;
            switch (k)
            {
                // Integers are stored without a range check, so a value outside the column type
                // wraps when read back: 300 in a BYTE_INT column reads as 44. Jet refuses such a
                // value.
                case Kind.Long: return unchecked((int)ToLong(v));
                case Kind.Short: return unchecked((short)ToLong(v));
                case Kind.Byte: return unchecked((byte)ToLong(v));
                case Kind.Bool: return v is bool b ? b : ToLong(v) != 0;
                case Kind.Double: return ToDouble(v);
                case Kind.Single: return (float)ToDouble(v);
                case Kind.Date: return TryDate(v, out var t) ? (object)t : v;
                case Kind.Text: return v as string ?? Convert.ToString(v, Inv);
                default: return v is long l && l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : v;
            }
        }

        static long ToLong(object v) => v is string s ? (long)ParseDouble(s) : v is double d ? (long)Math.Round(d) : Convert.ToInt64(v, Inv);

        static double ToDouble(object v) =>
            v is string s ? (double.TryParse(s, NumberStyles.Float, Inv, out var d) ? d : ParseDouble(s)) : Convert.ToDouble(v, Inv);

        static double ParseDouble(string s)
        {
            foreach (var c in new[] { CultureInfo.CurrentCulture, CultureInfo.InstalledUICulture, Inv })
                if (double.TryParse(s, NumberStyles.Float, c, out var d)) return d;
            throw Err(ErrMismatch, "Data type mismatch: '" + s + "' is not a number.");
        }

        // Jet keeps milliseconds; a value without a date (ticks below one day) is a time on 1899-12-30.
        internal static string Iso(DateTime d)
        {
            long ticks = d.Ticks < TimeSpan.TicksPerDay ? OaZero.Ticks + d.Ticks : d.Ticks;
            d = new DateTime(Math.Min((ticks + 5000) / 10000, DateTime.MaxValue.Ticks / 10000) * 10000);
            return d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", Inv);
        }

        internal static bool TryDate(object v, out DateTime d)
        {
            d = default;
            switch (v)
            {
                case DateTime t: d = t; return true;
                case TimeSpan ts: d = OaZero + ts; return true;
                case double x: d = DateTime.FromOADate(x); return true;
                case string s: return TryDate(s, out d);
                default: return false;
            }
        }

        // Date text: the stored form, a time of day alone, then the current, the system and the invariant culture.
        static bool TryDate(string s, out DateTime d)
        {
            s = s.Trim();
            if ((s.Length == 19 || s.Length == 23) && s[4] == '-' && s[10] == ' ' && s[13] == ':')
            {
                int N(int at, int len) { int v = 0; for (int i = at; i < at + len; i++) v = v * 10 + s[i] - '0'; return v; }
                try { d = new DateTime(N(0, 4), N(5, 2), N(8, 2), N(11, 2), N(14, 2), N(17, 2), s.Length == 23 ? N(20, 3) : 0); return true; }
                catch (ArgumentOutOfRangeException) { }
            }
            if (DateTime.TryParseExact(s, IsoFormats, Inv, DateTimeStyles.None, out d)) return true;
            if (s.IndexOf(':') > 0 && s.IndexOfAny(new[] { '.', '/', '-' }) < 0 && TimeSpan.TryParse(s, Inv, out var ts)
                && ts.Ticks >= 0 && ts.Ticks < TimeSpan.TicksPerDay)
            {
                d = OaZero + ts;
                return true;
            }
            foreach (var c in new[] { CultureInfo.CurrentCulture, CultureInfo.InstalledUICulture, Inv })
                if (DateTime.TryParse(s, c, DateTimeStyles.AllowWhiteSpaces, out d)) return true;
            return false;
        }

        // ---- SQL: Jet dialect -> SQLite ----

        enum TK { Word, Ident, Str, Num, Param, Op, Space, Other }

        sealed class Tok
        {
            public TK K; public string S; public bool Date;
            public Tok(TK k, string s) { K = k; S = s; }
            public string Up => K == TK.Word || K == TK.Ident ? S.ToUpperInvariant() : null;
            public override string ToString() => K == TK.Str ? "'" + S.Replace("'", "''") + "'" : K == TK.Ident ? "[" + S + "]" : S;
        }

        static List<Tok> Lex(string s)
        {
            var l = new List<Tok>();
            for (int i = 0, n = s.Length, j; i < n; i = j)
            {
                char c = s[i];
                j = i + 1;
                int e;
                if (c == '\'' || c == '"')
                {
                    var sb = new StringBuilder();
                    for (; j < n; sb.Append(s[j++]))
                        if (s[j] == c && (j + 1 >= n || s[j + 1] != c)) break;
                        else if (s[j] == c) j++;
                    l.Add(new Tok(TK.Str, sb.ToString()));
                    j++;
                }
                else if (c == '#' && (e = s.IndexOf('#', j)) > 0
                    && DateTime.TryParse(s.Substring(j, e - j), Inv, DateTimeStyles.AllowWhiteSpaces, out var d))
                {
                    l.Add(new Tok(TK.Str, Iso(d)) { Date = true });
                    j = e + 1;
                }
                else if (c == '[')
                {
                    e = s.IndexOf(']', j);
                    if (e < 0) e = n;
                    l.Add(new Tok(TK.Ident, s.Substring(j, e - j)));
                    j = e + 1;
                }
                else if (c == '?') l.Add(new Tok(TK.Param, "?"));
                else if (char.IsLetter(c) || c == '_')
                {
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
                    l.Add(new Tok(TK.Word, s.Substring(i, j - i)));
                }
                else if (char.IsDigit(c))
                {
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '.')) j++;
                    l.Add(new Tok(TK.Num, s.Substring(i, j - i)));
                }
                else if (char.IsWhiteSpace(c))
                {
                    while (j < n && char.IsWhiteSpace(s[j])) j++;
                    l.Add(new Tok(TK.Space, " "));
                }
                else if ("<>=!".IndexOf(c) >= 0)
                {
                    while (j < n && "<>=".IndexOf(s[j]) >= 0) j++;
                    l.Add(new Tok(TK.Op, s.Substring(i, j - i)));
                }
                else l.Add(new Tok(TK.Other, c.ToString()));
            }
            return l;
        }

        static string Join(IEnumerable<Tok> t) => string.Concat(t.Select(x => x.ToString())).Trim();
        static string JoinSp(IEnumerable<Tok> t) => string.Join(" ", t.Select(x => x.ToString()));

        internal sealed class Statement
        {
            public string Sql, Table;
            public bool Ddl, Select, Keyed, WholeTable;
            public List<Kind> Params = new List<Kind>();
        }

        // Rewrites one Jet statement. For "SELECT * FROM T [WHERE ...] [ORDER BY ...]" the rowid comes first as __rid.
        internal static Statement Translate(string sql, ConnectionClass cn)
        {
            var st = new Statement();
            var t = Lex(sql.Trim().TrimEnd(';'));
            foreach (var x in t)
                if (x.K == TK.Word && (x.Up == "TRUE" || x.Up == "FALSE")) x.S = x.Up == "TRUE" ? "-1" : "0";
            var g = t.Where(x => x.K != TK.Space).ToList();
            string W(int i) => i < g.Count ? g[i].Up : null;
            string verb = W(0);
            if (verb == "CREATE" || verb == "ALTER" || (verb == "DROP" && W(1) == "INDEX"))
            {
                st.Ddl = true;
                st.Sql = Ddl(g) ?? Join(t);
                return st;
            }
            st.Ddl = verb == "DROP";
            st.Select = verb == "SELECT";
            if (verb == "DELETE" && g.Count > 1 && g[1].S == "*") { t.Remove(g[1]); g.RemoveAt(1); }
            int ti = verb == "UPDATE" ? 1 : g.FindIndex(x => x.Up == "FROM" || x.Up == "INTO") + 1;
            if (ti > 0 && ti < g.Count && (g[ti].K == TK.Word || g[ti].K == TK.Ident)) st.Table = g[ti].S;
            var kinds = st.Table != null ? cn.Columns(st.Table) : null;
            if (st.Select && g.Count > 3 && g[1].S == "*" && g[2].Up == "FROM" && st.Table != null && kinds != null
                && (g.Count == 4 || W(4) == "WHERE" || W(4) == "ORDER"))
            {
                g[1].S = "rowid AS __rid, *";
                st.Keyed = true;
                st.WholeTable = g.Count == 4;
            }
            // INSERT INTO T (a, b) VALUES (x, y): the value at position i belongs to column i.
            List<string> insertCols = null;
            int valuesAt = verb == "INSERT" ? g.FindIndex(x => x.Up == "VALUES") : -1;
            if (valuesAt > 0 && ti + 1 < valuesAt && g[ti + 1].S == "(")
                insertCols = g.Skip(ti + 2).Take(valuesAt - ti - 3).Where(x => x.K == TK.Word || x.K == TK.Ident).Select(x => x.S).ToList();
            int depth = 0, valueIndex = 0;
            for (int i = 0; i < g.Count; i++)
            {
                var x = g[i];
                if (i == valuesAt) valueIndex = 0;
                if (x.S == "(") depth++;
                else if (x.S == ")") depth--;
                else if (x.S == "," && depth == 1) valueIndex++;
                if (x.K != TK.Str && x.K != TK.Param) continue;
                Kind k = Kind.Raw;
                if (insertCols != null && i > valuesAt && depth == 1)
                {
                    if (valueIndex < insertCols.Count && kinds != null) kinds.TryGetValue(insertCols[valueIndex], out k);
                }
                else if (i >= 2 && g[i - 1].K == TK.Op && g[i - 1].S != "!=" && kinds != null && (g[i - 2].K == TK.Word || g[i - 2].K == TK.Ident))
                    kinds.TryGetValue(g[i - 2].S, out k);
                if (x.K == TK.Param)
                {
                    x.S = "@p" + st.Params.Count;
                    st.Params.Add(k);
                }
                else if (k == Kind.Date && !x.Date && TryDate(x.S, out var d))
                {
                    x.S = Iso(d);
                    x.Date = true;
                }
            }
            st.Sql = Join(t);
            return st;
        }

        // Jet DDL: CREATE TABLE, ALTER TABLE ADD/DROP [COLUMN], CREATE [UNIQUE] INDEX ... [WITH ...], DROP INDEX i ON t.
        static string Ddl(List<Tok> g)
        {
            string W(int i) => i < g.Count ? g[i].Up : null;
            if (W(1) == "TABLE" && W(0) == "CREATE")
            {
                int open = g.FindIndex(x => x.S == "("), close = g.FindLastIndex(x => x.S == ")");
                if (open < 0 || close < open) return null;
                var defs = Split(g.GetRange(open + 1, close - open - 1));
                string counter = defs.Where(d => d.Count > 1 && Counters.Contains(d[1].Up)).Select(d => d[0].S).FirstOrDefault();
                var cols = defs.Select(d => Column(d, counter)).Where(x => x != null);
                return "CREATE TABLE " + g[2] + " (" + string.Join(", ", cols) + ")";
            }
            if (W(0) == "ALTER" && W(1) == "TABLE" && (W(3) == "ADD" || W(3) == "DROP"))
            {
                int at = W(4) == "COLUMN" ? 5 : 4;
                var defs = Split(g.GetRange(at, g.Count - at)).Select(d => W(3) == "ADD" ? Column(d, null) : JoinSp(d.Where(x => x.Up != "COLUMN")));
                return string.Join(";", defs.Select(d => "ALTER TABLE " + g[2] + " " + W(3) + " COLUMN " + d));
            }
            int on = g.FindIndex(x => x.Up == "ON");
            if (on < 0 || on + 1 >= g.Count) return null;
            string name = "[" + g[on + 1].S + "_" + g[on - 1].S + "]";
            if (W(0) == "DROP") return "DROP INDEX IF EXISTS " + name;
            int with = g.FindIndex(x => x.Up == "WITH");
            bool unique = W(1) == "UNIQUE" || (with > 0 && g.Skip(with).Any(x => x.Up == "PRIMARY"));
            return "CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + name + " ON " + string.Join(" ", g.Skip(on + 1).Take((with > 0 ? with : g.Count) - on - 1));
        }

        static readonly string[] Counters = { "COUNTER", "AUTOINCREMENT", "IDENTITY" };

        static List<List<Tok>> Split(List<Tok> t)
        {
            var r = new List<List<Tok>> { new List<Tok>() };
            int depth = 0;
            foreach (var x in t)
            {
                if (x.S == "(") depth++;
                if (x.S == ")") depth--;
                if (x.S == "," && depth == 0) r.Add(new List<Tok>());
                else r[r.Count - 1].Add(x);
            }
            return r.Where(d => d.Count > 0).ToList();
        }

        static string Column(List<Tok> d, string counter)
        {
            string first = d[0].Up;
            if (first == "CONSTRAINT" || first == "PRIMARY" || first == "UNIQUE" || first == "FOREIGN" || first == "CHECK")
            {
                // The COUNTER column is the rowid key already; a table key on it alone is dropped.
                var inParens = d.SkipWhile(x => x.S != "(").Where(x => x.K == TK.Word || x.K == TK.Ident).ToList();
                bool pk = d.Any(x => x.Up == "PRIMARY");
                return pk && counter != null && inParens.Count == 1 && inParens[0].S.Equals(counter, StringComparison.OrdinalIgnoreCase) ? null : JoinSp(d);
            }
            if (d.Count < 2) return JoinSp(d);
            string type = d[1].Up;
            int restAt = 2;
            string size = "";
            if (d.Count > 2 && d[2].S == "(")
            {
                restAt = d.FindIndex(x => x.S == ")") + 1;
                size = Join(d.GetRange(2, restAt - 2));
            }
            string rest = (" " + JoinSp(d.Skip(restAt))).TrimEnd();
            rest = Regex.Replace(rest, @"\bWITH\s+COMP(RESSION)?\b", "", RegexOptions.IgnoreCase);
            if (Counters.Contains(type))
                return d[0] + " INTEGER PRIMARY KEY AUTOINCREMENT" + Regex.Replace(rest, @"(\bCONSTRAINT\s+\S+\s+)?\bPRIMARY\s+KEY\b", "", RegexOptions.IgnoreCase).TrimEnd();
            string decl = JetTypes.TryGetValue(type, out var m) ? m : d[1].S;
            Kind k = KindOf(decl);
            if (k != Kind.Text) size = "";
            if (k == Kind.Text && rest.IndexOf("COLLATE", StringComparison.OrdinalIgnoreCase) < 0) rest += " COLLATE NOCASE";
            if (k == Kind.Bool && rest.IndexOf("DEFAULT", StringComparison.OrdinalIgnoreCase) < 0) rest += " DEFAULT 0";
            return (d[0] + " " + decl + size + rest).TrimEnd();
        }

        // ---- SQLite functions ----

        // DateDiff(interval, a, b): b - a counted in whole interval boundaries, as Jet does.
        [SqliteFunction(Name = "DateDiff", Arguments = 3, FuncType = FunctionType.Scalar)]
        internal sealed class DateDiffFunction : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (!TryDate(a[1], out var x) || !TryDate(a[2], out var y)) return null;
                switch (Convert.ToString(a[0], Inv).ToLowerInvariant())
                {
                    case "s": return y.Ticks / TimeSpan.TicksPerSecond - x.Ticks / TimeSpan.TicksPerSecond;
                    case "n": return y.Ticks / TimeSpan.TicksPerMinute - x.Ticks / TimeSpan.TicksPerMinute;
                    case "h": return y.Ticks / TimeSpan.TicksPerHour - x.Ticks / TimeSpan.TicksPerHour;
                    case "d": case "y": return (long)(y.Date - x.Date).TotalDays;
                    // Both intervals count whole seven-day spans here. In VBA, "ww" counts the
                    // Sundays between the two dates instead, so it can differ by one.
                    case "ww": case "w": return (long)(y.Date - x.Date).TotalDays / 7;
                    case "m": return (long)(y.Year * 12 + y.Month - x.Year * 12 - x.Month);
                    case "q": return (long)(y.Year * 4 + (y.Month - 1) / 3 - x.Year * 4 - (x.Month - 1) / 3);
                    case "yyyy": return (long)(y.Year - x.Year);
                    default: throw new ArgumentException("DateDiff interval " + a[0]);
                }
            }
        }

        // value LIKE pattern. A stored date matches a date pattern without wildcards to the second (Jet compared
        // the date's text); otherwise the date's text in the current culture is matched. % and _ are wildcards.
        [SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
        internal sealed class LikeFunction : SqliteFunction
        {
            string lastPattern;
            Regex lastRegex;

            public override object Invoke(object[] a)
            {
                if (a[0] == null || a[0] is DBNull || a[1] == null || a[1] is DBNull) return null;
                string pattern = Convert.ToString(a[0], Inv), value = Convert.ToString(a[1], Inv);
                if (Regex.IsMatch(value, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$") && TryDate(value, out var v))
                {
                    if (pattern.IndexOfAny(new[] { '%', '_' }) < 0 && TryDate(pattern, out var p))
                        return v.Ticks / TimeSpan.TicksPerSecond == p.Ticks / TimeSpan.TicksPerSecond ? 1L : 0L;
                    value = v.ToString(CultureInfo.CurrentCulture);
                }
                if (pattern != lastPattern)
                {
                    // Only % and _ become wildcards; a bracketed character list such as [a-c] is
                    // escaped and matched literally, while Jet's LIKE treats it as a set of
                    // characters.
                    lastRegex = new Regex("^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$",
                        RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    lastPattern = pattern;
                }
                return lastRegex.IsMatch(value) ? 1L : 0L;
            }
        }
    }
}
