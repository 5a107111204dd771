
/*
 * Members carry three-letter Code strings; values start at zero.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 医療情報種別.
    /// </summary>
    public enum 医療情報種別
    {
        [Code("TKK")] 特定検診情報 = 0,
        [Code("YZK")] 薬剤情報等 = 1
    }
}
