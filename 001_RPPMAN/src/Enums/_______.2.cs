namespace RPPMAN.Enums
{
    /// <summary>
    /// Drug-control category; 4 is not used, so 向精神薬 is 5.
    /// </summary>
    public enum 麻毒覚向コード
    {
        関連しない = 0,
        麻薬 = 1,
        毒薬 = 2,
        覚せい剤原料 = 3,
        向精神薬 = 5,
    }
}
