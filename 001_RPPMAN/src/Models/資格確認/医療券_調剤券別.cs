
/*
 * Each member's Code attribute is its value written as two digits.
 */
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 医療券調剤券区分.
    /// </summary>
    public enum 医療券_調剤券別
    {
        [Code("01")]
        医療券 = 1,
        [Code("02")]
        調剤券 = 2
    }
}
