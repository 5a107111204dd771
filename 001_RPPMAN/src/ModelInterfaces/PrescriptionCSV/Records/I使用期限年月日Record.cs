/*
 * Record contract carrying one non-nullable DateTime, 使用期限年月日.
 */
using System;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I使用期限年月日Record : IRecord
    {
        DateTime 使用期限年月日 { get; }
    }
}
