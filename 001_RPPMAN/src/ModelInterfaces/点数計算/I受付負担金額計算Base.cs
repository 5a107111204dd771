/*
 * Money-side reception calculation that keeps a link to its point-side 点数計算. It exposes automatic
 * and patient amounts in both 1-yen and 10-yen units, and computes a patient amount from a given
 * 薬剤調製料 and set of payers.
 */
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces.点数計算
{
    public interface I受付負担金額計算Base : I受付計算<decimal>
    {
        I受付点数計算Base 点数計算 { get; }
        bool Is手動 { get; }
        I公的負担List 公的負担List { get; }
        int 自動金額_公費自己負担限度額適用前 { get; }
        int 自動金額_1円単位 { get; }
        int 自動金額_10円単位 { get; }
        int 患者負担金額_1円単位 { get; }
        int 患者負担金額_10円単位 { get; }

        decimal Get患者負担金額(int 薬剤調製料, IEnumerable<I公的負担> 負担者);
    }
}
