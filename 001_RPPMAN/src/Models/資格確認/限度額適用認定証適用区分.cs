
/*
 * Limit categories where each value is 100 plus the A-code number or 200 plus the B-code number;
 * for example, A03 is 103 and B05 is 205.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 限度額適用認定証適用区分.
    /// </summary>
    public enum 限度額適用認定証適用区分
    {
        [Code("A01")]
        現役ア = 101,
        [Code("A02")]
        現役イ = 102,
        [Code("A03")]
        現役ウ = 103,
        [Code("A04")]
        現役エ = 104,
        [Code("A05")]
        現役オ = 105,
        [Code("A06")]
        現役オ境 = 106,

        [Code("B01")]
        高齢者現役並み3 = 201,
        [Code("B02")]
        高齢者現役並み2 = 202,
        [Code("B03")]
        高齢者現役並み1 = 203,
        /// <summary>
        /// B09 and B10 are declared before B04, so declaration order differs from value order, and
        /// Enum.GetValues returns them sorted by value.
        /// </summary>
        [Code("B09")]
        高齢者一般2 = 209,
        [Code("B10")]
        高齢者一般1 = 210,
        [Code("B04")]
        高齢者一般 = 204,
        [Code("B05")]
        高齢者低所得2 = 205,
        [Code("B06")]
        高齢者低所得1 = 206,
        [Code("B07")]
        高齢者低所得1老福 = 207,
        [Code("B08")]
        高齢者低所得1境 = 208
    }
}
