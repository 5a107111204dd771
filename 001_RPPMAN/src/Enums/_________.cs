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
    }
}
