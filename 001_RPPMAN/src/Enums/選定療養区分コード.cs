namespace RPPMAN.Enums
{
    /// <summary>
    /// Selective-care category written into claims.
    /// </summary>
    public enum 選定療養区分コード
    {
        対象外医薬品 = 0,
        対象医薬品_医療上必要があると認める場合等 = 1,
        対象医薬品_患者希望 = 2,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        選定療養対象 = 対象医薬品_医療上必要があると認める場合等,
        選定療養品 = 対象医薬品_医療上必要があると認める場合等,
        特定的評価対象品_後発医薬品への変更不可 = 対象医薬品_医療上必要があると認める場合等,
        長期収載品薬剤 = 対象医薬品_医療上必要があると認める場合等,
    }
}
