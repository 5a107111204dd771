
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 性別.
    /// </summary>
    [Default(性別.未設定)]
    public enum 性別
    {
        /// <summary>
        /// Default attribute makes 未設定 the fallback.
        /// </summary>
        男 = 1,
        女 = 2,
        未設定 = 3,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        男性 = 男,
        女性 = 女,
        性別は裏面記載 = 未設定,
    }
}
