namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 利用設定区分
    /// </summary>
    public enum 利用設定区分
    {
        /// <summary>
        /// Usage setting flag.
        /// </summary>
        利用しない = 0,
        利用する = 1
    }
}
