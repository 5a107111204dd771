/*
 * Values are 1, 2 and 4; no member has the value 3.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 入外等の別.
    /// </summary>
    public enum 入外等の別
    {
        入院 = 1,
        入院外 = 2,
        調剤 = 4
    }
}
