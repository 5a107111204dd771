/*
 * Record splitting insurance identity into 記号, 番号 and 枝番 strings, plus a 被保険者_被扶養者 code.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I記号番号Record : IRecord
    {
        string 記号 { get; }
        string 番号 { get; }
        被保険者_被扶養者コード 被保険者_被扶養者 { get; }
        string 枝番 { get; }
    }
}
