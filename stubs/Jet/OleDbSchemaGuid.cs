// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: the schema rowsets
// that OleDbConnection.GetOleDbSchemaTable serves (the ones RPPMAN asks for).
namespace System.Data.OleDb
{
    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Primary_Keys = new Guid("c8b522c5-5cf3-11ce-ade5-00aa0044773d");
    }
}
