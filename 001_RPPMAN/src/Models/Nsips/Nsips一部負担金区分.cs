/*
 * Partial-payment categories from 0 to 4, with 不明 as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips一部負担金区分
    {
        不明 = 0,
        高齢者9割 = 1,
        高齢者8割 = 2,
        義務教育就学前 = 3,
        高齢者7割 = 4
    }
}
