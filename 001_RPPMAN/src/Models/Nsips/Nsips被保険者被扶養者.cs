/*
 * Insured/dependent values from 0 to 2, with 不明 as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips被保険者被扶養者
    {
        不明 = 0,
        被保険者 = 1,
        被扶養者 = 2,
    }
    
}
