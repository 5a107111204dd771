// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: a connection to a
// .mdb file, which here is a SQLite 3 database of the same name. The connection string's
// Data Source may hold |DataDirectory| (AppDomain data "DataDirectory") and "\" separators;
// Provider, Mode, Engine Type and the Jet OLEDB: keys are accepted. A missing file fails to
// open, as with Jet.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString = "";
        private JetEngine engine;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                if (engine != null)
                    throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
                // Any text is accepted as it is here. The real setter parses the string and throws
                // ArgumentException when it is malformed or names no Provider.
                connectionString = value ?? "";
            }
        }

        public override string Database
        {
            get { return ""; }
        }

        /// <summary>The Data Source as written, or the file it names once open.</summary>
        public override string DataSource
        {
            get { return engine != null ? DataFile(connectionString) : Value(connectionString, "data source") ?? ""; }
        }

        public override string ServerVersion
        {
            // This stub gives a fixed value even while the connection is closed. The real
            // connection asks the provider for its version and throws InvalidOperationException
            // when closed.
            get { return "04.00.0000"; }
        }

        public override ConnectionState State
        {
            get { return engine != null ? ConnectionState.Open : ConnectionState.Closed; }
        }

        internal JetEngine Engine
        {
            get { return engine; }
        }

        public override void Open()
        {
            if (engine != null)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            var path = DataFile(connectionString);
            if (!File.Exists(path))
                throw new OleDbException("Could not find file '" + path + "'.", OleDbException.E_FAIL);
            engine = new JetEngine(path);
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (engine == null)
                return;
            engine.Dispose();
            engine = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string value)
        {
            // Jet files have no catalogs to change to.
            throw new OleDbException("The provider does not support changing the database.", OleDbException.E_FAIL);
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public new OleDbTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.Unspecified);
        }

        public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            if (engine == null)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection. The connection's current state is closed.");
            try
            {
                // The isolation level is dropped here, and SQLite's default transaction is begun.
                // The real connection passes the level on to the provider.
                return new OleDbTransaction(this, engine.Sqlite.BeginTransaction());
            }
            catch (SqliteException e)
            {
                throw OleDbException.From(e);
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(isolationLevel);
        }

        /// <summary>
        /// The Tables rowset (TABLE_TYPE "TABLE", "VIEW" or "SYSTEM TABLE") and the Primary_Keys
        /// rowset (one row per key column, with PK_NAME), restricted by table name (the third
        /// restriction) and, for Tables, by type (the fourth).
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (engine == null)
                throw new InvalidOperationException("GetOleDbSchemaTable requires an open and available Connection. The connection's current state is closed.");
            string tableName = Restriction(restrictions, 2);
            try
            {
                if (schema == OleDbSchemaGuid.Tables)
                {
                    var table = new DataTable("Tables");
                    // The real Tables rowset also has TABLE_GUID, TABLE_PROPID, DATE_CREATED and
                    // DATE_MODIFIED columns, which this stub leaves out.
                    foreach (var column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE", "DESCRIPTION" })
                        table.Columns.Add(column, typeof(string));
                    string tableType = Restriction(restrictions, 3);
                    foreach (var t in engine.Tables())
                    {
                        var type = t.Key.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase) ? "SYSTEM TABLE" : t.Value == "view" ? "VIEW" : "TABLE";
                        if (tableName != null && !string.Equals(tableName, t.Key, StringComparison.OrdinalIgnoreCase))
                            continue;
                        if (tableType != null && !string.Equals(tableType, type, StringComparison.OrdinalIgnoreCase))
                            continue;
                        table.Rows.Add(DBNull.Value, DBNull.Value, t.Key, type, DBNull.Value);
                    }
                    return table;
                }
                if (schema == OleDbSchemaGuid.Primary_Keys)
                {
                    var table = new DataTable("Primary_Keys");
                    foreach (var column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" })
                        table.Columns.Add(column, typeof(string));
                    table.Columns.Add("ORDINAL", typeof(long));
                    table.Columns.Add("PK_NAME", typeof(string));
                    foreach (var t in engine.Tables().Where(t => t.Value == "table"))
                    {
                        if (tableName != null && !string.Equals(tableName, t.Key, StringComparison.OrdinalIgnoreCase))
                            continue;
                        var keyName = engine.LoadTable(t.Key).PrimaryKeyName;
                        if (keyName == null)
                            continue;
                        foreach (var c in engine.TableInfo(t.Key).Where(c => c.Item3 > 0).OrderBy(c => c.Item3))
                            table.Rows.Add(DBNull.Value, DBNull.Value, t.Key, c.Item1, (long)c.Item3, keyName);
                    }
                    return table;
                }
            }
            catch (SqliteException e)
            {
                throw OleDbException.From(e);
            }
            throw new ArgumentException("The schema rowset " + schema.ToString("B") + " is not supported by the provider.", "schema");
        }

        private static string Restriction(object[] restrictions, int index)
        {
            if (restrictions == null || restrictions.Length <= index || restrictions[index] == null || restrictions[index] is DBNull)
                return null;
            return restrictions[index].ToString();
        }

        /// <summary>
        /// Closes the connections SQLite keeps in its pool, so that no file stays open.
        /// </summary>
        public static void ReleaseObjectPool()
        {
            SqliteConnection.ClearAllPools();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        /// <summary>A key's value in a connection string (keys compared without case), or null.</summary>
        internal static string Value(string connectionString, string key)
        {
            // Splitting on every ";" cuts a quoted value that holds one, and the first of two
            // equal keys wins. The real parser keeps a quoted value whole and lets the last
            // duplicate key win.
            foreach (var part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && string.Equals(part.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim().Trim('"', '\'');
            }
            return null;
        }

        /// <summary>
        /// The file a connection string names: |DataDirectory| expanded, "\" read as "/" and
        /// doubled separators made single.
        /// </summary>
        internal static string DataFile(string connectionString)
        {
            var source = Value(connectionString, "data source");
            if (string.IsNullOrEmpty(source))
                throw new OleDbException("No data source was given in the connection string.", OleDbException.E_FAIL);
            const string token = "|DataDirectory|";
            if (source.StartsWith(token, StringComparison.OrdinalIgnoreCase))
            {
                var directory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(directory))
                    directory = AppDomain.CurrentDomain.BaseDirectory;
                source = directory + "/" + source.Substring(token.Length);
            }
            return Regex.Replace(source.Replace('\\', '/'), "/{2,}", "/");
        }
    }
}
