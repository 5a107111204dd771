/*
 * Record with string 負担者番号 and 受給者番号, the same shape as I特殊公費Record.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I公費Record : IRecord
    {
        string 負担者番号 { get; }
        string 受給者番号 { get; }
    }
}
