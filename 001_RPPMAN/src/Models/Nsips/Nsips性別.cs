namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// 性別
    /// </summary>
    public enum Nsips性別
    {
        /// <summary>
        /// Sex code in link data; 0 means unknown.
        /// </summary>
        不明 = 0,
        男 = 1,
        女 = 2,
    }
}
