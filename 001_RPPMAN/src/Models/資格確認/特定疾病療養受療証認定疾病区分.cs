/*
 * Three designated disease kinds from 1 to 3; there is no zero member.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 特定疾病療養受療証認定疾病区分
    /// </summary>
    public enum 特定疾病療養受療証認定疾病区分
    {
        人工透析を必要とする慢性腎不全 = 1,
        先天性血液凝固因子障害 = 2,
        血液凝固因子製剤の投与に起因するHIV感染症 = 3
    }
}
