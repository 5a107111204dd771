/*
 * Validity states: 0 within the period, 1 expired, 2 before the period.
 */
namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    ///  引数なし、処方せん情報閲覧フラグ=1の場合必須。
    /// </summary>
    public enum 処方せん有効期限フラグ
    {
        有効期限内 = 0,
        有効期限切れ_有効期間後 = 1,
        有効期間前 = 2
    }
}
