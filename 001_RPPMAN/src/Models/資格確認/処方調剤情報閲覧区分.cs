namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 処方調剤情報閲覧区分.
    /// </summary>
    public enum 処方調剤情報閲覧区分
    {
        /// <summary>
        /// Declaration order gives 0 and 1.
        /// </summary>
        閲覧しない,
        閲覧する
    }
}
