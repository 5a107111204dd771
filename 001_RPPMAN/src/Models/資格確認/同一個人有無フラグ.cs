namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 同一個人有無フラグ
    /// </summary>
    public enum 同一個人有無フラグ
    {
        /// <summary>
        /// Only the positive value exists; absence means no match.
        /// </summary>
        同一個人あり = 1,
    }
}
