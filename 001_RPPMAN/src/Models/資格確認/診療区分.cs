/*
 * Same three values as 診療区分_特定検診 and 診療区分_薬剤情報等.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 診療区分
    /// </summary>
    public enum 診療区分
    {
        外来 = 1,
        訪問診療等 = 2,
        オンライン診療等 = 3
    }
}
