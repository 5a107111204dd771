/*
 * Work-related reasons from 0 to 3, with 不明 as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips職務上の事由
    {
        不明 = 0,
        職務上 = 1,
        下船後3ヵ月以内 = 2,
        通勤災害 = 3,
    }

}
