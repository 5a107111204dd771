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
        薬剤診療情報XML = 4,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        薬剤要求ファイルのみを要求 = 薬剤情報PDF,
        薬剤診療要求ファイルを要求 = 薬剤診療情報PDF,
    }
}
