// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: the exception every
// failure of the stand-in surfaces as, with the HRESULT Jet gives for it in ErrorCode.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    [Serializable]
    public sealed class OleDbException : DbException
    {
        /// <summary>E_FAIL: what Jet reports for files it cannot open or write.</summary>
        internal const int E_FAIL = -2147467259;
        internal const int DB_E_ERRORSINCOMMAND = -2147217900;
        internal const int DB_E_NOTABLE = -2147217865;
        internal const int DB_E_INTEGRITYVIOLATION = -2147217873;
        internal const int DB_E_PARAMNOTOPTIONAL = -2147217904;

        internal OleDbException(string message, int errorCode)
            : base(message, errorCode)
        {
        }

        internal OleDbException(string message, int errorCode, Exception inner)
            : base(message, inner)
        {
            HResult = errorCode;
        }

        /// <summary>A SQLite error as Jet reports the same failure.</summary>
        internal static OleDbException From(SqliteException e)
        {
            var message = e.Message.Replace("SQLite error\r\n", "").Replace("SQLite error\n", "").Trim();
            int code;
            switch (e.ErrorCode)
            {
                case SQLiteErrorCode.Constraint:
                    code = DB_E_INTEGRITYVIOLATION;
                    break;
                case SQLiteErrorCode.Error:
                    code = message.Contains("no such table") ? DB_E_NOTABLE : DB_E_ERRORSINCOMMAND;
                    break;
                case SQLiteErrorCode.Mismatch:
                case SQLiteErrorCode.Range:
                case SQLiteErrorCode.TooBig:
                    code = DB_E_ERRORSINCOMMAND;
                    break;
                default:
                    code = E_FAIL;
                    break;
            }
            return new OleDbException(message, code, e);
        }
    }
}
