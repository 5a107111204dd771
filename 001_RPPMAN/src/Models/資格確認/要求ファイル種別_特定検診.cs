namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 要求ファイル種別.
    /// </summary>
    public enum 要求ファイル種別_特定検診
    {
        /// <summary>
        /// File type requested.
        /// </summary>
        PDF = 1,
        XML = 2
    }
}
