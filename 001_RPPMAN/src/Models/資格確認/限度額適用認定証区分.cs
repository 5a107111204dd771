
/*
 * Three certificate kinds whose Code attributes 01 to 03 match values 1 to 3.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 限度額適用認定証区分
    /// </summary>
    public enum 限度額適用認定証区分
    {
        [Code("01")]
        限度額適用区分認定証 = 1,
        [Code("02")]
        限度額適用_標準負担額減額認定証 = 2,
        [Code("03")]
        標準負担額減額認定証 = 3
    }
}
