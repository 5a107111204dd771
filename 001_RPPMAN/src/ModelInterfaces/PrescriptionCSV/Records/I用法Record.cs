/*
 * Per-RP 用法 record giving the code kind, code, name, and a 一日回数 that may be null.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I用法Record : IRecord
    {
        int RP番号 { get; }
        用法コード種別コード コード種別 { get; }
        string コード { get; }
        string 名称 { get; }
        int? 一日回数 { get; }
    }
}
