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
        同意 = 1,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        提供同意 = 同意,
        提供同意なし = 未同意,
    }
}
