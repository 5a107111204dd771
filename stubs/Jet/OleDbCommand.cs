// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: a command runs one
// Jet SQL statement through the connection's JetEngine, its parameters bound by position whatever
// their names (?, @, @name). A query's rows are read whole when it runs, so a reader left open
// holds no lock on the file.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private OleDbConnection connection;
        private OleDbTransaction transaction;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
        private string commandText = "";

        public OleDbCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            DesignTimeVisible = true;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string cmdText)
            : this()
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
            : this(cmdText)
        {
            Connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
            : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        public new OleDbTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (OleDbTransaction)value; }
        }

        public override void Cancel()
        {
            // A statement runs to its end within Execute…, so there is nothing left to cancel.
        }

        public override void Prepare()
        {
            // Jet SQL is translated each time it runs; there is nothing to prepare beforehand.
        }

        public new OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            return Run("ExecuteNonQuery").RecordsAffected;
        }

        public override object ExecuteScalar()
        {
            var result = Run("ExecuteScalar");
            if (result.Rows == null || result.Rows.Count == 0 || result.Names.Length == 0)
                return null;
            return result.Rows[0][0];
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            var result = Run("ExecuteReader");
            return new OleDbDataReader(result, (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        private JetResult Run(string method)
        {
            if (connection == null)
                throw new InvalidOperationException(method + ": Connection property has not been initialized.");
            if (connection.Engine == null)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
            // Neither Transaction nor CommandType reaches the engine, so every command runs as
            // plain text and nothing checks that a pending transaction was set on the command. The
            // real OleDbCommand throws InvalidOperationException when the connection has a pending
            // transaction that the command lacks, or when the command's transaction belongs to
            // another connection, and it runs StoredProcedure and TableDirect commands in their
            // own way.
            return connection.Engine.Execute(commandText, parameters.List);
        }
    }
}
