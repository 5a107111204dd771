/*
 * Record contract exposing 職務上の事由 as a non-nullable 職務上の事由コード.
 */
using RPPMAN.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I職務上の事由Record : IRecord
    {
        職務上の事由コード 職務上の事由 { get; }
    }
}
