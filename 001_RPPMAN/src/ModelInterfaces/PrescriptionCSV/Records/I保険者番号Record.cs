/*
 * Record contract exposing 保険者番号 as a string rather than a number.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I保険者番号Record : IRecord
    {
        string 保険者番号 { get; }
    }
}
