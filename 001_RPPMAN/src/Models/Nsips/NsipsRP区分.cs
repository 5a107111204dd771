
/*
 * RP category codes from 0 to 10; only 保険外 carries a CodeText attribute, G.
 */
namespace RPPMAN.Models.Nsips
{
    public enum NsipsRP区分
    {
        不明 = 0,
        内滴 = 1,
        内服 = 2,
        頓服 = 3,
        外用 = 4,
        注射 = 5,
        自己注 = 6,
        一包 = 7,
        湯薬 = 8,
        浸煎 = 9,
        [CodeText("G")]
        保険外 = 10
    }
}
