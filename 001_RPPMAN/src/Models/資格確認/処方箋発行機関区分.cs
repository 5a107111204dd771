/*
 * Two issuing-institution values, 1 and 2; there is no zero member.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 処方箋発行機関区分
    /// </summary>
    public enum 処方箋発行機関区分
    {
        閲覧要求した医療機関等 = 1,
        他の医療機関 = 2
    }
}
