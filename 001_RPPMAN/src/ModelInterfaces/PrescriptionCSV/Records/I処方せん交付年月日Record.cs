/*
 * Record contract carrying one non-nullable DateTime, the 交付年月日.
 */
using System;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I処方せん交付年月日Record : IRecord
    {
        DateTime 交付年月日 { get; }
    }
}
