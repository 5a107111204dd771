
/*
 * Each member's Code attribute is its value written as two digits.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 単独・併用別.
    /// </summary>
    public enum 単独_併用別
    {
        [Code("01")]
        単独 = 1,
        [Code("02")]
        併用 = 2
    }
}
