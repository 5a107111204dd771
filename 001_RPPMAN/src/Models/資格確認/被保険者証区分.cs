
namespace RPPMAN.Models.資格確認
{
    public enum 被保険者証区分
    {
        /// <summary>
        /// Two-digit codes are sent; numbers stay equal to them.
        /// </summary>
        [Code("01")]
        被保険者証_一般 = 1,
        [Code("02")]
        被保険者証_退職 = 2,
        [Code("03")]
        短期被保険者証_一般 = 3,
        [Code("04")]
        短期被保険者証_退職 = 4,
        [Code("05")]
        被保険者資格証明書 = 5,
        [Code("06")]
        特例退職保険者証 = 6,
        [Code("07")]
        自衛官診療証 = 7,

        /// <summary>
        /// Medical aid uses the A1 code text, so its number 101 is kept apart from 1 to 7.
        /// </summary>
        [Code("A1")]
        医療扶助 = 101,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        [Code("03")]
        昭和16年以前の生まれ = 短期被保険者証_一般,
        [Code("04")]
        退職者特例 = 短期被保険者証_退職,
        [Code("05")]
        療養病床に入院する特定疾病患者 = 被保険者資格証明書,
    }
}
