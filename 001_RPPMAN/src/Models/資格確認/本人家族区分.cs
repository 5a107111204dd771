namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 本人家族区分
    /// </summary>
    public enum 本人家族区分
    {
        /// <summary>
        /// Insured person or family member.
        /// </summary>
        本人 = 1,
        家族 = 2,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        被保険者 = 本人,
    }
}
