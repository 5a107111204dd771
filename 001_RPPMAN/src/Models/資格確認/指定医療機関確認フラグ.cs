/*
 * Match result: 一致 is 0, so it is also the default.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// （本処理は指定医療機関照会の場合のみ値を戻す）指定医療機関確認フラグ
    /// </summary>
    public enum 指定医療機関確認フラグ
    {
        一致 = 0,
        不一致 = 1
    }
}
