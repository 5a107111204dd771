/*
 * Record contract whose single 一部負担金区分 value is nullable and may be absent.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I患者一部負担区分Record : IRecord
    {
        患者一部負担金区分コード? 一部負担金区分 { get; }
    }
}
