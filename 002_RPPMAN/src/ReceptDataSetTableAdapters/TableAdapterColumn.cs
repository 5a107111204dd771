using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;

namespace RPPMAN.ReceptDataSetTableAdapters
{
    /// <summary>
    /// One column of a table adapter, and the commands built from a table's columns the way the
    /// DataSet designer lays them out for Access. OleDb binds the ? markers by position, so the
    /// parameters follow the order of the command text: INSERT takes every column but the
    /// AutoNumber, UPDATE takes the same new values and then the WHERE clause's originals, DELETE
    /// only those originals. In the WHERE clause a key column takes its original value, any other
    /// column a flag (1 when the original is DBNull) and the original value; memo columns are left
    /// out of it.
    /// </summary>
    internal sealed class TableAdapterColumn
    {
        internal const int Key = 1;
        internal const int AutoNumber = 2;
        internal const int Memo = 4;

        internal readonly string Name;
        internal readonly OleDbType Type;
        private readonly int flags;

        internal TableAdapterColumn(string name, OleDbType type, int flags)
        {
            Name = name;
            Type = type;
            this.flags = flags;
        }

        internal bool IsKey => (flags & Key) != 0;
        internal bool IsAutoNumber => (flags & AutoNumber) != 0;
        internal bool IsMemo => (flags & Memo) != 0;

        internal static DataTableMapping CreateTableMapping(string table, TableAdapterColumn[] columns)
        {
            var tableMapping = new DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = table;
            foreach (var column in columns)
            {
                tableMapping.ColumnMappings.Add(column.Name, column.Name);
            }
            return tableMapping;
        }

        internal static OleDbCommand CreateInsertCommand(OleDbConnection connection, string commandText, TableAdapterColumn[] columns)
        {
            var command = CreateCommand(connection, commandText);
            AddNewValues(command, columns);
            return command;
        }

        internal static OleDbCommand CreateUpdateCommand(OleDbConnection connection, string commandText, TableAdapterColumn[] columns)
        {
            var command = CreateCommand(connection, commandText);
            AddNewValues(command, columns);
            AddOriginalValues(command, columns);
            return command;
        }

        internal static OleDbCommand CreateDeleteCommand(OleDbConnection connection, string commandText, TableAdapterColumn[] columns)
        {
            var command = CreateCommand(connection, commandText);
            AddOriginalValues(command, columns);
            return command;
        }

        /// <summary>
        /// The first day of a month given as "yyyy/MM" (Gregorian), as the month filters bind it.
        /// </summary>
        internal static DateTime ParseMonth(string yyyyMM)
        {
            return DateTime.ParseExact(yyyyMM, "yyyy/MM", CultureInfo.InvariantCulture);
        }

        private static OleDbCommand CreateCommand(OleDbConnection connection, string commandText)
        {
            var command = new OleDbCommand();
            command.Connection = connection;
            command.CommandText = commandText;
            command.CommandType = CommandType.Text;
            return command;
        }

        private static void AddNewValues(OleDbCommand command, TableAdapterColumn[] columns)
        {
            foreach (var column in columns)
            {
                if (!column.IsAutoNumber)
                {
                    command.Parameters.Add(Parameter(column.Name, column.Type, column.Name, DataRowVersion.Current, false));
                }
            }
        }

        private static void AddOriginalValues(OleDbCommand command, TableAdapterColumn[] columns)
        {
            foreach (var column in columns)
            {
                if (column.IsMemo)
                {
                    continue;
                }
                if (!column.IsKey)
                {
                    command.Parameters.Add(Parameter("IsNull_" + column.Name, OleDbType.Integer, column.Name, DataRowVersion.Original, true));
                }
                command.Parameters.Add(Parameter("Original_" + column.Name, column.Type, column.Name, DataRowVersion.Original, false));
            }
        }

        private static OleDbParameter Parameter(string name, OleDbType type, string sourceColumn, DataRowVersion version, bool sourceColumnNullMapping)
        {
            return new OleDbParameter(name, type, 0, ParameterDirection.Input, 0, 0, sourceColumn, version, sourceColumnNullMapping, null);
        }
    }
}
