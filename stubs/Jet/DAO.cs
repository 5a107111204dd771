// Stand-in for DAO (Data Access Objects), the COM library that opens a Jet database by its path,
// off Windows: a Database runs its Jet SQL through the Jet stand-in on the same .mdb file (a
// SQLite 3 database).
using System.Collections.Generic;
using System.Data.OleDb;

namespace DAO
{
    public enum RecordsetOptionEnum
    {
        dbFailOnError = 128,
    }

    public class DBEngine
    {
        public DBEngine()
        {
            Workspaces = new Workspaces();
        }

        public Workspaces Workspaces { get; private set; }

        /// <summary>
        /// Jet's engine options (such as 62, dbMaxLocksPerFile) govern Jet's page locks and
        /// buffers; SQLite locks the whole file and has nothing for them to set.
        /// </summary>
        public void SetOption(int Option, object Value)
        {
        }
    }

    public class Workspaces
    {
        private readonly List<Workspace> items = new List<Workspace> { new Workspace() };

        /// <summary>The default workspace is number 0.</summary>
        public Workspace this[object Item]
        {
            get { return items[System.Convert.ToInt32(Item)]; }
        }
    }

    public class Workspace
    {
        private readonly List<Database> databases = new List<Database>();

        /// <summary>Opens the Jet database at the path (options, read-only and connect ignored).</summary>
        public Database OpenDatabase(string Name, object Options, object ReadOnly, object Connect)
        {
            var database = new Database(Name);
            databases.Add(database);
            return database;
        }

        public void Close()
        {
            foreach (var database in databases)
                database.Close();
            databases.Clear();
        }
    }

    public class Database
    {
        private readonly OleDbConnection connection;

        internal Database(string path)
        {
            connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path);
            connection.Open();
        }

        /// <summary>Runs one Jet SQL statement; a failure is raised (as with dbFailOnError).</summary>
        public void Execute(string Query, object Options)
        {
            using (var command = new OleDbCommand(Query, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public void Close()
        {
            connection.Close();
        }
    }
}
