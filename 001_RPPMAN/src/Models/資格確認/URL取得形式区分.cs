namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// URL取得形式区分
    /// </summary>
    public enum URL取得形式区分
    {
        /// <summary>
        /// Format codes for fetched URLs.
        /// </summary>
        PDF形式 = 1,
        PNG形式 = 2
    }
}
