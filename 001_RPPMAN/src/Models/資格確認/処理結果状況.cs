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
        エラー = 2,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        確認を終了した = 正常終了,
        異常終了 = エラー,
        資格無効による取得なし = エラー,
    }
}
