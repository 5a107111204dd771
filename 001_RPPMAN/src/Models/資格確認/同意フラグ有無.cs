/*
 * Consent states from 0 to 2, where 2 marks an expired consent.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 同意フラグ有無
    /// </summary>
    public enum 同意フラグ有無
    {
        同意なし = 0,
        同意あり = 1,
        同意有効期限切れ = 2
    }
}
