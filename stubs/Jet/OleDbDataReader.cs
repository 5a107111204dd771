// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: the rows of a query,
// read whole when the command ran. Each value is the CLR type Jet returns for the column's declared
// Jet type; the GetXxx methods convert as far as the value allows and refuse a DBNull.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private static readonly string[] NoNames = new string[0];
        private static readonly Type[] NoTypes = new Type[0];

        private readonly string[] names;
        private readonly Type[] types;
        private readonly List<object[]> rows;
        private readonly int recordsAffected;
        private OleDbConnection closeWith;
        private int position = -1;
        private bool closed;

        internal OleDbDataReader(JetResult result, OleDbConnection closeWith)
        {
            names = result.Names ?? NoNames;
            types = result.Types ?? NoTypes;
            rows = result.Rows ?? new List<object[]>();
            recordsAffected = result.RecordsAffected;
            this.closeWith = closeWith;
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return names.Length; }
        }

        public override bool HasRows
        {
            get { return rows.Count > 0; }
        }

        public override bool IsClosed
        {
            get { return closed; }
        }

        public override int RecordsAffected
        {
            get { return recordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override bool Read()
        {
            if (closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            if (position < rows.Count)
                position++;
            return position < rows.Count;
        }

        public override bool NextResult()
        {
            position = rows.Count;
            return false;
        }

        public override void Close()
        {
            if (closed)
                return;
            closed = true;
            if (closeWith != null)
            {
                closeWith.Close();
                closeWith = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override string GetName(int ordinal)
        {
            return names[ordinal];
        }

        public override int GetOrdinal(string name)
        {
            int index = Array.IndexOf(names, name);
            if (index < 0)
                index = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw new IndexOutOfRangeException(name);
            return index;
        }

        public override Type GetFieldType(int ordinal)
        {
            return types[ordinal];
        }

        public override string GetDataTypeName(int ordinal)
        {
            var type = types[ordinal];
            if (type == typeof(int)) return "DBTYPE_I4";
            if (type == typeof(short)) return "DBTYPE_I2";
            if (type == typeof(byte)) return "DBTYPE_UI1";
            if (type == typeof(double)) return "DBTYPE_R8";
            if (type == typeof(float)) return "DBTYPE_R4";
            if (type == typeof(decimal)) return "DBTYPE_CY";
            if (type == typeof(DateTime)) return "DBTYPE_DATE";
            if (type == typeof(bool)) return "DBTYPE_BOOL";
            if (type == typeof(string)) return "DBTYPE_WVARCHAR";
            if (type == typeof(byte[])) return "DBTYPE_BYTES";
            return "DBTYPE_VARIANT";
        }

        public override object GetValue(int ordinal)
        {
            if (closed || position < 0 || position >= rows.Count)
                throw new InvalidOperationException("No data exists for the row/column.");
            return rows[position][ordinal];
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, names.Length);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal)
        {
            return GetValue(ordinal) is DBNull;
        }

        private object NotNull(int ordinal)
        {
            var v = GetValue(ordinal);
            if (v is DBNull)
                throw new InvalidCastException("Unable to cast object of type 'System.DBNull' to type of the column '" + names[ordinal] + "'.");
            return v;
        }

        public override bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var data = (byte[])NotNull(ordinal);
            if (buffer == null)
                return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override char GetChar(int ordinal)
        {
            return Convert.ToChar(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var data = GetString(ordinal);
            if (buffer == null)
                return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override DateTime GetDateTime(int ordinal)
        {
            var v = NotNull(ordinal);
            return v is string ? JetTypes.ParseDate((string)v) : Convert.ToDateTime(v, CultureInfo.InvariantCulture);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return Convert.ToDecimal(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override double GetDouble(int ordinal)
        {
            return Convert.ToDouble(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override float GetFloat(int ordinal)
        {
            return Convert.ToSingle(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override Guid GetGuid(int ordinal)
        {
            var v = NotNull(ordinal);
            return v is Guid ? (Guid)v : new Guid(Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        public override short GetInt16(int ordinal)
        {
            return Convert.ToInt16(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override int GetInt32(int ordinal)
        {
            return Convert.ToInt32(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetInt64(int ordinal)
        {
            return Convert.ToInt64(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override string GetString(int ordinal)
        {
            return Convert.ToString(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override DataTable GetSchemaTable()
        {
            // This schema table holds only four columns, and AllowDBNull is true for every field.
            // The real OleDbDataReader fills many more, such as ColumnSize, NumericPrecision,
            // IsKey and BaseTableName, from the provider's column information.
            var table = new DataTable("SchemaTable");
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("ColumnOrdinal", typeof(int));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("AllowDBNull", typeof(bool));
            for (int i = 0; i < names.Length; i++)
                table.Rows.Add(names[i], i, types[i], true);
            return table;
        }
    }
}
