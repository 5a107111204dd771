namespace RPPMAN.Enums
{
    /// <summary>
    /// 薬剤料を数える単位: 処方せん上の数量ごと（投与数量ベース）か、1 項目で 1（項単位ベース）か。
    /// </summary>
    public enum 薬剤料の算定単位Types
    {
        投与数量ベース = 0,
        項単位ベース = 1,
        // The names C処方 gives them: 錠 counts the prescribed quantity, 剤 counts the item once.
        錠 = 投与数量ベース,
        剤 = 項単位ベース,
    }
}
