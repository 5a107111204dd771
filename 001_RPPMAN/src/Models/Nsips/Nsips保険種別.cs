/*
 * Insurance kinds from 0 to 7, with 不明 as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips保険種別
    {
        不明 = 0,
        医療_公費 = 1,
        国保_後期高齢者 = 2,
        労災 = 3,
        自賠 = 4,
        公害 = 5,
        自費 = 6,
        介護 = 7
    }
}
