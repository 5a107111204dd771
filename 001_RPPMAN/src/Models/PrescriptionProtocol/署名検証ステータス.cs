/*
 * Signature verification outcomes from 0 to 4, with 未検証 as 4.
 */
namespace RPPMAN.Models.PrescriptionProtocol
{
    public enum 署名検証ステータス
    {
        成功 = 0,
        警告付き成功 = 1,
        警告 = 2,
        失敗 = 3,
        未検証 = 4
    }
}
