/*
 * Opens a new OLE DB connection from the saved Recept connection string and returns it already
 * open to the caller.
 */
using System.Data.OleDb;

using RPPMAN.Properties;

namespace RPPMAN.Factories
{
    public class ReceptConnectionFactory : IReceptConnectionFactory
    {
        public OleDbConnection Connect()
        {
            var conn = new OleDbConnection(Settings.Default.ReceptConnectionString);
            conn.Open();
            return conn;
        }
    }
}
