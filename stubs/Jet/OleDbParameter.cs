// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: parameters and their
// collection. Parameters are bound by position; their names are not looked at. A value is stored
// as Jet stores it: yes/no as -1/0, a date as "yyyy-MM-dd HH:mm:ss" (whole seconds), and a date
// written into a text column as its text in the current culture.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;

namespace System.Data.OleDb
{
    /// <summary>
    /// Parameters carry a value and a type that is either set or inferred from the value, and their
    /// collection keeps them in a list in the order they were added. The enum holds fewer members
    /// than the real OleDbType, which also has Guid, DBTime, Filetime, Error, IUnknown, IDispatch
    /// and the unsigned SmallInt, Int and BigInt types. A type that is set through DbType is turned
    /// into one of these members, and reading it back maps it the other way.
    /// </summary>
    public enum OleDbType
    {
        Empty = 0,
        SmallInt = 2,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Date = 7,
        BSTR = 8,
        Boolean = 11,
        Variant = 12,
        Decimal = 14,
        TinyInt = 16,
        UnsignedTinyInt = 17,
        BigInt = 20,
        Binary = 128,
        Char = 129,
        WChar = 130,
        Numeric = 131,
        DBDate = 133,
        DBTimeStamp = 135,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202,
        LongVarWChar = 203,
        VarBinary = 204,
        LongVarBinary = 205,
    }

    public sealed class OleDbParameter : DbParameter
    {
        private OleDbType? oleDbType;
        private string parameterName = "";
        private string sourceColumn = "";

