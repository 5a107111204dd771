namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 資格情報変更確認フラグ
    /// </summary>
    public enum 資格情報変更確認フラグ
    {
        /// <summary>
        /// 0 matches and 1 does not.
        /// </summary>
        一致 = 0,
        不一致 = 1
    }
}
