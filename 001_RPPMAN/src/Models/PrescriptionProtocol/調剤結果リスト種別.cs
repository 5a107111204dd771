/*
 * Dispensing-result list kinds from 1 to 4; there is no zero member.
 */
namespace RPPMAN.Models.PrescriptionProtocol
{
    public enum 調剤結果リスト種別
    {
        調剤結果_有効 = 1,
        調剤結果_無効 = 2,
        処方せん回収 = 3,
        調剤中 = 4
    }
}
