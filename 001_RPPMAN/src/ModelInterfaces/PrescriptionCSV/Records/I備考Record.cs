/*
 * Numbered 備考 text record; 種別 is nullable, so a remark may lack any 備考種別コード.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I備考Record : IRecord
    {
        int 連番 { get; }
        備考種別コード? 種別 { get; }
        string 備考 { get; }
    }
}
