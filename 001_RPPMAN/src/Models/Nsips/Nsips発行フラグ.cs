/*
 * Issue flags from 0 to 2, with 指定なし as 0.
 */
namespace RPPMAN.Models.Nsips
{
    public enum Nsips発行フラグ
    {
        指定なし = 0,
        発行しない = 1,
        発行する = 2
    }
}
