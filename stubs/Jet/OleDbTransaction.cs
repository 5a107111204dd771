// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: a transaction on a
// connection, carried by the SQLite transaction of its file.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbTransaction : DbTransaction
    {
        private OleDbConnection connection;
        private readonly SqliteTransaction transaction;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction transaction)
        {
            this.connection = connection;
            this.transaction = transaction;
        }

        public new OleDbConnection Connection
        {
            get { return connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            // This stub always reports ReadCommitted, whatever level was asked for, while the real
            // OleDbTransaction reports the isolation level it was begun with.
            get { return IsolationLevel.ReadCommitted; }
        }

        public override void Commit()
        {
            Finish(true);
        }

        public override void Rollback()
        {
            Finish(false);
        }

        private void Finish(bool commit)
        {
            if (connection == null)
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            try
            {
                if (commit)
                    transaction.Commit();
                else
                    transaction.Rollback();
            }
            catch (SqliteException e)
            {
                throw OleDbException.From(e);
            }
            connection = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Left open, the work is undone, as Jet does.
                transaction.Dispose();
                connection = null;
            }
            base.Dispose(disposing);
        }
    }
}
