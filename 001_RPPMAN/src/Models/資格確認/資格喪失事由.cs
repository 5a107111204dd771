
/*
 * Codes 01 to 03 match values 1 to 3; その他 jumps to 99, with Code 99.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 資格喪失事由.
    /// </summary>
    public enum 資格喪失事由
    {
        [Code("01")]
        死亡 = 1,
        [Code("02")]
        生活保護受給開始 = 2,
        [Code("03")]
        医療保険等の資格取得 = 3,
        [Code("99")]
        その他 = 99
    }
}
