/*
 * Separate-pack kinds from 0 to 3, with なし as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips別包区分
    {
        なし = 0,
        別包 = 1,
        別包2 = 2,
        別包3 = 3
    }
}
