/*
 * Two timing values, 1 and 2; there is no zero member.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 処方箋発行形態選択有無所得済みフラグ.
    /// </summary>
    public enum 処方箋発行形態選択タイミング
    {
        資格確認時以外で確認する = 1,
        資格確認時に確認する = 2
    }
}
