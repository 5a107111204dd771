namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 未就学区分
    /// </summary>
    public enum 未就学区分
    {
        /// <summary>
        /// Only the positive value exists.
        /// </summary>
        未就学該当 = 1
    }
}
