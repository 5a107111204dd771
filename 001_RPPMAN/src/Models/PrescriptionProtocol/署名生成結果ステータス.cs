/*
 * Only 0 and 3 exist, matching 成功 and 失敗 in 署名検証ステータス.
 */
namespace RPPMAN.Models.PrescriptionProtocol
{
    public enum 署名生成結果ステータス {
        成功 = 0,
        失敗 = 3
    }
}
