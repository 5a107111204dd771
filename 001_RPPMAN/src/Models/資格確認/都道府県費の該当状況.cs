
/*
 * あり and なし, with Code attributes 01 and 02 matching the values.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 都道府県の該当状況.
    /// </summary>
    public enum 都道府県費の該当状況
    {
        [Code("01")]
        あり = 1,
        [Code("02")]
        なし = 2
    }
}
