
/*
 * あり and なし, with Code attributes 01 and 02 matching the values.
 */
namespace RPPMAN.Models.資格確認
{
    public enum 感染症の予防及び感染症の患者に対する医療に関する法律第37条の2の該当状況
    {
        [Code("01")]
        あり = 1,
        [Code("02")]
        なし = 2
    }
}
