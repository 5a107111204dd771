
/*
 * Codes are three-letter strings. Values start at 0, so default(閲覧同意情報種別) is 特定疾病療養受療証情報.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 閲覧同意情報種別.
    /// </summary>
    public enum 閲覧同意情報種別
    {
        [Code("TSR")]
        特定疾病療養受療証情報 = 0,
        [Code("TKK")]
        特定検診情報 = 1,
        [Code("YZK")]
        薬剤情報 = 2,
        [Code("SRJ")]
        診療情報 = 3,
        [Code("SHJ")]
        手術情報 = 4

    }
}
