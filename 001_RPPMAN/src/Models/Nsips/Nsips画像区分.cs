/*
 * Image kinds from 0 to 2, with なし as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips画像区分
    {
        なし = 0,
        写真 = 1,
        イメージ = 2
    }
}