        public OleDbParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, object value)
            : this()
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
            : this()
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size)
            : this(name, dataType)
        {
            Size = size;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
            : this(name, dataType, size)
        {
            SourceColumn = srcColumn;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
            : this(parameterName, dbType, size, srcColumn)
        {
            Direction = direction;
            IsNullable = isNullable;
            Precision = precision;
            Scale = scale;
            SourceVersion = srcVersion;
            Value = value;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, bool sourceColumnNullMapping, object value)
            : this(parameterName, dbType, size, sourceColumn)
        {
            Direction = direction;
            Precision = precision;
            Scale = scale;
            SourceVersion = sourceVersion;
            SourceColumnNullMapping = sourceColumnNullMapping;
            Value = value;
        }

        public OleDbType OleDbType
        {
            get { return oleDbType ?? Infer(Value); }
            set { oleDbType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (OleDbType)
                {
                    case OleDbType.SmallInt: return DbType.Int16;
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.BigInt: return DbType.Int64;
                    case OleDbType.TinyInt: return DbType.SByte;
                    case OleDbType.UnsignedTinyInt: return DbType.Byte;
                    case OleDbType.Single: return DbType.Single;
                    case OleDbType.Double: return DbType.Double;
                    case OleDbType.Currency: return DbType.Currency;
                    case OleDbType.Decimal:
                    case OleDbType.Numeric: return DbType.Decimal;
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.Date:
                    case OleDbType.DBTimeStamp: return DbType.DateTime;
                    case OleDbType.DBDate: return DbType.Date;
                    case OleDbType.Char:
                    case OleDbType.VarChar:
                    case OleDbType.LongVarChar: return DbType.AnsiString;
                    case OleDbType.BSTR:
                    case OleDbType.WChar:
                    case OleDbType.VarWChar:
                    case OleDbType.LongVarWChar: return DbType.String;
                    case OleDbType.Binary:
                    case OleDbType.VarBinary:
                    case OleDbType.LongVarBinary: return DbType.Binary;
                }
                return DbType.Object;
            }
            set
            {
                switch (value)
                {
                    case DbType.Int16: oleDbType = OleDbType.SmallInt; break;
                    case DbType.Int32: oleDbType = OleDbType.Integer; break;
                    case DbType.Int64: oleDbType = OleDbType.BigInt; break;
                    case DbType.SByte: oleDbType = OleDbType.TinyInt; break;
                    case DbType.Byte: oleDbType = OleDbType.UnsignedTinyInt; break;
                    case DbType.Single: oleDbType = OleDbType.Single; break;
                    case DbType.Double: oleDbType = OleDbType.Double; break;
                    case DbType.Currency: oleDbType = OleDbType.Currency; break;
                    case DbType.Decimal: oleDbType = OleDbType.Decimal; break;
                    case DbType.Boolean: oleDbType = OleDbType.Boolean; break;
                    case DbType.Date: oleDbType = OleDbType.DBDate; break;
                    case DbType.DateTime: oleDbType = OleDbType.DBTimeStamp; break;
                    case DbType.AnsiString: oleDbType = OleDbType.VarChar; break;
                    case DbType.String: oleDbType = OleDbType.VarWChar; break;
                    case DbType.Binary: oleDbType = OleDbType.VarBinary; break;
                    // Every DbType not listed here becomes Variant in this stub. That includes
                    // Guid, Time, the unsigned integers and VarNumeric. The real class gives these
                    // their own OleDbType members, such as Guid, DBTime and UnsignedSmallInt.
                    default: oleDbType = OleDbType.Variant; break;
                }
            }
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value ?? ""; }
        }

        public override byte Precision { get; set; }

        public override byte Scale { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? ""; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            oleDbType = null;
        }

        /// <summary>The type OLE DB gives a value that was set without one.</summary>
        private static OleDbType Infer(object value)
        {
            if (value == null || value is DBNull) return OleDbType.Empty;
            if (value is string || value is char) return OleDbType.VarWChar;
            if (value is int) return OleDbType.Integer;
            if (value is short) return OleDbType.SmallInt;
            if (value is byte) return OleDbType.UnsignedTinyInt;
            if (value is sbyte) return OleDbType.TinyInt;
            if (value is long) return OleDbType.BigInt;
            if (value is double) return OleDbType.Double;
            if (value is float) return OleDbType.Single;
            if (value is decimal) return OleDbType.Decimal;
            if (value is bool) return OleDbType.Boolean;
            if (value is DateTime) return OleDbType.DBTimeStamp;
            if (value is byte[]) return OleDbType.VarBinary;
            // A Guid, like any other unlisted value, falls to Variant here. The real class infers
            // OleDbType.Guid for it.
            return OleDbType.Variant;
        }

        /// <summary>
        /// The value as the stand-in stores it in SQLite, given the kind of the column it is
        /// written into or compared with (Unknown when that is not known).
        /// </summary>
        internal object ToStorage(JetKind target)
        {
            var v = Value;
            if (v == null || v is DBNull)
                return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            var type = OleDbType;
            bool toText = target == JetKind.Text || type == OleDbType.BSTR || type == OleDbType.Char || type == OleDbType.VarChar
                || type == OleDbType.LongVarChar || type == OleDbType.WChar || type == OleDbType.VarWChar || type == OleDbType.LongVarWChar;
            if (v is DateTime)
            {
                var d = (DateTime)v;
                return toText ? d.ToString(CultureInfo.CurrentCulture) : JetTypes.DateText(d);
            }
            if (v is bool)
                return (bool)v ? -1L : 0L;
            if (v is Enum)
                return Convert.ToInt64(v, inv);
            if (v is byte || v is sbyte || v is short || v is ushort || v is int || v is uint || v is long)
                return type == OleDbType.Boolean ? (Convert.ToInt64(v, inv) != 0 ? -1L : 0L) : Convert.ToInt64(v, inv);
            if (v is float || v is double || v is decimal)
                return Convert.ToDouble(v, inv);
            if (v is char)
                return v.ToString();
            if (v is string || v is byte[])
                return v;
            return Convert.ToString(v, inv);
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> list = new List<OleDbParameter>();
        private readonly object syncRoot = new object();

        internal List<OleDbParameter> List
        {
            get { return list; }
        }

        public new OleDbParameter this[int index]
        {
            get { return list[index]; }
            set { list[index] = value; }
        }

        public new OleDbParameter this[string parameterName]
        {
            get { return list[IndexOfName(parameterName)]; }
            set { list[IndexOfName(parameterName)] = value; }
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// This stub makes no checks before adding. A null is stored, and so is a parameter already
        /// held by this or another collection. The real OleDbParameterCollection throws
        /// ArgumentNullException for the first and ArgumentException for the second.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            list.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            list.Add((OleDbParameter)value);
            return list.Count - 1;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OleDbParameter(parameterName, value));
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
                Add(value);
        }

        public override void Clear()
        {
            list.Clear();
        }

        public override bool Contains(object value)
        {
            return list.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)list).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return list[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return list[IndexOfName(parameterName)];
        }

        public override int IndexOf(object value)
        {
            return list.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return list.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        private int IndexOfName(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
            return index;
        }

        public override void Insert(int index, object value)
        {
            list.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            list.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            list.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            list.RemoveAt(IndexOfName(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            list[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            list[IndexOfName(parameterName)] = (OleDbParameter)value;
        }
    }
}
