namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// URL取得機能区分
    /// </summary>
    public enum URL取得機能区分
    {
        /// <summary>
        /// Function codes start at 2; there is no 1.
        /// </summary>
        訪問診療等 = 2,
        オンライン診療等 = 3
    }
}
