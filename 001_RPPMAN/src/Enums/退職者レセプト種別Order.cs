namespace RPPMAN.Enums
{
    /// <summary>
    /// The values set the sort order, with the error case last.
    /// </summary>
    public enum 退職者レセプト種別Order
    {
        本人 = 0,
        被扶養者 = 1,
        こども = 2,
        エラー = 3,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        家族 = 本人,
        任継家族 = 被扶養者,
        被後期 = こども,
    }
}
