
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
        未設定 = 3
    }
}
