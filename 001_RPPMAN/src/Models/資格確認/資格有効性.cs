/*
 * Validity states from 1 to 6; there is no zero member.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 資格有効性
    /// </summary>
    public enum 資格有効性
    {
        有効 = 1,
        無効 = 2,
        無効_新しい資格あり = 3,
        該当資格なし = 4,
        複数該当 = 5,
        有効_未登録 = 6
    }
}
