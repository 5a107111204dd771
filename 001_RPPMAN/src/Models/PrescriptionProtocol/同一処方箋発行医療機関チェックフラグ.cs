namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 同一処方箋発行医療機関チェック対象フラグ
    /// </summary>
    public enum 同一処方箋発行医療機関チェックフラグ
    {
        /// <summary>
        /// Values 1 and 2 are protocol codes, not booleans.
        /// </summary>
        同一処方箋発行医療機関のデータをチェック対象にしない = 1,
        同一処方箋発行医療機関のデータをチェック対象にする = 2,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        Checked = 同一処方箋発行医療機関のデータをチェック対象にする,
        Unchecked = 同一処方箋発行医療機関のデータをチェック対象にしない,
    }
}
