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
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        非 = 関連しない,
        NONE = 関連しない,
        _1 = 麻薬,
        麻 = 麻薬,
        麻毒 = 麻薬,
        毒 = 毒薬,
        覚 = 覚せい剤原料,
        習 = 覚せい剤原料,
        向 = 向精神薬,
        第3種向精神薬 = 4,
        劇 = 第3種向精神薬,
    }
}
