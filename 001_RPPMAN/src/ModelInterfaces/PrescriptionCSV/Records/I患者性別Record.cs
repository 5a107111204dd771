/*
 * Record contract exposing 性別 as a non-nullable 男女区分コード value.
 */
using RPPMAN.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I患者性別Record : IRecord
    {
        男女区分コード 性別 { get; }
    }
}
