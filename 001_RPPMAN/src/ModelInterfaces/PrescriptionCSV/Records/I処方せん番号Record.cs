/*
 * Record pairing a 処方せん番号種別コード with the 番号 string it qualifies.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I処方せん番号Record : IRecord
    {
        処方せん番号種別コード 種別 { get; }
        string 番号 { get; }
    }
}
