/*
 * Record contract exposing 保険種別 as a non-nullable 保険種別コード enum value.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I保険種別Record : IRecord
    {
        保険種別コード 保険種別 { get; }
    }
}
