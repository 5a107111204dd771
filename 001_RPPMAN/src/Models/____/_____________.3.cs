namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 限度額適用認定証同意フラグ
    /// </summary>
    public enum 限度額適用認定証同意フラグ
    {
        /// <summary>
        /// Consent flag for limit certificates.
        /// </summary>
        未同意 = 0,
        同意 = 1
    }
}
