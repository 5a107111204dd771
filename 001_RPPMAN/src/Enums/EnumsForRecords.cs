namespace RPPMAN.Enums
{
    /// <summary>
    /// 薬剤調製料の調剤行為コード（調剤行為マスターのコード）。値はマスターから読んだコードそのもの。
    /// </summary>
    public enum 薬剤調製料コード
    {
    }

    /// <summary>
    /// 職務上の事由（処方せん CSV・レセプトの職務上の事由レコード）。値はファイルに書かれた数字そのもの。
    /// </summary>
    public enum 職務上の事由コード
    {
    }

    /// <summary>
    /// 窓口負担額区分（窓口負担額レコード）。値はレコードに書かれた数字そのもの。
    /// </summary>
    public enum 窓口負担額区分コード
    {
    }
}
