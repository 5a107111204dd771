namespace RPPMAN.Enums
{
    /// <summary>
    /// Action classification; the tens digit gives the group and the ones digit gives base, add-on
    /// or deduction, for example 31 is a pharmacy-management add-on.
    /// </summary>
    public enum 調剤行為識別区分コード
    {
        調剤基本料 = 10,
        調剤基本料加算 = 11,
        調剤基本料減算 = 12,
        薬剤調製料 = 20,
        薬剤調製料加算 = 21,
        薬剤調製料減算 = 22,
        薬学管理料 = 30,
        薬学管理料加算 = 31,
        薬学管理料減算 = 32,
        調剤基本料_薬剤調製料_薬学管理料減算 = 42,
        調剤管理料 = 43,
        調剤管理料_時間外等加算 = 44,
        外来服薬支援料２ = 45,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        外来服薬支援料２の入力行為_調基症再 = 外来服薬支援料２,
    }
}
