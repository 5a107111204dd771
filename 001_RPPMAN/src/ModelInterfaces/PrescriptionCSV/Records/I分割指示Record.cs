/*
 * Record contract giving two integers, 分割回数 and the current 分割回.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I分割指示Record : IRecord
    {
        int 分割回数 { get; }
        int 分割回 { get; }
    }
}
