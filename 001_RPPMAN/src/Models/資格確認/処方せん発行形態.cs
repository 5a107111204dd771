namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 処方せん発行形態.
    /// </summary>
    public enum 処方せん発行形態
    {
        /// <summary>
        /// Issue form of the prescription.
        /// </summary>
        電子処方せん = 1,
        紙の処方せん = 2
    }
}
