/*
 * Record contract pairing a 検査値データ等連番 with its text value.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I検査値データ等Record : IRecord
    {
        int 検査値データ等連番 { get; }
        string 検査値データ等 { get; }
    }
}
