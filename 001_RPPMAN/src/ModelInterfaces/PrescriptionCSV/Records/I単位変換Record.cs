/*
 * Record keyed by RP番号 and RP内連番, supplying a decimal 係数.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I単位変換Record : IRecord
    {
        int RP番号 { get; }
        int RP内連番 { get; }
        decimal 係数 { get; }
    }
}
