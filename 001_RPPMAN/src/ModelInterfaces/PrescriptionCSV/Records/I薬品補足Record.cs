/*
 * Supplement line keyed by RP番号, RP内連番 and 連番; its 区分 and 補足用法 are both nullable, and 情報 holds the
 * text.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I薬品補足Record : IRecord
    {
        int RP番号 { get; }
        int RP内連番 { get; }
        int 連番 { get; }
        薬品補足区分コード? 区分 { get; }
        string 情報 { get; }
        補足用法コード? 補足用法 { get; }
    }
}
