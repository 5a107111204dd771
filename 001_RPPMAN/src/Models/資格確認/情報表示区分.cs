namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 情報表示区分
    /// </summary>
    public enum 情報表示区分
    {
        /// <summary>
        /// Declaration order gives 0 and 1.
        /// </summary>
        表示しない,
        表示する
    }
}
