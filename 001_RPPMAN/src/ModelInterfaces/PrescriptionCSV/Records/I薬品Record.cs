/*
 * Drug line keyed by RP番号 and RP内連番. Only 情報区分 is a nullable value type; the code kind, the
 * decimal 用量 with its 用量種別, and 単位名 accompany every line.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I薬品Record : IRecord
    {
        int RP番号 { get; }
        int RP内連番 { get; }
        薬品情報区分コード? 情報区分 { get; }
        薬品コード種別コード コード種別 { get; }
        string コード { get; }
        string 名称 { get; }
        decimal 用量 { get; }
        薬品用量種別コード 用量種別 { get; }
        string 単位名 { get; }
    }
}
