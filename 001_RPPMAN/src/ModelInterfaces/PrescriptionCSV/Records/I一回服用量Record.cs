/*
 * Record keyed by RP番号 and RP内連番, with text 一回服用量 and nullable 一日服用回数.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I一回服用量Record : IRecord
    {
        int RP番号 { get; }
        int RP内連番 { get; }
        string 一回服用量 { get; }
        int? 一日服用回数 { get; }
    }
}
