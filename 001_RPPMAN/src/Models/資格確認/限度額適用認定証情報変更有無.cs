/*
 * Change flag: 変更なし is 0, so it is also the default.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 限度額適用認定証情報変更有無
    /// </summary>
    public enum 限度額適用認定証情報変更有無
    {
        変更なし = 0,
        変更あり = 1
    }
}
