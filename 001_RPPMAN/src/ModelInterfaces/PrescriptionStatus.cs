/*
 * Lists four prescription states with explicit values 0 to 3, so a stored number maps straight
 * onto a member.
 */
namespace RPPMAN.ModelInterfaces
{
    public enum PrescriptionStatus
    {
        未受付 = 0,
        調剤中 = 1,
        調剤済 = 2,
        無効 = 3,
    }
}
