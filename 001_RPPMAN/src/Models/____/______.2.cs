namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 処理結果状況
    /// </summary>
    public enum 処理結果状況
    {
        /// <summary>
        /// Result status codes.
        /// </summary>
        正常終了 = 1,
        エラー = 2
    }
}
