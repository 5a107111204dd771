/*
 * Per-RP record giving a 剤形区分コード, a 名称 string and an integer 調剤数量.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I剤形Record : IRecord
    {
        int RP番号 { get; }
        剤形区分コード 区分 { get; }
        string 名称 { get; }
        int 調剤数量 { get; }
    }
}
