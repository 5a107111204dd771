/*
 * Record keyed by RP番号 with per-分割回 and total 調剤数量 integers.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I分割指示調剤数量Record : IRecord
    {
        int RP番号 { get; }
        int 分割回ごと調剤数量 { get; }
        int 総調剤数量 { get; }
    }
}
