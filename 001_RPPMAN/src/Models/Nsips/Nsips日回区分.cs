/*
 * Three day/count kinds from 1 to 3, with no zero member.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips日回区分
    {
        日数 = 1,
        回数 = 2,
        その他 = 3
    }
}
