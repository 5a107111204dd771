/*
 * Codes run 1 to 6 with no zero member, so default(算定区分コード) matches no name.
 */
namespace RPPMAN.Enums
{
    /// <summary>
    /// 薬剤調製料・調剤管理料の算定区分（調剤情報レコードに 1 桁で記録する）。
    /// </summary>
    public enum 算定区分コード
    {
        算定する = 1,
        不算定_同一剤 = 2,
        不算定_所定回数 = 3,
        不算定_乙 = 4,
        DPCIVA = 5,
        一包化薬 = 6,
    }
}
