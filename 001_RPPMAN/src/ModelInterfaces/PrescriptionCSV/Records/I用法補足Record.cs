/*
 * Record keyed by RP番号 and 連番; 区分, 補足方法 and 部位 are all nullable, and 情報 carries the text.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I用法補足Record : IRecord
    {
        int RP番号 { get; }
        int 連番 { get; }
        用法補足区分コード? 区分 { get; }
        string 情報 { get; }
        補足用法コード? 補足方法 { get; }
        部位コード? 部位 { get; }
    }
}
