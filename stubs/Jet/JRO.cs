// Stand-in for JRO (Jet and Replication Objects), the COM library whose JetEngine compacts a Jet
// database, off Windows: the .mdb here is a SQLite 3 file, compacted with VACUUM INTO.
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngineClass
    {
        /// <summary>
        /// Writes a compacted copy of the source database to the destination, which must not
        /// exist yet (both given as Jet connection strings).
        /// </summary>
        public virtual void CompactDatabase(string SourceConnection, string Destconnection)
        {
            var source = OleDbConnection.DataFile(SourceConnection);
            var destination = OleDbConnection.DataFile(Destconnection);
            if (!File.Exists(source))
                throw new COMException("Could not find file '" + source + "'.", OleDbException.E_FAIL);
            if (File.Exists(destination))
                throw new COMException("Database already exists.", OleDbException.E_FAIL);
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + source + ";FailIfMissing=True;Default Timeout=30"))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "VACUUM INTO @destination";
                        command.Parameters.Add(new SqliteParameter("@destination", destination));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new COMException(e.Message, OleDbException.E_FAIL);
            }
        }
    }
}
