/*
 * Two unit flags, 1 and 2; there is no zero member.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips力価フラグ
    {
        薬価単位 = 1,
        力価単位 = 2
    }
}
