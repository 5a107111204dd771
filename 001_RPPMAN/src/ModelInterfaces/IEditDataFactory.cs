/*
 * Builds edit models from a prescription CSV file. It creates the prescription, a dispensing per
 * 剤情報, and a medicine for a dispensing date, and looks up usages by dosage form.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface IEditDataFactory
    {
        I処方せん Create処方せん(RPPMAN.Models.PrescriptionCSV.PrescriptionCSV prescriptionFile);

        I調剤 Create調剤(I剤情報 剤情報, I処方せん 処方せん);

        I医薬品 Create医薬品(I薬品情報 薬品情報, DateTime 調剤日, I処方 parent);

        I用法 Get用法(剤形コード 剤形, string 用法名称);
    }
}
