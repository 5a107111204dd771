
/*
 * Codes 01 to 05, each Code attribute being the member's value zero-padded to two digits.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 診療別
    /// </summary>
    public enum 診療別
    {
        [Code("01")]
        入院 = 1,
        [Code("02")]
        入院外 = 2,
        [Code("03")]
        歯科 = 3,
        [Code("04")]
        調剤 = 4,
        [Code("05")]
        訪問看護 = 5
    }
}
