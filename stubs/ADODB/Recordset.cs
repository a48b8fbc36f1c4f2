// Stand-in for the COM library ADODB (ActiveX Data Objects): Recordset, Fields and Field over SQLite.
// A static cursor: the rows are read into memory on Open (a whole table on first use), so RecordCount is exact and the
// rows stay readable after the connection closes. AddNew, Update, Delete and a set Field.Value write the row at once
// (by its SQLite rowid). Clone shares the rows; Filter and Find take "Field op value [AND|OR ...]".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ADODB
{
    internal sealed class Row
    {
        internal long Id;
        internal object[] V;
        internal bool Deleted;
    }

    // The rows of one Open, shared by a recordset and its clones.
    internal sealed class RowSet
    {
        internal ConnectionClass Conn;
        internal Jet.Statement St;
        internal string[] Names;
        internal Kind[] Kinds;
        internal Dictionary<string, int> Index;
        internal List<Row> Rows;
        internal int Deleted, Version;
    }

    public class Recordset
    {
        RowSet data;
        List<Row> view;
        int pos;
        Row added;
        object filter = "";
        int countVersion = -1, count;
        readonly Fields fields;

        public Recordset() { fields = new Fields(this); }

        public object ActiveConnection => data?.Conn;

        public int State => data != null ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed;

        public Fields Fields { get { Check(); return fields; } }

        /// <summary>
        /// CursorType and LockType are ignored: the cursor is always static, RecordCount is always
        /// exact, and a keyed recordset can always be written. ADODB defaults to a forward-only,
        /// read-only cursor, whose RecordCount is -1.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified,
            LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1) => Open(Source, ActiveConnection, null);

        // A query with '?' parameters (Command.Execute) gets their values in args.
        internal void Open(object Source, object ActiveConnection, object[] args)
        {
            if (data != null) throw Jet.Err(Jet.ErrOpen, "Operation is not allowed when the object is open.");
            var cn = ActiveConnection as ConnectionClass;
            if (cn == null || cn.Db == null)
                throw Jet.Err(Jet.ErrClosed, "The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            string sql = Convert.ToString(Source).Trim();
            if (!sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase)) sql = "SELECT * FROM " + sql;
            var s = new RowSet { Conn = cn, St = Jet.Translate(sql, cn) };
            lock (cn.Sync)
            {
                // A whole table (often opened only to AddNew into) is read on first use; LIMIT 0 checks the source now.
                Read(s, s.St.WholeTable ? s.St.Sql + " LIMIT 0" : s.St.Sql,
                    s.St.Params.Select((k, i) => Jet.Store(k, args != null && i < args.Length ? args[i] : null)).ToArray());
                if (s.St.WholeTable) { s.Rows = null; cn.Lazy.Add(this); }
            }
            data = s;
            view = s.Rows;
            filter = "";
            added = null;
            countVersion = -1;
            pos = s.Rows == null ? 0 : Next(-1);
        }

        public void Close()
        {
            Check();
            lock (data.Conn.Sync) data.Conn.Lazy.Remove(this);
            data = null;
            view = null;
            added = null;
        }

        // Reads rows of a query into s (and sets the column names and types the first time).
        static List<Row> Read(RowSet s, string sql, object[] args)
        {
            var rows = new List<Row>();
            try
            {
                using (var cmd = s.Conn.Command(sql, args ?? new object[0]))
                using (var r = cmd.ExecuteReader())
                {
                    int first = s.St.Keyed ? 1 : 0, n = r.FieldCount - first;
                    if (s.Names == null)
                    {
                        s.Names = new string[n];
                        s.Kinds = new Kind[n];
                        s.Index = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < n; i++)
                        {
                            s.Names[i] = r.GetName(i + first);
                            s.Kinds[i] = Jet.KindOf(r.GetDataTypeName(i + first));
                            if (!s.Index.ContainsKey(s.Names[i])) s.Index[s.Names[i]] = i;
                        }
                    }
                    while (r.Read())
                    {
                        var row = new Row { V = new object[n], Id = first == 1 ? r.GetInt64(0) : 0 };
                        for (int i = 0; i < n; i++) row.V[i] = Jet.Load(s.Kinds[i], r.GetValue(i + first));
                        rows.Add(row);
                    }
                }
            }
            catch (Exception e) { throw Jet.Err(e); }
            return s.Rows = rows;
        }

        internal void Load()
        {
            if (data == null || data.Rows != null) return;
            var conn = data.Conn;
            lock (conn.Sync)
            {
                conn.Lazy.Remove(this);
                Read(data, data.St.Sql, null);
            }
            view = data.Rows;
            pos = Next(-1);
            if (added != null)
            {
                int i = view.FindIndex(r => r.Id == added.Id);
                if (i >= 0) { view[i] = added; pos = i; }
                added = null;
            }
        }

        void Check()
        {
            if (data == null) throw Jet.Closed();
        }

        List<Row> View
        {
            get
            {
                Check();
                Load();
                return view;
            }
        }

        int Next(int i)
        {
            do i++; while (i < view.Count && view[i].Deleted);
            return i;
        }

        int Prev(int i)
        {
            do i--; while (i >= 0 && view[i].Deleted);
            return i;
        }

        Row Current
        {
            get
            {
                Check();
                if (added != null) return added;
                var v = View;
                if (pos < 0 || pos >= v.Count || v[pos].Deleted) throw Jet.NoCurrent();
                return v[pos];
            }
        }

        public int RecordCount
        {
            get
            {
                var v = View;
                if (countVersion != data.Version)
                {
                    count = data.Deleted == 0 ? v.Count : v.Count(r => !r.Deleted);
                    countVersion = data.Version;
                }
                return count;
            }
        }

        public bool EOF => pos >= View.Count || RecordCount == 0;

        public bool BOF => pos < 0 || View.Count == 0 || RecordCount == 0;

        public void MoveFirst() { if (RecordCount == 0) throw Jet.NoCurrent(); pos = Next(-1); }

        public void MoveLast() { if (RecordCount == 0) throw Jet.NoCurrent(); pos = Prev(view.Count); }

        public void MoveNext() { if (EOF) throw Jet.NoCurrent(); pos = Next(pos); }

        public void MovePrevious() { if (BOF) throw Jet.NoCurrent(); pos = Prev(pos); }

        public PositionEnum AbsolutePosition
        {
            get
            {
                var v = View;
                if (RecordCount == 0) return PositionEnum.adPosUnknown;
                if (pos < 0) return PositionEnum.adPosBOF;
                if (pos >= v.Count) return PositionEnum.adPosEOF;
                return (PositionEnum)(data.Deleted == 0 ? pos + 1 : v.Take(pos + 1).Count(r => !r.Deleted));
            }
            set
            {
                int n = (int)value;
                if (n < 1 || n > RecordCount) throw Jet.Err(Jet.ErrNoCurrent, "AbsolutePosition " + n + " is out of range.");
                for (pos = Next(-1); --n > 0;) pos = Next(pos);
            }
        }

        public object Filter
        {
            get => filter;
            set
            {
                Check();
                Load();
                // Any value that is not a string, such as an array of bookmarks, shows all rows
                // here. ADODB instead filters to those bookmarks or to that FilterGroupEnum group.
                string f = value as string ?? "";
                filter = value is string ? f : value;
                if (f.Trim() == "") view = data.Rows;
                else
                {
                    var match = Criteria(f);
                    view = data.Rows.Where(r => !r.Deleted && match(r)).ToList();
                }
                countVersion = -1;
                pos = Next(-1);
            }
        }

        public void Find(string Criteria, int SkipRecords = 0, SearchDirectionEnum SearchDirection = SearchDirectionEnum.adSearchForward, object Start = null)
        {
            var v = View;
            // SearchDirection and Start are ignored, so the search always runs forward from the
            // current row. AND and OR are accepted here, while ADODB's Find allows a single
            // criterion only.
            var match = this.Criteria(Criteria);
            int i = Math.Max(pos, 0) + SkipRecords;
            while (i < v.Count && (v[i].Deleted || !match(v[i]))) i++;
            pos = i;
        }

        public Recordset Clone(LockTypeEnum LockType = LockTypeEnum.adLockUnspecified)
        {
            // LockType is ignored and the clone can always be written; in ADODB a clone opened
            // with adLockReadOnly cannot be.
            Check();
            Load();
            var c = new RecordsetClass();
            c.data = data;
            c.view = data.Rows;
            c.pos = c.Next(-1);
            return c;
        }

        public void AddNew(object FieldList, object Values)
        {
            Check();
            var (names, values) = Pairs(FieldList, Values);
            var t = data.St;
            if (!t.Keyed) throw Jet.Err(Jet.ErrFail, "The recordset cannot be updated.");
            var kinds = data.Conn.Columns(t.Table);
            var cols = names.Select(n => kinds != null && kinds.ContainsKey(n) ? n : throw NotFound(n)).ToArray();
            var row = new Row();
            lock (data.Conn.Sync)
            {
                string sql = "INSERT INTO [" + t.Table + "] (" + string.Join(", ", cols.Select(c => "[" + c + "]")) + ") VALUES ("
                    + string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")";
                try
                {
                    using (var cmd = data.Conn.Command(sql, cols.Select((c, i) => Jet.Store(kinds[c], values[i])).ToArray()))
                        cmd.ExecuteNonQuery();
                }
                catch (Exception e) { throw Jet.Err(e); }
                var saved = data.Rows;
                var read = Read(data, "SELECT rowid AS __rid, * FROM [" + t.Table + "] WHERE rowid = last_insert_rowid()", null);
                data.Rows = saved;
                if (read.Count == 1) row = read[0];
            }
            data.Version++;
            if (data.Rows == null) { added = row; return; }
            data.Rows.Add(row);
            if (view != data.Rows) view.Add(row);
            pos = view.Count - 1;
        }

        public void Update(object Fields, object Values)
        {
            var (names, values) = Pairs(Fields, Values);
            Write(Current, names.Select(Column).ToArray(), values);
        }

        public void Delete(AffectEnum AffectRecords = AffectEnum.adAffectCurrent)
        {
            // AffectRecords is ignored and only the current row is deleted; in ADODB,
            // adAffectGroup deletes every row that passes the current Filter.
            var row = Current;
            if (!data.St.Keyed) throw Jet.Err(Jet.ErrFail, "The recordset cannot be updated.");
            lock (data.Conn.Sync)
            {
                try { using (var cmd = data.Conn.Command("DELETE FROM [" + data.St.Table + "] WHERE rowid = @p0", row.Id)) cmd.ExecuteNonQuery(); }
                catch (Exception e) { throw Jet.Err(e); }
            }
            row.Deleted = true;
            data.Deleted++;
            data.Version++;
            if (added == row) added = null;
        }

        internal int Column(string name)
        {
            Check();
            return data.Index.TryGetValue(name, out int i) ? i : throw NotFound(name);
        }

        internal object Get(int column) => Current.V[column];

        internal void Set(int column, object value) => Write(Current, new[] { column }, new[] { value });

        // Writes columns of a row to the table at once (only in memory when the connection is closed).
        void Write(Row row, int[] cols, object[] values)
        {
            var stored = cols.Select((c, i) => Jet.Store(data.Kinds[c], values[i])).ToArray();
            // With the connection closed, the change is kept only in memory. In ADODB, closing a
            // connection closes the recordsets open on it.
            if (data.Conn.Db != null)
            {
                if (!data.St.Keyed) throw Jet.Err(Jet.ErrFail, "The recordset cannot be updated.");
                string sql = "UPDATE [" + data.St.Table + "] SET " + string.Join(", ", cols.Select((c, i) => "[" + data.Names[c] + "] = @p" + i))
                    + " WHERE rowid = @p" + cols.Length;
                lock (data.Conn.Sync)
                {
                    try { using (var cmd = data.Conn.Command(sql, stored.Concat(new object[] { row.Id }).ToArray())) cmd.ExecuteNonQuery(); }
                    catch (Exception e) { throw Jet.Err(e); }
                }
            }
            for (int i = 0; i < cols.Length; i++) row.V[cols[i]] = Jet.Load(data.Kinds[cols[i]], stored[i]);
        }

        internal static Exception NotFound(string name) =>
            Jet.Err(Jet.ErrNotFound, "Item cannot be found in the collection corresponding to the requested name or ordinal. (" + name + ")");

        static (string[], object[]) Pairs(object fields, object values)
        {
            if (fields is Array f && values is Array v)
                return (f.Cast<object>().Select(x => Convert.ToString(x)).ToArray(), v.Cast<object>().ToArray());
            return (new[] { Convert.ToString(fields) }, new[] { values });
        }

        // "Field op value [AND|OR ...]" with =, <>, <, >, <=, >=, LIKE and values 'text', #date# or numbers.
        Func<Row, bool> Criteria(string text)
        {
            var ors = Regex.Split(text, @"\s+OR\s+", RegexOptions.IgnoreCase).Select(o => Regex.Split(o, @"\s+AND\s+", RegexOptions.IgnoreCase)
                .Select(Term).ToArray()).ToArray();
            return r => ors.Any(and => and.All(term => term(r)));
        }

        Func<Row, bool> Term(string text)
        {
            var m = Regex.Match(text.Trim().Trim('(', ')'), @"^\[?([^\]<>=\s]+)\]?\s*(<=|>=|<>|=|<|>|LIKE\b)\s*(.*)$", RegexOptions.IgnoreCase);
            if (!m.Success) throw Jet.Err(Jet.ErrFail, "Criteria not supported: " + text);
            int col = Column(m.Groups[1].Value);
            string op = m.Groups[2].Value.ToUpperInvariant(), lit = m.Groups[3].Value.Trim();
            object value = lit.StartsWith("'") ? lit.Trim('\'').Replace("''", "'") : lit.StartsWith("#") ? (object)DateTime.Parse(lit.Trim('#'), CultureInfo.InvariantCulture)
                : double.TryParse(lit, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : (object)lit;
            Regex like = op == "LIKE" ? new Regex("^" + Regex.Escape(value.ToString()).Replace("%", ".*").Replace("\\*", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase) : null;
            return r =>
            {
                object v = r.V[col];
                if (v is DBNull) return false;
                if (like != null) return like.IsMatch(Convert.ToString(v, CultureInfo.CurrentCulture));
                int c;
                if (value is double x && !(v is string) && !(v is DateTime)) c = Convert.ToDouble(v, CultureInfo.InvariantCulture).CompareTo(x);
                else if (v is DateTime t && Jet.TryDate(value, out var dt)) c = t.CompareTo(dt);
                else c = string.Compare(Convert.ToString(v, CultureInfo.InvariantCulture), Convert.ToString(value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
                return op == "=" ? c == 0 : op == "<>" ? c != 0 : op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
            };
        }
    }

    public class RecordsetClass : Recordset
    {
    }

    public class Fields
    {
        readonly Recordset rs;
        internal Fields(Recordset rs) { this.rs = rs; }

        /// <summary>
        /// The index is always turned into a name, so an ordinal such as 0 is looked up as a field
        /// named "0". ADODB also accepts a field's position.
        /// </summary>
        public Field this[object Index] => new Field(rs, rs.Column(Convert.ToString(Index)));
    }

    public class Field
    {
        readonly Recordset rs;
        readonly int column;
        internal Field(Recordset rs, int column) { this.rs = rs; this.column = column; }

        public object Value
        {
            get => rs.Get(column);
            // Unlike ADODB, which holds a changed value in an edit buffer until Update or a move,
            // a set value is written to the table here at once.
            set => rs.Set(column, value);
        }
    }
}
