/*
 * Record contract exposing one non-nullable 残薬確認コード value, 残薬確認.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I残薬確認欄Record : IRecord
    {
        残薬確認コード 残薬確認 { get; }
    }
}
