
namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 社会保険状況.
    /// </summary>
    public enum 社会保険状況
    {
        /// <summary>
        /// Code text is the two-digit form sent in data.
        /// </summary>
        [Code("01")]
        あり = 1,
        [Code("02")]
        なし = 2
    }
    /// <summary>
    /// 社会保険状況の整合性
    /// </summary>
    public enum 社会保険状況の整合性フラグ
    {
        /// <summary>
        /// Only the inconsistent state has a value.
        /// </summary>
        不整合あり = 1
    }
}
