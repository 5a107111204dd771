/*
 * Record keyed by RP番号 and RP内連番 holding two arrays, decimal 服用量 and 服用量コード; the contract itself
 * does not tie their lengths together.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I不均等Record : IRecord
    {
        int RP番号 { get; }
        int RP内連番 { get; }
        decimal[] 服用量 { get; }
        不均等時の補足用法コード[] 服用量コード { get; }
    }
}
