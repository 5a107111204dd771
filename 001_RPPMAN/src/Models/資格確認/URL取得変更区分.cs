namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// URL取得変更区分
    /// </summary>
    public enum URL取得変更区分
    {
        /// <summary>
        /// Whether to change the URL when fetching.
        /// </summary>
        変更しない = 0,
        変更する = 1
    }
}
