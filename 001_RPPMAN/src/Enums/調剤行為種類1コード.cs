namespace RPPMAN.Enums
{
    /// <summary>
    /// Action type 1; values 1 to 6 come from the claim code table.
    /// </summary>
    public enum 調剤行為種類1コード
    {
        調剤基本料 = 1,
        薬剤調製料 = 2,
        薬剤調製料加減算 = 3,
        薬学管理料 = 4,
        調剤基本料加減算 = 5,
        調剤基本料_薬剤調製料_薬学管理料減算 = 6,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        特別調剤基本料 = 調剤基本料,
        算定対象どれか1つしか算定しない一括加算等 = 調剤基本料加減算,
        薬剤管理指導料親フラグ = 薬学管理料,
    }
}
