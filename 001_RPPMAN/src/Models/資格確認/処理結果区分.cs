namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 処理結果区分.
    /// </summary>
    public enum 処理結果区分
    {
        /// <summary>
        /// 2 means still processing and 9 means failure.
        /// </summary>
        正常終了 = 1,
        処理中 = 2,
        異常終了 = 9,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        エラーなし = 正常終了,
        エラー = 異常終了,
        通信エラー = 異常終了,
    }

    /// <summary>
    /// 特定健診等_処理結果区分.
    /// </summary>
    public enum 処理結果区分_特定検診
    {
        /// <summary>
        /// Search result codes; 9 is an error.
        /// </summary>
        正常終了 = 1,
        エラー = 9
    }

    /// <summary>
    /// 薬剤情報等_処理結果区分.
    /// </summary>
    public enum 処理結果区分_薬剤診療
    {
        /// <summary>
        /// Drug info result codes; 9 is an error.
        /// </summary>
        正常終了 = 1,
        エラー = 9
    }
}
