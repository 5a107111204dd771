namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 調剤機関区分
    /// </summary>
    public enum 調剤機関区分
    {
        /// <summary>
        /// Which institution dispensed.
        /// </summary>
        閲覧要求した医療機関等 = 1,
        他の医療機関等 = 2
    }
}
