namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// リフィル対応済みフラグ
    ///
    /// 引数なし、処方せん情報閲覧フラグ=1の場合必須。
    /// </summary>
    public enum リフィル対応済みフラグ
    {
        /// <summary>
        /// リフィル未対応
        /// </summary>
        リフィル未対応 = 0,
        /// <summary>
        /// リフィル対応済
        /// </summary>
        リフィル対応済 = 1
    }
}
