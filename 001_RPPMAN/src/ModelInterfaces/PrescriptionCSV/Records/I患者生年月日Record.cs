/*
 * Record contract carrying one non-nullable DateTime, the 生年月日.
 */
using System;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I患者生年月日Record : IRecord
    {
        DateTime 生年月日 { get; }
    }
}
