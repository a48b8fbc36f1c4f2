// Stand-in for the COM libraries ADOX (ADO Extensions) and JRO (Jet Replication Objects) over SQLite:
// Catalog.Create makes an empty database file (a SQLite file under the .mdb name of the Jet connection string),
// JetEngine.CompactDatabase writes a compacted copy of a database (SQLite VACUUM INTO).
using System;
using System.IO;
using ADODB;

namespace ADOX
{
    public class Catalog
    {
        // Returns the open connection to the new database, as ADOX does.
        public object Create(string ConnectString)
        {
            string path = Jet.DataSource(ConnectString);
            if (File.Exists(path)) throw Jet.Err(Jet.ErrFail, "Database already exists: " + path);
            File.WriteAllBytes(path, new byte[0]);
            var cn = new ConnectionClass();
            cn.Open(ConnectString);
            return cn;
        }
    }
}

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string source = Jet.DataSource(SourceConnection), target = Jet.DataSource(Destconnection);
            if (!File.Exists(source)) throw Jet.Err(Jet.ErrFail, "Could not find file '" + source + "'.");
            if (File.Exists(target)) throw Jet.Err(Jet.ErrFail, "Database already exists: " + target);
            using (var db = Jet.OpenFile(source))
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = "VACUUM INTO '" + target.Replace("'", "''") + "'";
                try { cmd.ExecuteNonQuery(); }
                catch (Exception e) { throw Jet.Err(e); }
            }
        }
    }
}
