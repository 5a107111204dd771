namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 要求ファイル種別.
    /// </summary>
    public enum 要求ファイル種別_薬剤診療
    {
        /// <summary>
        /// 薬剤情報PDF
        /// </summary>
        薬剤情報PDF = 1,
        /// <summary>
        /// 薬剤情報XML
        /// </summary>
        薬剤情報XML = 2,
        /// <summary>
        /// 薬剤診療情報PDF
        /// </summary>
        薬剤診療情報PDF = 3,
        /// <summary>
        /// 薬剤診療情報XML
        /// </summary>
        薬剤診療情報XML = 4
    }
}
