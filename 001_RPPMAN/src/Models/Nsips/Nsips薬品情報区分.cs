/*
 * Drug information kinds from 1 to 3; there is no zero member.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips薬品情報区分 {
        医薬品 = 1,
        医療材料 = 2,
        非保険薬 = 3
    }
    
}
