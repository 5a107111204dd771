/*
 * Supplies OleDbConnection objects to callers through one Connect method.
 */
using System.Data.OleDb;

namespace RPPMAN.Factories
{
    public interface IReceptConnectionFactory
    {
        OleDbConnection Connect();
    }
}
