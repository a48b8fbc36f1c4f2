// Stand-in for the COM library ADODB (ActiveX Data Objects): a Connection to a Jet database, here the SQLite file
// named by "Data Source=" of the Jet connection string (the same file name, GSL_X.mdb), through Mono.Data.Sqlite.
// As in the interop assembly, Connection is a COM-style interface whose "new Connection()" makes a ConnectionClass.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace ADODB
{
    [ComImport, Guid("c81e4a92-724c-4898-897e-da6ca212dc98"), CoClass(typeof(ConnectionClass))]
    public interface Connection
    {
        string ConnectionString { get; set; }
        int State { get; }
        void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1);
        void Close();
        Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1);
        int BeginTrans();
        void CommitTrans();
        void RollbackTrans();
    }

    public class ConnectionClass : Connection
    {
        internal SqliteConnection Db;
        internal readonly object Sync = new object();
        // Recordsets on a whole table load their rows on first use; they are loaded at the latest on Close.
        internal readonly List<Recordset> Lazy = new List<Recordset>();
        Dictionary<string, Dictionary<string, Kind>> tables;

        public string ConnectionString { get; set; } = "";

        public int State => Db != null ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed;

        /// <summary>
        /// UserID, Password and Options are ignored in this stub, unlike ADO, which passes them to
        /// the provider; only the Data Source file named in the connection string is opened.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (Db != null) throw Jet.Err(Jet.ErrOpen, "Operation is not allowed when the object is open.");
            if (!string.IsNullOrEmpty(ConnectionString)) this.ConnectionString = ConnectionString;
            string path = Jet.DataSource(this.ConnectionString);
            if (!File.Exists(path)) throw Jet.Err(Jet.ErrFail, "Could not find file '" + path + "'.");
            Db = Jet.OpenFile(path);
        }

        public void Close()
        {
            lock (Sync)
            {
                if (Db == null) throw Jet.Closed();
                foreach (var rs in Lazy.ToArray()) rs.Load();
                Lazy.Clear();
                Db.Dispose();
                Db = null;
                tables = null;
            }
        }

        /// <summary>
        /// Options is ignored in this stub, unlike ADO, where it sets how CommandText is read and
        /// whether rows are returned.
        /// </summary>
        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1) =>
            Run(CommandText, null, out RecordsAffected);

        // SQLite's transaction covers every command on the connection, as Jet's covers the
        // connection's work.
        public int BeginTrans()
        {
            // The fixed 1 differs from ADO, which returns the nesting level; a second BeginTrans
            // before a commit fails here, because SQLite does not nest BEGIN.
            Transaction("BEGIN");
            return 1;
        }

        public void CommitTrans() => Transaction("COMMIT");

        public void RollbackTrans() => Transaction("ROLLBACK");

        void Transaction(string sql)
        {
            lock (Sync)
                using (var cmd = Command(sql))
                {
                    try { cmd.ExecuteNonQuery(); }
                    catch (Exception e) { throw Jet.Err(e); }
                }
        }

        internal Recordset Run(string sql, object[] args, out object affected)
        {
            var st = Jet.Translate(sql, this);
            var rs = new RecordsetClass();
            if (st.Select)
            {
                rs.Open(sql, this, args);
                affected = 0;
                return rs;
            }
            lock (Sync)
            {
                using (var cmd = Command(st.Sql))
                {
                    for (int i = 0; i < st.Params.Count; i++)
                        cmd.Parameters.Add(new SqliteParameter("@p" + i, Jet.Store(st.Params[i], args != null && i < args.Length ? args[i] : null)));
                    try { affected = cmd.ExecuteNonQuery(); }
                    catch (Exception e) { throw Jet.Err(e); }
                    finally { if (st.Ddl) tables = null; }
                }
            }
            if (st.Ddl) affected = 0;
            return rs;
        }

        internal SqliteCommand Command(string sql, params object[] values)
        {
            if (Db == null) throw Jet.Err(Jet.ErrClosed, "The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            var cmd = Db.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
            return cmd;
        }

        // Column name -> Jet type of a table (null when there is no such table).
        internal Dictionary<string, Kind> Columns(string table)
        {
            lock (Sync)
            {
                if (tables == null) tables = new Dictionary<string, Dictionary<string, Kind>>(StringComparer.OrdinalIgnoreCase);
                if (tables.TryGetValue(table, out var cols)) return cols;
                cols = new Dictionary<string, Kind>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = Command("PRAGMA table_info([" + table + "])"))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) cols[(string)r["name"]] = Jet.KindOf(r["type"] as string);
                return tables[table] = cols.Count > 0 ? cols : null;
            }
        }
    }
}
