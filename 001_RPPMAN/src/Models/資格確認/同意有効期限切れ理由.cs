/*
 * Four expiry reasons from 0 to 3; default(同意有効期限切れ理由) is 一定期間診療なし_受診日超過.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 有効期限切れの理由
    /// </summary>
    public enum 同意有効期限切れ理由
    {
        一定期間診療なし_受診日超過 = 0,
        医療機関による同意取り消し = 1,
        患者による同意取り消し = 2,
        用途変更による同意取り消し = 3
    }
}
